/*
 * Shows the hidden luggage container when DropBox is called.
 */
using UnityEngine;

public class ActivateBox : MonoBehaviour
{
    [SerializeField]
    GameObject luggageContainer;

    public void DropBox()
    {
        luggageContainer.SetActive(true);
    }
}
