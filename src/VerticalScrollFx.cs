/*
 * Scales an object by where it sits along the height of a container two levels up, like
 * HierarchyScaler but on the y axis. Each frame that position is mapped to 0..1 and passed to the
 * scale curve.
 */
using UnityEngine;

public class VerticalScrollFx : MonoBehaviour
{
	public Transform scaledObject;
	
    private RectTransform _mainRect;
    public float yPos;
    public float rectHeight;
    private float yOffset;

    public AnimationCurve scaleCurve;

    void Start()
    {
        _mainRect = transform.parent.parent.GetComponent<RectTransform>();
        rectHeight = _mainRect.rect.height;
        yOffset = rectHeight / 2;
    }

    void Update()
    {
        // Example: with a height of 600, a local y of 150 gives (150 + 300) / 600 = 0.75, assuming
        // a centred pivot. Positions outside the container clamp to 0 or 1.
        yPos = (Mathf.Clamp(_mainRect.InverseTransformPoint(transform.position).y + yOffset, 0, rectHeight) / rectHeight);
        scaledObject.localScale = Vector3.one * scaleCurve.Evaluate(yPos);
    }
}
