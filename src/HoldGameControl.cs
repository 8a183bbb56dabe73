/*
 * Shows or hides this car's control panel on ToggleControl.
 */
using UnityEngine;

public class HoldGameControl : MonoBehaviour
{
    [SerializeField]
    GameObject carControls;

    public void ToggleControl(bool turnOn)
    {
        carControls.SetActive(turnOn);
    }
}
