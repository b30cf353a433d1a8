/*
 * While the static windKey is true, overwrites the velocity of every live snow particle each
 * frame, using the position that GetPanSpeed publishes.
 */
using UnityEngine;

public class SnowParticleControl : MonoBehaviour {

	public ParticleSystem snowParticle;
	public float speedFactor;

	public static bool windKey = true;
	// Use this for initialization
	void Start () 
	{
		windKey = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(windKey)
		{
			ParticleSystem.Particle[] emitParticle = new ParticleSystem.Particle[snowParticle.particleCount];
			int liveParticles = snowParticle.GetParticles(emitParticle);
			
			for (int i=0; i < liveParticles; i++) {
				// With panSpeedX 0, panSpeedY 0 and speedFactor 1 the velocity is (1, 0, 5). A
				// panSpeedX of 0.01 brings x down to 0.
				emitParticle[i].velocity = new Vector3((1-GetPanSpeed.panSpeedX*100f) * speedFactor, 0.0f,(5-GetPanSpeed.panSpeedY*5f)  * speedFactor);
			}
			
			snowParticle.SetParticles(emitParticle, liveParticles);
			snowParticle.playOnAwake = true;
		}
	}
}
