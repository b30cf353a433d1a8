/*
 * Shows an image loaded from disk and opens a child object when that image is clicked. In the
 * macOS editor, images come from the project data folder and music starts at once; elsewhere they
 * come from persistent data. The image slides into place after a short delay, and clicks count
 * only once that tween ends. Hide_Collider closes the child and reloads images.
 */
using UnityEngine;
using System.IO;


public class MoreApp : MonoBehaviour 
{
	public GameObject child;
	public static string get_language="no";
	public static string rec_price="$0.99";

	bool isset=false;
	string folderpath;
	FileInfo sourcefile ;
	static bool s_bAutoPlay=false;

	public GameObject showimg;
	RaycastHit hit;
	public GameObject movegm;

	bool canhit;
	

	void Awake(){
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			folderpath=Application.dataPath;
			setupBGMusic.Play();
			s_bAutoPlay=true;
		}
		else
		{	
			folderpath=Application.persistentDataPath;
		}
	}
	
	void  Start ()
	{
		FileInfo file=new FileInfo(folderpath+"/image.jpg");

		// A saved image.jpg takes precedence. Otherwise every .jpg in the folder is loaded in
		// turn, and the last one read stays on showimg.
		if(file!=null &&file.Exists)
		{
			// LoadImage resizes the texture to the decoded image, so 158 by 158 is only the
			// starting size.
			Texture2D tex=new Texture2D(158,158,TextureFormat.RGB24,false);
			FileStream stream=file.OpenRead();
			byte[] databuffer=new byte[stream.Length];
			stream.Read(databuffer,0,(int)stream.Length);
			stream.Close();
			tex.LoadImage(databuffer);
			showimg.renderer.material.mainTexture=tex;
		}
		else 
		{
			GetAllData();
		}

		Invoke("Delay",0.8f);
		autoPlay();
	}
	void Delay()
	{
		LeanTween.moveLocalY(movegm,3.2f,1.5f).setEase(LeanTweenType.easeInOutSine).setOnComplete(SetCanHit);
	}

	void ThePrice(string number)
	{
		rec_price=number;
	}

	void SetCanHit()
	{
		canhit=true;
	}

	void AudioStart()
	{
		setupBGMusic.Play();
		s_bAutoPlay=true;
	}

	void autoPlay(){
		if(s_bAutoPlay){
			setupBGMusic.Play();
		}
	}
	
	void  Update ()
	{
		if (Input.GetKeyDown (KeyCode.Mouse0)&&canhit) {
			// The ray reaches 500 units, and only a collider named appimg reacts.
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 500)) {
				if (hit.collider.name == "appimg") 
				{

					GameObject.Find("Main_menu").SendMessage("BGAudioFadeOut");
					child.SetActive(true);
					GameObject.Find("goUITap").audio.Play();

				}
			}
		}
	}

	void Hide_Collider()
	{		
		GameObject.Find("Main_menu").SendMessage("BGAudioFadeIn");
		GetAllData();
		child.SetActive (false);
	}

	//获取该路径下面所有以.jpg结尾的文件，并把它加载为贴图显示
	void GetAllData()
	{
		DirectoryInfo di=new DirectoryInfo(folderpath);
		foreach(FileInfo jpgFile in di.GetFiles("*.jpg"))
		{
				print("jpgggggggggggggggggg is     " + jpgFile.Name);
				print(jpgFile.Length);

			
				Texture2D tex=new Texture2D(158,158,TextureFormat.RGB24,false);
				FileStream stream=jpgFile.OpenRead();
				byte[] databuffer=new byte[stream.Length];
				stream.Read(databuffer,0,(int)stream.Length);
				stream.Close();
				tex.LoadImage(databuffer);
				print("unity ------------ size  " + tex.width);
				
				showimg.renderer.material.mainTexture=tex;

		}

	}

	void RecLanguage(string lang){
		
		// Only the first language this instance receives is kept.
		if(!isset)
		{
			get_language=lang;
			isset=true;
		}
	}

}
