/*
 * Loads a scene by name through Unity's SceneManager.LoadScene, forcing a garbage collection right
 * before it.
 */
using System;
using UnityEngine.SceneManagement;

public class MSceneManager
{

	public static void LoadScene(String name)
	{
		GC.Collect();
		SceneManager.LoadScene(name);
	}
}
