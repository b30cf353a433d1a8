/*
 * Uses the same partner-driven visibility as SetVis, but only with the "_VIS" suffix. Whenever the
 * partner exists, it also reads the base-layer state of m_animRabbit each frame.
 */
using UnityEngine;

public class testSetVIs : MonoBehaviour
{
	public GameObject target;
	private string nameTarget;
	
	public Animator m_animRabbit;

	private AnimatorStateInfo m_asiRabbit;
	// Use this for initialization
	void Start ()
	{
		target = GameObject.Find(this.gameObject.name + "_VIS");
		if (target != null)
		{
			nameTarget = target.name;
			// Resetting i to -1 restarts the scan after each cut, so nameTarget keeps only the
			// text after the last colon: "A:B:C" becomes "B:C", then "C".
			for (int i = 0; i < nameTarget.Length; i++)
			{
				
				if (nameTarget[i] == ':')
				{
					nameTarget = nameTarget.Remove(0, i + 1);
					i = -1;
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (target == null)
		{
			target = GameObject.Find(this.gameObject.name + "_VIS");
		}
		if (target != null)
		{
			// m_animRabbit must be assigned once a partner is found, since it is read every frame
			// from then on.
			m_asiRabbit = m_animRabbit.GetCurrentAnimatorStateInfo(0);
			
			bool isplay = m_asiRabbit.IsName("tap2_rocket");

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
