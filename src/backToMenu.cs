/*
 * Returns from this scene to "Menu" when the arrow button is released or Escape or P is pressed.
 * Before leaving, it places a collider wall in front of the camera to block further input. Start
 * positions "4:3" by screen aspect. ToMenu darkens "DarkObj", loads Menu in the background and
 * activates it 2.1 seconds later.
 */
using UnityEngine;

public class backToMenu : MonoBehaviour
{
    GameObject m_go4b3;
    GameObject m_goArrowUp;
    AsyncOperation async = null;
    /// <summary>
    /// Cleared on the first return, so the key path fires once. The arrow path clears it too.
    /// </summary>
    bool isdeviceback = true;
    void Start()
    {
        m_go4b3 = GameObject.Find("4:3");
		float widthByHeight = (float)Screen.width / Screen.height;
		// Linear in width/height. At 4:3 (1.333) the position is about (3.13, 0.31), and at 16:9
		// (1.778) about (-0.94, 0.12).
		m_go4b3.transform.localPosition = new Vector3(widthByHeight * (-9.14414f) + 15.3191f, widthByHeight * (-0.42793f) + 0.8804f, 0f);

		m_goArrowUp = GameObject.Find("LANG_ARROW_arrow");
    }

    // Update is called once per frame
    void Update()
    {
        string colliderNameArrow = TouchContrl.SingleTouchCtrl().ColliderName();
        if (colliderNameArrow == "LANG_ARROW_arrow")
        {
            // A touch starting on the idle arrow hides it. Releasing on "LANG_ARROW_arrow_active"
            // shows it again and leaves the scene.
            m_goArrowUp.SetActive(false);
        }
        string upColliderNameArrow = TouchContrl.SingleTouchCtrl().UpColliderName();
        if (upColliderNameArrow == "LANG_ARROW_arrow_active")
        {
            m_goArrowUp.SetActive(true);
            isdeviceback = false;
			GameObject.Find(upColliderNameArrow).collider.enabled = false;
			AddColliderWall();
            ToMenu();
        }

        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
        {
            if (isdeviceback)
            {
                isdeviceback = false;
                m_go4b3.transform.GetComponentInChildren<BoxCollider>().enabled = false;
				AddColliderWall();
                ToMenu();
            }
        }
    }

    public void ToMenu()
    {
        GameObject.Find("DarkObj").SendMessage("TurnDark");

        // The load runs now but stays inactive until LoadMenu, which gives the darkening time to
        // play.
        async = Application.LoadLevelAsync("Menu");
        async.allowSceneActivation = false;
        
        Invoke("LoadMenu", 2.1f);
    }

    void LoadMenu()
    {
        async.allowSceneActivation = true;
    }

    void FinishFadeToBright()
    {
    
    }

	void AddColliderWall()
	{
		GameObject bgcollider = (GameObject)Instantiate(Resources.Load("Prefabs/BGCollider"));
		// Placed one unit in front of the main camera, so it covers the view wherever the camera
		// is.
		bgcollider.transform.parent = Camera.main.transform;
		bgcollider.transform.localPosition = new Vector3(0, 0, 1);
	}
}
