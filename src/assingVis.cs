/*
 * At start, adds a SetVis to each scene object whose name matches a child of this object with
 * "_VIS" removed. Objects that already have one are skipped.
 */
using UnityEngine;

public class assingVis : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        Transform[] visObjects = gameObject.GetComponentsInChildren<Transform>();

        for (int i = 0; i < visObjects.Length; i++)
        {
            // GetComponentsInChildren includes this object itself, so its own stripped name is
            // looked up too.
            string visObjName = visObjects[i].gameObject.name.Replace("_VIS", string.Empty);
            GameObject visObjectTA = GameObject.Find(visObjName);
            if (visObjectTA)
            {
                if (!visObjectTA.GetComponent<SetVis>())
                {
                    visObjectTA.AddComponent<SetVis>();
                }
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
