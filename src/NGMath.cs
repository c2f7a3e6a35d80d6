using UnityEngine;

/// <summary>
/// Small math helpers of the NG GUI library.
/// </summary>
public class NGMath
{
	/// <summary>
	/// Signed angle in degrees from b to a, in -180..180; counter-clockwise is positive.
	/// </summary>
	public static float Angle180(Vector2 a, Vector2 b)
	{
		return Mathf.Atan2(b.x * a.y - b.y * a.x, b.x * a.x + b.y * a.y) * Mathf.Rad2Deg;
	}

	public static bool Equal(float a, float b, float tolerance)
	{
		return Mathf.Abs(a - b) <= tolerance;
	}
}
