/*
 * Runs a language-picker screen in Unity. On start it lays out the language icons for the screen's
 * aspect ratio and hides the icon of the language in use. Each frame it tracks touch press and
 * release on icons. A release on the pressed icon stores the choice in PlayerPrefs, starts the
 * fade and loads the "Menu" scene. Escape or P also starts that exit. Scene activation waits until
 * LoadMenu runs 2.1 seconds later. The static getters give the saved language codes to other code,
 * with a fallback to the system language.
 */
using UnityEngine;
using System.Collections.Generic;

public class J_MENUPlay : MonoBehaviour {
	GameObject 				m_goLangUsed     		= null;
	GameObject 				m_goHited 				= null;
	string 					m_nameLang       		= null;
	AsyncOperation 			asyn					= null;
	GameObject 				goArrow					= null;
	/// <summary>
	/// Set once a touch release has started leaving the scene, so the Escape/P path cannot start a
	/// second load.
	/// </summary>
	bool 					ishitback			 	= false;
	//判断按钮多次调用
	bool					isClick					= false;
	/// <summary>
	/// Cleared by the first Escape/P press so the back path runs only once.
	/// </summary>
	bool Isdeviceback									= true;



	//----map---------------
	static Dictionary< string, string > m_mapWordsLang = new Dictionary< string, string >();
	/// <summary>
	/// Fills the name-to-code table on first call, then turns Application.systemLanguage into a
	/// lowercase code, e.g. French gives "fr". Any language not in the table gives an empty string.
	/// </summary>
	static string mapLang()
	{
		if(m_mapWordsLang.Count == 0)
		{
			m_mapWordsLang.Add( "German", "de" );
			m_mapWordsLang.Add( "Spanish", "es" );
			m_mapWordsLang.Add( "French", "fr" );
			m_mapWordsLang.Add( "Italian", "it" );
			m_mapWordsLang.Add( "Japanese", "jp" );
			m_mapWordsLang.Add( "Korean", "ko" );
			m_mapWordsLang.Add( "Dutch", "nl" );
			m_mapWordsLang.Add( "Norwegian", "no" );
			m_mapWordsLang.Add( "Portuguese", "pt" );
			m_mapWordsLang.Add( "Russian", "ru" );
			m_mapWordsLang.Add( "Swedish", "se" );
			m_mapWordsLang.Add( "Turkish", "tr" );
			m_mapWordsLang.Add( "English", "en" );
			m_mapWordsLang.Add( "Chinese", "zh" );
		}
		string langCurrent		= Application.systemLanguage.ToString();
		if(m_mapWordsLang.ContainsKey( langCurrent ) ) 
		{
			langCurrent			= m_mapWordsLang[ langCurrent ];
		}
		else 
		{
			langCurrent			= string.Empty;
		}

		return langCurrent;
	}

	/// <summary>
	/// Returns the saved "LangWords" code. If none is saved, it uses the system code, and "en" when
	/// the system language is not in the table.
	/// </summary>
	public static string getLangWords()
	{
		string 	name			= PlayerPrefs.GetString( "LangWords", string.Empty ); 
		if(name == string.Empty)
		{
			name				= mapLang( );
			if(name == string.Empty)
			{
				name			= "en";
			}
			else if((name == "zh"))
			{
				name		= "zh";
			}
		}

		return name;
	}

	/// <summary>
	/// Returns the saved "LangSays" code. If none is saved, it derives one from the system code and
	/// uppercases it to match icon names: an unmapped language or English gives "UK", and French
	/// gives "FR".
	/// </summary>
	public static string getLangSays()
	{
		string 	name			= PlayerPrefs.GetString( "LangSays", string.Empty ); 
		if(name == string.Empty)
		{
			string 	sys			= mapLang( );
			name				= sys;
			if(sys == string.Empty)
			{
				name			= "uk";
			}
			else if(sys == "en")
			{
				name			= "uk";
			}
			else if(sys == "de")
			{
				name			= "de";
			}
			else if((sys == "zh"))
			{
				name		= "zh";
			}
			name				= name.ToUpper();
		}
		return name;
	}


	void Start()
	{
		isClick		= true;
		goArrow		= GameObject.Find("LANG_ARROW");
		GameObject goColumnA 	= GameObject.Find( "LANG_ICONS_CLOUMN_A");
		GameObject goColumnB 	= GameObject.Find( "LANG_ICONS_CLOUMN_B");
		GameObject goColumnC 	= GameObject.Find( "LANG_ICONS_CLOUMN_C");
		GameObject goColumnD 	= GameObject.Find( "LANG_ICONS_CLOUMN_D");
		GameObject goColumnE 	= GameObject.Find( "LANG_ICONS_CLOUMN_E");



		float arrowX3b2	= 1.0f;
		float columnAX3b2	= 1.0f;
		float columnBX3b2	= 0.5f;
		float columnCX3b2	= 0.0f;
		float columnDX3b2	= -0.5f;
		float columnEX3b2	= -1.0f;

		float arrowX16b9	= 3.0f;
		float columnAX16b9	= 3.0f;
		float columnBX16b9	= 1.5f;
		float columnCX16b9	= 0.0f;
		float columnDX16b9	= -1.5f;
		float columnEX16b9	= -3.0f;


		// Ratios within 0.1 of the 4:3 value keep the layout from the scene. The other two ratios
		// move the arrow and the five icon columns to fixed x positions at y -0.7.
		float widthByHeight			= (float)Screen.width / Screen.height;  
		if(Mathf.Abs(funcCommon.s_4b3 - widthByHeight) < 0.1)
		{

		}
		else if(Mathf.Abs(funcCommon.s_iPhone4 - widthByHeight) < 0.1)
		{
			goArrow.transform.position = new Vector3(arrowX3b2,0.0f,0.0f);
			goColumnA.transform.position = new Vector3(columnAX3b2,-0.7f,0);
			goColumnB.transform.position = new Vector3(columnBX3b2,-0.7f,0);
			goColumnC.transform.position = new Vector3(columnCX3b2,-0.7f,0);
			goColumnD.transform.position = new Vector3(columnDX3b2,-0.7f,0);
			goColumnE.transform.position = new Vector3(columnEX3b2,-0.7f,0);
		}
		else if(Mathf.Abs(funcCommon.s_16b9 - widthByHeight) < 0.1)
		{
			goArrow.transform.position = new Vector3(arrowX16b9,0.0f,0.0f);
			goColumnA.transform.position = new Vector3(columnAX16b9,-0.7f,0);
			goColumnB.transform.position = new Vector3(columnBX16b9,-0.7f,0);
			goColumnC.transform.position = new Vector3(columnCX16b9,-0.7f,0);
			goColumnD.transform.position = new Vector3(columnDX16b9,-0.7f,0);
			goColumnE.transform.position = new Vector3(columnEX16b9,-0.7f,0);
		}


		//检测语言的个数，让人确定一个语言保存下来；
		string		langSays	= getLangSays();
		// The icon named after the current code is hidden to mark the language in use.
		// onSelectLang later shows it again when another language is chosen.
		m_goLangUsed			= GameObject.Find( "LANG_ICONS_" + langSays );
		m_goLangUsed.SetActive	( false );
		m_nameLang				= langSays;

	}
	
	void Update()
	{
		if(isClick)
		{
			// Pressing an object hides it as press feedback, unless its name contains "active".
			string name		= TouchContrl.SingleTouchCtrl().ColliderName();
			if(name != null)
			{	
				m_goHited			= GameObject.Find(name);
				if( !name.Contains( "active" ) )
				{
					m_goHited.SetActive( false );
				}
			}
			string nameback		= TouchContrl.SingleTouchCtrl().UpColliderName();
			if(nameback != null)
			{
				// Always re-shows the pressed object. The choice only counts when the release
				// lands on that same object.
				m_goHited.SetActive( true );
				
				if(nameback.Contains(m_goHited.name))
				{
					if( nameback.Contains( "LANG_ICONS" ) )
					{
						onSelectLang( m_goHited );
					}
					
					ishitback            = true;
					GameObject.Find("DarkObj").SendMessage("TurnDark");
					isClick				 = false;
					
					//异步加载关卡
					asyn                 = Application.LoadLevelAsync("Menu");
					// The scene loads in the background but stays inactive until LoadMenu allows
					// activation, which gives the fade time to finish.
					asyn.allowSceneActivation=false;
					
					Invoke("LoadMenu",2.1f);
				}
			}
		}
		
		
		if(Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown( KeyCode.P ))
		{
			if(!ishitback && Isdeviceback)
			{
				Isdeviceback		= false;
				goArrow.GetComponentInChildren<BoxCollider>().enabled = false;
				GameObject.Find("DarkObj").SendMessage("TurnDark");
				AddColliderWall();
				asyn					 = Application.LoadLevelAsync("Menu");
				asyn.allowSceneActivation= false;   
				
				Invoke("LoadMenu",2.1f);
			}
		}
	}
	
	
	void DeviceBacKToMenu()
	{
		if(asyn!=null)
			asyn.allowSceneActivation = true;
	}
	
	void AddColliderWall()
	{
		GameObject	goBg	= (GameObject)Instantiate(Resources.Load("Prefabs/BGCollider"));
		goBg.transform.parent = Camera.main.transform;
		goBg.transform.localPosition = new Vector3(0,0,1.0f);
	}

	/// <summary>
	/// Does nothing if the icon is already the current language. Otherwise it swaps which icon is
	/// hidden and saves two codes. For "LANG_ICONS_US", LangSays becomes "US" and LangWords becomes
	/// "en". "UK" also maps to "en", and "CH" maps to "de".
	/// </summary>
	void onSelectLang(GameObject goLang)
	{
		if(goLang.name.Contains( m_nameLang ))
		{
			return;
		}
		m_goLangUsed.SetActive( true );

		m_nameLang			= goLang.name.Replace( "LANG_ICONS_", string.Empty );
		string mName		= m_nameLang.ToLower();
		if((mName == "uk") || ( mName == "us") )
		{
			mName			= "en";
		}
		else if(mName == "ch")
		{
			mName			= "de";
		}
		m_goLangUsed		= goLang;
		m_goLangUsed.SetActive( false );
		PlayerPrefs.SetString( "LangWords", mName    );
		PlayerPrefs.SetString( "LangSays", m_nameLang);
	}
	
	void LoadMenu()
	{
		if(asyn!=null)
			asyn.allowSceneActivation = true;
	}
	
	void FinishFadeToDark()
	{
		
	}
	void FinishFadeToBright()
	{
	}
}
