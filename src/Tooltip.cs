using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Shows the given text and destroys its own object once OnHidded is called.
/// </summary>
public class Tooltip : MonoBehaviour
{
    public Text label;

    public void Init(string text)
    {
        label.text = text;
    }

    public void OnHidded()
    {
        Destroy(gameObject);
    }
}
