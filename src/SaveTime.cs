/*
 * Picks the first scene path at launch. If OBB is needed and an expansion path exists but no main
 * OBB is present, it starts the Google Play fetch and loads Menu once the file appears. Otherwise
 * CheckDate plays the logo movie when more than 7 whole days separate now from the stored date,
 * then loads Menu.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class SaveTime : MonoBehaviour {

	private AsyncOperation async=null; 
	private string expPath = "";
	private string logtxt = "";
	private bool downloadStarted = false;
	
	void Start() 
	{
		if (Android_Setting.needgoogleobb) 
		{
			expPath = GooglePlayDownloader.GetExpansionFilePath();
			if (expPath!=null)
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				print(expPath);
				print(mainPath);
				// An expansion path with no main OBB yet starts the fetch and polls for the file
				// instead of checking the date.
				if (mainPath == null)
				{
					GooglePlayDownloader.FetchOBB();
					StartCoroutine(loadLevel());
				}
				else
				{
					CheckDate();
				}
			}
			else
			{
				CheckDate();
			}
		}
		else
		{
			CheckDate();
		}
	}
	
	void CheckDate()
	{
		// With no stored date, the default is years old, so the first launch plays the logo. The
		// date is kept month first whatever the device's culture.
		DateTime day1=Convert.ToDateTime(PlayerPrefs.GetString("daynum","03/31/2011 13:46:38"), CultureInfo.InvariantCulture); 
		DateTime day2 = DateTime.Now;
		TimeSpan ts1 = new TimeSpan(day1.Ticks);
        TimeSpan ts2 = new TimeSpan(day2.Ticks);
        // Duration makes the gap absolute, so a stored date in the future also counts.
        TimeSpan ts = ts1.Subtract(ts2).Duration();
     
		// Days counts whole days: 7 days 23 hours skips the logo, while 8 days plays it and stores
		// the current time.
		if(ts.Days > 7 )
		{
			PlayerPrefs.SetString("daynum",DateTime.Now.ToString(CultureInfo.InvariantCulture));
			Debug.Log("need play video");
			Handheld.PlayFullScreenMovie ("logo.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
			LoadMenuScene();
		}
		else
		{
			Application.LoadLevel("Menu");
		}
	}
	
	void LoadMenu()
	{
		async.allowSceneActivation = true;
	}
	
	protected IEnumerator loadLevel() 
	{
		string mainPath;
		do
		{
			// Polls every half second, with no limit, until the main OBB path appears.
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			print("waiting mainPath "+mainPath);
		}
		while (mainPath == null);
		if (!downloadStarted)
		{
			downloadStarted = true;
			string uri = "file://" + mainPath;
			
			print("downloading "+uri);
			 WWW www = WWW.LoadFromCacheOrDownload (uri, 0);
			
			yield return www;
			
			// Both outcomes load Menu; an error is only printed.
			if (www.error != null)
			{
				print("wwww error "+www.error);
				Application.LoadLevel("Menu");
			}
			else
			{
				Application.LoadLevel("Menu");
			}
		}
		
	}
	
	void LoadMenuScene()
	{
		Application.LoadLevel("Menu");
	}
}
