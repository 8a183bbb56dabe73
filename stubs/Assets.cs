// Stand-ins for the store assets that CheckTriger calls, not the assets: the car controller (RCC_CarControllerV3),
// the minimap (bl_MiniMap, bl_MiniMapItem) and the standard assets' follow camera (SmoothFollow).
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
}

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool destroyed;

    // Takes the item off the minimap.
    public void DestroyItem(bool inmediate)
    {
        destroyed = true;
    }
}

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
    }
}
