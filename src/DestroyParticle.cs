/*
 * Plays the attached particle system on wake, then recycles the object once it stops.
 */
using UnityEngine;

public class DesTroyParticle : MonoBehaviour {

	private ParticleSystem p;

	void Awake()
	{
		p = gameObject.GetComponent<ParticleSystem> ();
		p.Play();
	
	}
	void Update()
	{
		if(p.isStopped)
			gameObject.Recycle();
	}
	void Del(){
		if (p.isStopped) {
			gameObject.Recycle();
		}
	}
}
