/*
 * Declares an empty component, which CameraMovement fetches from the ADS object.
 */
using UnityEngine;

public class iOSLocalNotification : MonoBehaviour
{
}
