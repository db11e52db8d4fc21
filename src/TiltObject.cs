using UnityEngine;

/// <summary>
/// Tilts the object around z to follow the device's sideways acceleration, easing toward a clamped
/// target angle each frame.
/// </summary>
public class TiltObject : MonoBehaviour {
   
    public ScreenOrientation screenOrientation = ScreenOrientation.Portrait;
	public float minimumAngle;
	public float maximumAngle = 90.0f;
	public float speed = 2.0f;
	private Transform myTransform;
	
	private float currentAngle;
	private float tiltValue;
	private float targetAngle;
    internal bool isTiltingOn;
	void Awake()
	{
		myTransform = transform;
	}
    void Start()
    {
        isTiltingOn = true;
    }
    void Update()
    {
        if (!isTiltingOn)
            return;

        tiltValue = -Input.acceleration.x;
        // With a maximum of 90, a speed of 2 and an acceleration x of -0.1, the target is 90 * 0.1
        // * 2 * 3 = 54 degrees, which the clamp keeps between minimumAngle and maximumAngle.
        targetAngle = maximumAngle * tiltValue * speed*3;
        targetAngle = Mathf.Clamp(targetAngle, minimumAngle, maximumAngle);
 
        // Lerping by 2 * deltaTime closes a share of the gap each frame, so the rotation eases in
        // rather than jumping.
        currentAngle = Mathf.Lerp(currentAngle, targetAngle, 2 * Time.deltaTime);
        myTransform.localEulerAngles = new Vector3(myTransform.localEulerAngles.x, myTransform.localEulerAngles.y, currentAngle);
    }
}
