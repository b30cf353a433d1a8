/*
 * Start picks a random index from 0 to 9 for each child. Every frame, each child but the last
 * gives its first grandchild the scale of that child of "10starLoc", then takes the last child's
 * scale itself.
 */
using UnityEngine;

public class I_Intro_Stars : MonoBehaviour 
{
	GameObject groupscale;
	int childrencount;
	int[] randomv; 
	
	void Start () 
	{
		groupscale = GameObject.Find("10starLoc");
		childrencount = gameObject.transform.childCount;
		randomv = new int[childrencount];
	
		for(int i = 0;i<randomv.Length;i++)
		{
			randomv[i] = Random.Range(0,10); 
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		for(int i = 0;i<childrencount-1;i++)
		{
			gameObject.transform.GetChild(i).GetChild(0).localScale = 
			groupscale.transform.GetChild(randomv[i]).localScale;
		}
	
		for(int i = 0;i<childrencount-1;i++)
		{
			gameObject.transform.GetChild(i).localScale = 
			gameObject.transform.GetChild(childrencount-1).localScale;
		}
	}
}
