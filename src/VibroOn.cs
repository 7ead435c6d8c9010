/*
 * Vibrates the device each time this component is enabled.
 */
using UnityEngine;

public class VibroOn : MonoBehaviour
{
    private void OnEnable()
    {
        Handheld.Vibrate();
    }
}
