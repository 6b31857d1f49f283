/*
 * Holds the result screen's amount text and icon, and replays the Show animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultScreenIcon : MonoBehaviour
{
    public Text amountText;
    public Image iconImage;
    public Sprite[] iconReferences;
    public Animator animator;
    
    public void Show()
    {
        animator.Play("Show", 0, 0f);
    }
}
