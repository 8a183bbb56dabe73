// A plain stand-in for the engine's UI.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
