/*
 * Shows or hides this object's renderer based on a partner object named after it plus "_VIS", or
 * "_Vis" at start. While the partner is missing, Update searches for it again each frame.
 */
using UnityEngine;

public class SetVis : MonoBehaviour 
{
	public GameObject target;
	private string nameTarget;
	// Use this for initialization
	void Start () 
	{
		target = GameObject.Find(this.gameObject.name + "_VIS");
		if(!target)
		{
			target = GameObject.Find(this.gameObject.name + "_Vis");
		}
		if(target != null)
		{
			nameTarget = target.name;
			for(int i=0;i<nameTarget.Length;i++)
			{
				
				if(nameTarget[i] == ':')
				{
					nameTarget.Remove(0,i+1);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(target==null)
		{
			target = GameObject.Find(this.gameObject.name + "_VIS");
		}
		if(target!=null)
		{
            // The partner counts as open when its local y exceeds 0.5, so 0.6 shows the renderer
            // and 0.5 hides it.
            if (target.transform.localPosition.y > 0.5f)//open
			{
				this.gameObject.renderer.enabled = true;
			}
			else
			{
				this.gameObject.renderer.enabled = false;
			}
		}
	}
}
