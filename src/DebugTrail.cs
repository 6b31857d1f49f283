using UnityEngine;

public class DebugTrail : MonoBehaviour
{
    private TrailRenderer _trail;
    public Color[] colors;

	void Start ()
    {
        _trail = GetComponent<TrailRenderer>();
        // Picks a random colour from colors. An empty array throws, because Random.Range(0, 0)
        // returns 0 and index 0 is out of range.
        _trail.material.color = colors[Random.Range(0, colors.Length)];
        
	}
}
