// Stand-in for the Android helper that reads the app's versionCode from the package manager.
// versionCode is this build's code (saves from 3 or below are migrated into SecurePrefs).
using UnityEngine;

public static class VersionCodeCheckerAndroid
{
	private static int versionCode = 4;

	public static int GetVersionCode()
	{
		Debug.Log("[VersionCodeCheckerAndroid] versionCode " + versionCode);
		return versionCode;
	}
}
