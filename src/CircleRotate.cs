using UnityEngine;

/// <summary>
/// Spins this object 0.8 degrees about Z per frame, so speed depends on frame rate.
/// </summary>
public class CircleRotate : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate (0, 0, 0.8f);
	}

}
