using UnityEngine;

/// <summary>
/// Holds the spline's nodes (startPos first, endPos last) and its duration in seconds, and hands
/// them to the SplineInterpolator beside it when it starts.
/// </summary>
public class SplineController : MonoBehaviour {

	public Transform[] nodes;
	
	public float duration;
	
	void Start ()
	{
		GetComponent<SplineInterpolator>().SetPath(nodes, duration);
	}
}
