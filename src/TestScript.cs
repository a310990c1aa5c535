/*
 * Empty MonoBehaviour: Start and Update do nothing.
 */
using UnityEngine;

public class TestScript : MonoBehaviour {

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}
}
