/*
 * Flies an intro camera along a spline toward endPos, then enables gameCam, sets the static
 * CanControlScript.started flag and destroys itself; any key skips ahead.
 */
using UnityEngine;

public class StartCamCtrl : MonoBehaviour {
	
	public Transform startPos, endPos;
	
	public Camera gameCam;
	
	SplineController splineCtrl;
	SplineInterpolator splineInter;
	
	bool stopped;
	
	void Start () 
	{
		stopped = false;
		
		splineCtrl.enabled = false;
		splineInter.enabled = false;
		
		transform.position = startPos.position;
		
		Invoke("StartInterpolation", 2);
	}
	
	void Awake()
	{
		// Awake runs before Start, so both components exist when Start disables them.
		splineCtrl = gameObject.GetComponent<SplineController>();
		splineInter = gameObject.GetComponent<SplineInterpolator>();
	}
	
	void StartInterpolation()
	{
		splineCtrl.enabled = true;
		splineInter.enabled = true;
	}
	
	void Update () 
	{
		// stopped keeps arrival from scheduling the hand-off again on every frame.
		if(Vector3.Distance(transform.position, endPos.position) <= 2 && !stopped)
		{
			splineCtrl.enabled = false;
			splineInter.enabled = false;
			
			transform.position = endPos.position;
			
			Invoke("DestroyStartCam", 2);
			
			stopped = true;
		}
		
		else if(Input.anyKeyDown)
		{
			DestroyStartCam();
		}
	}
	
	void DestroyStartCam()
	{
		GetComponentInChildren<Camera>().enabled = false;
		gameCam.enabled = true;
		
		CanControlScript.started = true;
		
		Destroy(gameObject);
	}
}
