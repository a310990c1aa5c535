using UnityEngine;

/// <summary>
/// While enabled, moves its transform along a Catmull-Rom curve through the nodes in order: at the
/// first node at time 0 and at the last at the duration, where it stays.
/// </summary>
public class SplineInterpolator : MonoBehaviour {

	Vector3[] points;
	
	float duration, time;
	
	public void SetPath (Transform[] nodes, float seconds)
	{
		// The end nodes are doubled so that every segment has a node before and after it.
		points = new Vector3[nodes.Length + 2];
		
		for(int i = 0; i < nodes.Length; i++)
		{
			points[i + 1] = nodes[i].position;
		}
		
		points[0] = points[1];
		points[nodes.Length + 1] = points[nodes.Length];
		
		duration = seconds;
		time = 0;
	}
	
	void Update ()
	{
		time += Time.deltaTime;
		
		if(time > duration)
		{
			time = duration;
		}
		
		float t = time / duration * (points.Length - 3);
		int segment = (int)t;
		
		if(segment > points.Length - 4)
		{
			segment = points.Length - 4;
		}
		
		t -= segment;
		
		Vector3 p0 = points[segment], p1 = points[segment + 1], p2 = points[segment + 2], p3 = points[segment + 3];
		
		transform.position = p1 + 0.5f * t * (p2 - p0) + 0.5f * t * t * (2 * p0 - 5 * p1 + 4 * p2 - p3) + 0.5f * t * t * t * (3 * (p1 - p2) + p3 - p0);
	}
}
