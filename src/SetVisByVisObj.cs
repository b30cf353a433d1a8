using UnityEngine;

/// <summary>
/// Shows or hides the object named like this one minus a "_VIS", "_Vis" or "_vis" suffix, driven by
/// this object's local height.
/// </summary>
public class SetVisByVisObj : MonoBehaviour 
{
	public GameObject target;
	private string nameTarget;


	void Awake()
	{
		// Replace returns the name unchanged when the suffix is absent; finding this object itself then tries the next suffix.
		target = GameObject.Find(this.gameObject.name.Replace("_VIS", string.Empty));
		if(!target || target == gameObject)
		{
			target = GameObject.Find(this.gameObject.name.Replace("_Vis",string.Empty));
		}
		if(!target || target == gameObject)
		{
			target = GameObject.Find(this.gameObject.name.Replace("_vis",string.Empty));
		}
		else if(target != null)
		{
			nameTarget = target.name;
			for(int i=0;i<nameTarget.Length;i++)
			{
				
				if(nameTarget[i] == ':')
				{
					nameTarget = nameTarget.Remove(0,i+1);
					i = -1;
				}
			}
		}
	}

	void Update()
	{
		if(target!=null)
		{
			// A local y above 0.5 counts as open.
			if(transform.localPosition.y>0.5f)//open
			{
                target.gameObject.renderer.enabled = true;
			}
			else
			{
				target.gameObject.renderer.enabled = false;
			}		
		}
	}
}
