// Replaces the InstallCheckPlugin Android plug-in (stand-in): prints each check and finds no app installed.
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour
{
	public bool isInstalled(string packageName)
	{
		Debug.Log("InstallCheckPlugin.isInstalled(" + packageName + ") = false");
		return false;
	}
}
