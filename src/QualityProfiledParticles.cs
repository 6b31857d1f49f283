/*
 * Sets the particle emission rate over time to lowEmision on Low quality devices and to
 * highEmision on any other profile.
 */
using UnityEngine;

public class QualityProfiledParticles : MonoBehaviour 
{
	/// <summary>
	/// emision value for low profile
	/// </summary>
	public int lowEmision;
	/// <summary>
	/// emmision for hihger profile
	/// </summary>
	public int highEmision;

	public ParticleSystem.EmissionModule emiter;
	// Use this for initialization

	void Awake()
	{
		// EmissionModule is a struct handle to the live particle system, so setting rateOverTime
		// on the cached copy still changes the system.
		emiter = GetComponent<ParticleSystem>().emission;
	}

	void Start () 
	{
        if (DeviceData.Instance.QualityProfile == E_QualutyProfile.Low)
        {
            emiter.rateOverTime = lowEmision;
        }
        else
        {
            emiter.rateOverTime = highEmision;
        }
	}
	

}
