/*
 * Scales an object, and can also move it vertically, based on its horizontal position inside a
 * container two levels up. Each frame that position is mapped to 0..1 across the container's width
 * and passed to the curves.
 */
using UnityEngine;

public class HierarchyScaler : MonoBehaviour
{
	public Transform scaledObject;
	
    private RectTransform _mainRect;
    public float xPos;
    public float rectWidth;
    private float xOffset;

    public AnimationCurve scaleCurve;
    public bool yPosEnabled;
    public AnimationCurve yPosCurve;

    void Start()
    {
        _mainRect = transform.parent.parent.GetComponent<RectTransform>();
        rectWidth = _mainRect.rect.width;
        // Adding half the width shifts x into 0..width, assuming the container's pivot is centred.
        xOffset = rectWidth / 2;
    }

    void Update()
    {
        // Example: with a width of 400, a local x of -100 gives (-100 + 200) / 400 = 0.25.
        // Positions past either edge clamp to 0 or 1.
        xPos = (Mathf.Clamp(_mainRect.InverseTransformPoint(transform.position).x + xOffset, 0, rectWidth) / rectWidth);
        scaledObject.localScale = Vector3.one * scaleCurve.Evaluate(xPos);
        
        if (yPosEnabled)
        {
            // Only y changes; x and z keep their current values.
            scaledObject.localPosition = new Vector3(scaledObject.localPosition.x, yPosCurve.Evaluate(xPos),
                scaledObject.localPosition.z);
        }
    }
}
