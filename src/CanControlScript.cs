using UnityEngine;

/// <summary>
/// started tells the level's controls that the intro is over.
/// </summary>
public class CanControlScript : MonoBehaviour {

	public static bool started;
}
