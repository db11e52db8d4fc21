/*
 * Moves the camera to a named scene object's x and y, keeping the camera's own z, after fadeInTime
 * plus an optional delay. MoveCameraTo stores the target, and _MoveCameraTo, run later by Invoke,
 * applies it in one jump.
 */
using UnityEngine;

public class MainMenuCameraMovement : MonoBehaviour
{

    Vector3 previousCameraPos;
    Vector3 currentCameraPos;
    Vector3 targetObjectPos;

    internal static MainMenuCameraMovement instance = null;
    internal static float fadeInTime;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    internal void MoveCameraTo(string _objectName, float delay = 0)
    {
        // The named object must exist and be active, because GameObject.Find returns only active
        // objects.
        targetObjectPos = GameObject.Find(_objectName).transform.position;

        targetObjectPos = new Vector3(targetObjectPos.x, targetObjectPos.y, transform.position.z);

        Invoke("_MoveCameraTo", fadeInTime + delay);
    }

    void _MoveCameraTo()
    {
        previousCameraPos = transform.position;
        transform.position = targetObjectPos;
        currentCameraPos = transform.position;
    }
}
