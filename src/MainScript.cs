/*
 * Runs the menu scene. Start writes a fixed text into the TextMesh under "goVersion". On a left
 * mouse press, Update casts a ray up to 100 units from the main camera. It loads a scene chosen
 * from the name of the collider that was hit.
 */
using UnityEngine;

public class MainScript : MonoBehaviour {

    // Use this for initialization
    void Start() {
        GameObject.Find("goVersion").GetComponentInChildren<TextMesh>().text = "1.9.";



    }

    // Update is called once per frame
	void Update () {

		//检测鼠标消息是否传递到模型上
		if (Input.GetMouseButtonDown(0))
		{
			bool bHit = false;
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 100))//检测射线是否传递到模型上
			{
				bHit = true;
			}
			if (bHit)
			{
				// Unknown names do nothing. "goFeal" loads the "Flea" scene, and "goLang" loads
				// "LangSetting".
				switch (hit.collider.name)
				{
					case "goSeal":
						onSeal();
						break;
					case "goElephant":
						onElephant();
						break;
					case "goRabbit":
						onRabbit();
						break;
					case "goBear":
						onBear();
						break;
					case "goSnake":
						onSnake();
						break;
					case "goFeal":
						onFeal();
						break;
					case "goLion":
						onLion();
						break;
					case "goLang":
						onLang();
						break;
				}
			}
		}

	}

	void onSeal()
	{
		// The AsyncOperation is not kept, so each scene activates as soon as it has loaded.
		Application.LoadLevelAsync ("Seal");
	}

	void onElephant()
	{
		Application.LoadLevelAsync ("Elephant");
	}

	void onRabbit()
	{
		Application.LoadLevelAsync ("Rabbit");
	}

	void onBear()
	{
		Application.LoadLevelAsync ("Bear");
	}

	void onSnake()
	{
		Application.LoadLevelAsync ("Snake");
	}

	void onFeal()
	{
		Application.LoadLevelAsync ("Flea");
	}

	void onLion()
	{
		Application.LoadLevelAsync ("Lion");
	}

	void onLang()
	{
		Application.LoadLevelAsync ("LangSetting");
	}

}
