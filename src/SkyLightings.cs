/*
 * Plays a lightning-bolt animation on this object's Animator at random intervals for as long as
 * the object is active; PlayLightingSound plays a random bolt sound when some other caller invokes
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkyLightings : MonoBehaviour {

    public Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

	void Start () {
        StartCoroutine("LightingLoop");
	}
	
	IEnumerator LightingLoop()
    {
        // Integer Random.Range excludes 11, so waits run from 4 to 10 seconds of scaled time and
        // the loop stops while time scale is zero.
        yield return new WaitForSeconds(Random.Range(4, 11));
        animator.Play("LightingBolt", 0, 0);
        StartCoroutine("LightingLoop");
    }

    public void PlayLightingSound()
    {
        Debug.Log("PlayLightingSound");
        MSingleton<SoundManager>.Instance.PlayRandomSfx(Sfx_Random.LightBolt);
    }
}
