/*
 * Orbits a camera around a target transform. Each LateUpdate places the camera distance units back
 * from the target along a rotation built from the pitch angle and a heading, then looks at a point
 * above the target. Drag pans the target within a fixed box, SetAngle and SetRotationY change
 * pitch and heading, and ChangeDistance sets a zoom that LateUpdate reaches at distanceSpeed.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public GUIText textDebug;

	public Transform target;
	private float distance = 28.0f;
	public float height = 2.0f;
	public float rotationX = 0.0f;
	public float rotationY = 0.0f;

	public float targetHeight = 1.0f;
	private float angle = 45.0f;
	
	private float WantedRotationY;
	private float WantedAngle = 45;
	
	public float wantedDistance = 0.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	/// <summary>
	/// distance is clamped to 13 to 68 every frame, whatever wantedDistance asks for.
	/// </summary>
	private float maxDistance = 68;
	private float minDistance = 13;
	public float distanceSpeed = 60.0f;
	
	bool smoothMode = false;
	bool enablePanning;
	Vector2 _oldPosition;

	public Vector2 oldPosition {
		get { return _oldPosition; }
		set { _oldPosition = value; }
	}
	
	private float dragSpeedX = 10.0f;
	private float dragSpeedY = 10.0f;
	
	public float m_fSpeedX = 6.0f;
	public float m_fSpeedY = 0.15f;

	/// <summary>
	/// Panning keeps the target's x within 200 to 250 and its z within 265 to 310.
	/// </summary>
	private float m_fMoveMinX = 200;
	private float m_fMoveMaxX = 250;
    private float m_fMoveMinZ = 265;
    private float m_fMoveMaxZ = 310;
	
	private float m_fMinAngle = 30;
	private float m_fMaxAngle = 80;
	
	private float m_fCameraMoveSpeed = 0.04f;

	bool rallback = false;

	public UILabel m_ulb;

    public void Rallback()
    {
        rallback = true;
    }

    public float GetMaxDistance()
    {
        return maxDistance;
    }

    public float GetMinDistance()
    {
        return minDistance;
    }

    public void ChangeDistance(float dist)
    {
        wantedDistance = dist;
    }

    public void StartPan(Vector2 position)
    {
        oldPosition = position;
    }

    public void DragStart(Vector2 position)
    {
        oldPosition = position;
        enablePanning = true;
    }

    public void Drag(Vector2 position)
    {
        if (!enablePanning)
            return;

        // Only the movement since the previous call is applied, so DragStart must set oldPosition
        // first.
        Vector2 delta = position - oldPosition;
        oldPosition = position;

        float x = delta.x;
        float y = delta.y;
        
		if(MainCameraControl.instance == null)
			return;

        // Each unit of drag moves the target 0.04 along the camera's right and forward with their
        // y parts dropped, applied by Translate in the target's own space.
        target.transform.Translate(new Vector3(transform.right.x, 0, transform.right.z).normalized * -x * m_fCameraMoveSpeed);
		target.transform.Translate(new Vector3(transform.forward.x, 0, transform.forward.z).normalized * y * m_fCameraMoveSpeed);

		target.transform.position = new Vector3(Mathf.Clamp(target.transform.position.x, m_fMoveMinX, m_fMoveMaxX), target.transform.position.y,
			Mathf.Clamp(target.transform.position.z, m_fMoveMinZ, m_fMoveMaxZ));
    }

    public void DragEnd()
    {
        enablePanning = false;
    }

	void Update()
	{
	}

	/// <summary>
	/// Rotate replaces rotationY but adds to angle; LateUpdate then eases the added pitch back
	/// toward WantedAngle.
	/// </summary>
	public void Rotate(float x, float y)
	{
		rotationY = x;
        angle += y;
	}

    public void SetRotationY(float fVal)
    {
        rotationY -= fVal;
    }
    
    /// <summary>
    /// The pitch target stays between 30 and 80 degrees; for example, WantedAngle 45 with fVal -50
    /// gives 95, which is clamped to 80.
    /// </summary>
    public void SetAngle(float fVal)
    {
        WantedAngle -= fVal;
        WantedAngle = Mathf.Clamp(WantedAngle, m_fMinAngle, m_fMaxAngle);
    }

	void Start()
	{
		wantedDistance = distance;
	}

	public void SetSmoothMode(bool on)
	{
		smoothMode = on;
	}

	public void EnablePanning(bool enable)
	{
		enablePanning = enable;
	}

	void DebugPrint(string text)
	{
		if (textDebug)
		{
			textDebug.text = text;
		}
	}

	void LateUpdate()
	{
		if (!target)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y + rotationY;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		if (smoothMode)
		{
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		}
		else
		{
			// Zoom steps toward wantedDistance and snaps when it overshoots. For example, distance
			// 39.5 with wanted 40 and a step of 0.96 (60 × 0.016 s) gives 40.46; the sign flips,
			// so distance becomes 40.
			if (wantedDistance != distance)
			{
				float s = Mathf.Sign(wantedDistance - distance);
				distance += Time.deltaTime * distanceSpeed * s;

				// Sign 검사
				if (s != Mathf.Sign(wantedDistance - distance))
				{
					distance = wantedDistance;
				}
			}
			
			currentRotationAngle = wantedRotationAngle;
		}
		
		// Outside rallback, the heading eases toward rotationY itself, replacing the
		// target-relative heading computed above.
		if(rallback == false)
		{
			angle = Mathf.LerpAngle(angle, WantedAngle, rotationDamping * Time.deltaTime);
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, rotationY, rotationDamping * Time.deltaTime);
		}
		else // rallback
		{
			rotationY = Mathf.LerpAngle(rotationY, WantedRotationY, rotationDamping * Time.deltaTime);
            angle = Mathf.LerpAngle(angle, WantedAngle, rotationDamping * Time.deltaTime);

			print("angle = " + angle + "WantedAngle = " + WantedAngle);
			print("rotationY = " + rotationY + "WantedRotationY = " + WantedRotationY);

            // Rallback ends once NGMath.Equal with tolerance 0.05 matches both pitch and heading
            // to their wanted values.
            if (NGMath.Equal(angle, WantedAngle, 0.05f) && NGMath.Equal(rotationY,WantedRotationY,0.05f))
			{
				rallback = false;
				print("end rallback");
			}
		}

		currentHeight = wantedHeight;
        Quaternion currentRotation = Quaternion.Euler(angle, currentRotationAngle, 0);

        transform.position = target.position;
		distance = Mathf.Clamp(distance, minDistance, maxDistance);
		// For example, with angle 45, heading 0 and distance 28, the rotated forward is (0,
		// -0.707, 0.707), so the camera sits about 19.8 above the target and 19.8 lower on z.
		transform.position -= currentRotation * Vector3.forward * distance;

		Vector3 lookAtPoint = target.transform.position;
		// currentHeight already includes height, so the look point is height plus targetHeight
		// above the target, 3 units with the defaults.
		lookAtPoint.y = currentHeight + targetHeight;

		transform.LookAt(lookAtPoint);
	}

	public float GetDistance()
	{
		return distance;
	}
	
	void OnGUI() {
	}
}
