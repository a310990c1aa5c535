// Stand-in for the ad network behind AdCallerScript, which can't be reached here: prints what the
// banner does.
using System;

/// <summary>
/// Shows and takes down the banner ad.
/// </summary>
public static class AdBanner {

	public static void Show ()
	{
		Console.WriteLine("ad: banner shown");
	}
	
	public static void Destroy ()
	{
		Console.WriteLine("ad: banner destroyed");
	}
}
