using UnityEngine;

/// <summary>
/// Shows the banner ad when its scene starts; destroyBanner takes it down before a level loads.
/// </summary>
public class AdCallerScript : MonoBehaviour {

	void Start ()
	{
		AdBanner.Show();
	}
	
	public void destroyBanner ()
	{
		AdBanner.Destroy();
	}
}
