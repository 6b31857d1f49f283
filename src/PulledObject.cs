/*
 * Pooled effect that plays all its particle systems when taken from a pool. After lifeTime seconds
 * it stops them, moves back to pulledPosition and marks itself ready for reuse.
 */
using UnityEngine;
using System.Collections;

public class PulledObject : PullerBase
{
	public ParticleSystem[] particles;
	public float lifeTime = 1f;
	
	public override void Init()
	{
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].Play();
		}
		
		// SimplePull calls Init once while filling the pool, so each object also plays once at the
		// pool's position at startup.
		StartCoroutine ("PutBackDelayed");
		
	}
	
	public IEnumerator PutBackDelayed()
	{
		yield return new WaitForSeconds(lifeTime);
		PutBack();
	}
	
	public override void PutBack()
	{
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].Stop();
		}
		transform.position = pulledPosition;
		isReady = true;
	}
	
	
}
