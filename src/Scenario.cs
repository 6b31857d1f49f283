/*
 * A serializable level entry whose levelID doubles as its scene name.
 */
using UnityEngine;

[System.Serializable]
public class Scenario {
	public string levelID;
	public string levelName;
	public int minimumStars;
	public bool isMineStone;
	public int totalDiamonds;
	public int timeLimit = 100;
}
