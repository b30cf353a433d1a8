/*
 * In Awake, spawns a star prefab from Resources under language_stars, chosen by the code
 * J_MENUPlay.getLangSays returns, so it exists before any Start runs.
 */
using UnityEngine;

public class I_Intro_Stars_Show : MonoBehaviour 
{
	
	/// <summary>
	/// Holds the spawned clone; it stays null when the code matches no case.
	/// </summary>
	GameObject languagestar;
	
	void Awake () 
	{
		// There is no default case, so an unlisted code spawns nothing. Resources.Load gives null
		// for a missing path, and Instantiate then throws.
		switch(J_MENUPlay.getLangSays())
		{
			case "CH":
				languagestar = Instantiate(Resources.Load("language_stars/de")) as GameObject;
			break;
			
			case "DE":
				languagestar = Instantiate(Resources.Load("language_stars/de")) as GameObject;
			break;
			
			case "ES":
				languagestar = Instantiate(Resources.Load("language_stars/es")) as GameObject;
			break;
			
			case "FR":
				languagestar = Instantiate(Resources.Load("language_stars/fr")) as GameObject;
			break;
			
			case "IT":
				languagestar = Instantiate(Resources.Load("language_stars/it")) as GameObject;
			break;
			
			case "JP":
				languagestar = Instantiate(Resources.Load("language_stars/jp")) as GameObject;
			break;
			
			case "KO":
				languagestar = Instantiate(Resources.Load("language_stars/ko")) as GameObject;
			break;
			
			case "NL":
				languagestar = Instantiate(Resources.Load("language_stars/nl")) as GameObject;
			break;
			
			case "NO":
				languagestar = Instantiate(Resources.Load("language_stars/no")) as GameObject;
			break;
			
			case "PT":
				languagestar = Instantiate(Resources.Load("language_stars/pt")) as GameObject;
			break;
			
			case "RU":
				languagestar = Instantiate(Resources.Load("language_stars/ru")) as GameObject;
			break;
			
			case "SE":
				languagestar = Instantiate(Resources.Load("language_stars/se")) as GameObject;
			break;
			
			case "TR":
				languagestar = Instantiate(Resources.Load("language_stars/tr")) as GameObject;
			break;
			
			// UK and US share the en prefab.
			case "UK":
				languagestar = Instantiate(Resources.Load("language_stars/en")) as GameObject;
			break;
			
			case "US":
				languagestar = Instantiate(Resources.Load("language_stars/en")) as GameObject;
			break;
			
			// ZH and TW share the cn prefab.
			case "ZH":
				languagestar = Instantiate(Resources.Load("language_stars/cn")) as GameObject;
			break;
			
			case "TW":
				languagestar = Instantiate(Resources.Load("language_stars/cn")) as GameObject;
			break;
		}
	}
	
	void Start () 
	{
	}
	
}
