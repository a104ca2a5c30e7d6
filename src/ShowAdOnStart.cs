/*
 * Shows one Unity Ads advertisement once the SDK reports ready after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ShowAdOnStart : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator ShowAdWhenReady()
    {
        // Polls once per frame, with no timeout.
        while (!UnityEngine.Advertisements.Advertisement.IsReady())
            yield return null;

        UnityEngine.Advertisements.Advertisement.Show();
    }
}
