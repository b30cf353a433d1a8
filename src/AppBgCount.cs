/*
 * Counts in PlayerPrefs how often Count runs outside the Menu scene, while BGCount is at most 14,
 * and raises openTimes to 2 or 14 depending on the rating flag. ResumeScene asks Main_menu to show
 * the rating object while unrated in Menu. Start keeps the screen from sleeping.
 */
using UnityEngine;



public class AppBgCount : MonoBehaviour 
{
	public static int countTimes = 0;
	// Use this for initialization
	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Count()
	{
		if(PlayerPrefs.GetInt ("BGCount", 0)<=14)
		{
			if(Application.loadedLevelName!="Menu")
			{
				// openTimes is added in as well, so openTimes 2 and BGCount 3 give 6.
				countTimes = PlayerPrefs.GetInt("openTimes",0)+PlayerPrefs.GetInt("BGCount",0);
				countTimes++;
				PlayerPrefs.SetInt ("BGCount", countTimes);
			}
		
			
			if(	PlayerPrefs.GetInt("RatingFirstTimeShow",0)==0)
			{  
				 	if(PlayerPrefs.GetInt("BGCount",0)>=3 && 
						PlayerPrefs.GetInt("BGCount",0)<14 &&
						PlayerPrefs.GetInt("openTimes",0)<2)
					{
						PlayerPrefs.SetInt ("openTimes", 2);
					}			
			}
			else if(PlayerPrefs.GetInt("BGCount",0)>=14)
			{
				PlayerPrefs.SetInt ("openTimes", 14);
			}
		}
		
	}
	
	void ResumeScene()
	{
		if(PlayerPrefs.GetInt("haveRated",0)==0 && 	Application.loadedLevelName == "Menu")
		{
			 J_MENU_Control.openAppKey = true;	
			
			GameObject.Find("Main_menu").SendMessage("ShowRatingObj");
		}
	}

}
