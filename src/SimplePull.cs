/*
 * Fixed-size round-robin pool of pullCapacity objects. Start builds them from the low or high
 * prefab according to the quality profile and parents them to this object.
 */
using UnityEngine;



[System.Serializable]
public class SimplePull : MonoBehaviour 
{
	
	public GameObject highPrefab;
    public GameObject lowPrefab;

    private PullerBase[] pullArray;

    /// <summary>
    /// Index of the next slot to hand out; it advances only when a take succeeds.
    /// </summary>
    private int currentObject;

	public int pullCapacity = 5;

	// Use this for initialization
	void Start () 
	{
		//create objects array
		pullArray = new PullerBase[pullCapacity];

        GameObject prefab;

        if (DeviceData.Instance.QualityProfile == E_QualutyProfile.Low)
        {
            prefab = lowPrefab;
        }
        else
        {
            prefab = highPrefab;
        }
		//Create ready objects
		for (int i = 0; i < pullCapacity; i++) 
		{
            // Each object is created at the pool's position with the prefab's own rotation.
            GameObject instance = Instantiate(prefab, transform.position, prefab.transform.rotation);
            PullerBase pulledObject = instance.GetComponent<PullerBase>();
            pulledObject.isReady = true;
            pulledObject.pulledPosition = transform.position;
			pulledObject.transform.SetParent(transform);
		    pullArray[i] = pulledObject;
			// isReady was set to true just before Init, and PulledObject's Init leaves it true, so
			// an object can be handed out before its startup play has ended.
			pullArray[i].Init();
		}
	}
	
	public PullerBase GetObject()
	{
		// Only the next slot in order is checked, not the whole pool. With capacity 5, if slot 2
		// is still in use when currentObject is 2, every call returns null until that object is
		// put back.
		if(pullArray[currentObject].isReady)
		{
			PullerBase pullObject = pullArray[currentObject];
			
			currentObject++; 
			if(currentObject>=pullArray.Length)
			{
				currentObject=0;
			}

			pullObject.isReady=false;

			return pullObject;
		}

		return null;
	}
}
