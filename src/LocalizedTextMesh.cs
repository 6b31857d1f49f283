using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class LocalizedTextMesh : MonoBehaviour
{
	public string keyValue;

	//Called at the beginning of the game, localize the TextMesh based on the KeyValue and current set language
	public void Awake()
	{
		LocalizeTextMesh(keyValue);
		Language.onLanguageChanged += Refresh;
	}

	private void OnDestroy()
	{
		Language.onLanguageChanged -= Refresh;
	}

	private void Refresh()
	{
		LocalizeTextMesh(keyValue);
	}

	public void LocalizeTextMesh(string keyValue)
	{
		if(keyValue == null)
		{
			Debug.LogError("Please set the KeyValue that should be used for this TextMesh ("+name+")");
			return;
		}

		TextMesh localTextMesh = this.gameObject.GetComponent<TextMesh>();

		//Get value for key and localize
		localTextMesh.text = Language.Get(keyValue);
	}
}
