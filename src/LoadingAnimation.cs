/*
 * Makes the loading text blink by swinging its alpha between 0 and 1 while keeping its colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnimation : MonoBehaviour
{
    [SerializeField]
    private Text loadingText;

    void Update()
    {
        // PingPong of twice the time rises from 0 to 1 in half a second and falls back in the next
        // half.
        loadingText.color = new Color(loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong(Time.time * 2, 1));
    }
}
