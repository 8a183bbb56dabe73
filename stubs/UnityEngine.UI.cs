// A plain stand-in for the engine's UI, not the engine.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
