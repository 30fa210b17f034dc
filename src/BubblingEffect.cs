/*
 * Makes an object pulse by swinging its scale between its starting size and that size enlarged by
 * animationFactor.
 */
using UnityEngine;

public class BubblingEffect : MonoBehaviour
{   
    float xScaleValue;
    float yScaleValue;
    [SerializeField]
    float animationFactor;
    float maxYScaleValue, maxXScaleValue;

    void Start()
    {
        xScaleValue = transform.localScale.x;
        yScaleValue = transform.localScale.y;
        // With animationFactor 0.1 the peak scale is 110 percent of the starting scale.
        maxYScaleValue = yScaleValue + yScaleValue * animationFactor;
        maxXScaleValue = xScaleValue + xScaleValue * animationFactor;
    }

    void Update()
    {
        // Dividing by 100 and multiplying by 1000 gives ten times the elapsed time, a cycle of
        // about 0.63 seconds; Lerp clamps negative sine values to 0, so the object rests at base
        // size for half of each cycle.
        float sin = Mathf.Sin(Time.timeSinceLevelLoad / 100 * 1000);
        transform.localScale = new Vector3(Mathf.Lerp(xScaleValue, maxXScaleValue, sin), Mathf.Lerp(yScaleValue, maxYScaleValue, sin), 1);
    }
}
