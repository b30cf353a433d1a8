/*
 * Awake starts XcodeSDK and calls ToggleHideyBar on an Android Java class. RecLanguage keeps only
 * the first language it receives.
 */
using UnityEngine;

public class Rec_Language : MonoBehaviour 
{
	
	bool isset;
	void Start () 
	{
	
	}
	
	void Awake()
	{
	XcodeSDK.StartApp();
	AndroidJavaClass jc = new AndroidJavaClass ("com.rr.plugins.MainActivity");
	jc.CallStatic ("ToggleHideyBar");
	jc.Dispose ();
	}
	
	void RecLanguage(string lang)
	{
		if(!isset)
		{
			MoreApp.get_language = lang;
			isset = true;
			print(MoreApp.get_language+"MoreApps  get_language");
		}
	}
}
