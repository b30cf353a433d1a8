/*
 * When J_MENU_Control.snowState is Snowfall, Awake swaps in winter content before any Start runs.
 * It destroys m_goToDestroy and spawns the hat prefab under m_goHatLocate. It also spawns each
 * wagon prefab under its m_goPrefebLocate slot and an optional snow prefab. "(Clone)" is removed
 * from each name so later name lookups still match.
 */
using UnityEngine;

public class onLoadHat : MonoBehaviour 
{
public GameObject m_goHatLocate;

public string m_namePrefeb;
/// <summary>
/// Paired by index with m_goPrefebLocate, so that array must be at least this long.
/// </summary>
public string[] m_namePrefebLoad;
public GameObject[] m_goPrefebLocate;
    
public GameObject[] m_goToDestroy;//each game should provide
    
public string m_namePrefebSnow;
public static bool s_bHatLoaded = false;
	void Awake()
	{
        if (J_MENU_Control.snowState == J_MENU_Control.Snow.Snowfall)
        {
            for (int i = 0; i < m_goToDestroy.Length; i++)
            {
                // DestroyImmediate removes them at once, so later lookups in this frame no longer
                // find them.
                DestroyImmediate(m_goToDestroy[i]);
            }

            if (m_namePrefeb != string.Empty)
            {
                GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Hat/" + m_namePrefeb));
                go.name = go.name.Replace("(Clone)", string.Empty);
                go.transform.parent = m_goHatLocate.transform;
            }

            for (int i = 0; i < m_namePrefebLoad.Length; i++)
            {
                GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Wagon/" + m_namePrefebLoad[i]));
                go.name = go.name.Replace("(Clone)", string.Empty);
                go.transform.parent = m_goPrefebLocate[i].transform;
            }

            if (m_namePrefebSnow != null && m_namePrefebSnow != string.Empty)
            {
                GameObject go = (GameObject)Instantiate(Resources.Load(m_namePrefebSnow));
                go.name = go.name.Replace("(Clone)", string.Empty);
            }

            // For the bear, its built-in hat visual is hidden and its SetVis disabled, so that
            // SetVis does not turn the renderer back on.
            if (this.gameObject.name == "Bear_fbxExport")
            {
                GameObject bearHeadVis = GameObject.Find("Bear:Bear_bright_hat");
                bearHeadVis.GetComponent<SetVis>().enabled = false;
                bearHeadVis.renderer.enabled = false;
            }
        }
	}

	

	// Use this for initialization
	void Start () 
	{

	}

	// Update is called once per frame
	void Update ()
  	{
	}
}
