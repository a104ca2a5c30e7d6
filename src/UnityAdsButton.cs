/*
 * Draws a top-left immediate-mode button that shows a Unity Ads advertisement.
 */
using UnityEngine;

public class UnityAdsButton : MonoBehaviour
{
    void OnGUI()
    {
        Rect buttonRect = new Rect(10, 10, 150, 50);

        // The label is recomputed on every OnGUI call.
        string buttonText = UnityEngine.Advertisements.Advertisement.IsReady()
            ? "Show Ad" : "Waiting...";

        if (GUI.Button(buttonRect, buttonText))
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
    }
}
