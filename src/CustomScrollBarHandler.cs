using UnityEngine;
using UnityEngine.UI;

public class CustomScrollBarHandler : MonoBehaviour
{
    public AnimationCurve yPosCurve;
    public Scrollbar scrollbar;
    public RectTransform handler;
    public float scrollWidth = 256;

    public void UpdateHandletPosition()
    {
        // Use the value of the scrollbar (between 0 and 1) multiplied by desire distance
        float x = scrollbar.value * scrollWidth;
        // Update the handler's anchored position
        handler.anchoredPosition = new Vector2(x, yPosCurve.Evaluate(scrollbar.value));
    }
}
