using UnityEngine;

public class SmoothLook : MonoBehaviour {

	// The target marker.
	public Transform	target;
	
	// Look at target damping.
	public float damping = 6.0f;
	public bool smooth = true;
	
	public void ChangeTarget()
	{
		print ("Change Target");
	}
	// Late update is called once per frame.
	void LateUpdate ()
	{
		// Look at and dampen the rotation.
		if (target)
		{
			if (smooth)
			{
				Quaternion rotation = Quaternion.LookRotation (target.position - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				transform.LookAt (target);
			}
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation.
		if (GetComponent<Rigidbody>())
		{
			// Stops physics from rotating the body against the rotation set here.
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}
	
}
