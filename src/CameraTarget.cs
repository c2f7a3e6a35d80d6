using UnityEngine;

public class CameraTarget : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs only when one collider is a trigger and a Rigidbody is involved. It logs the other
	/// object's tag.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		Debug.Log(col.transform.tag);
	}
}
