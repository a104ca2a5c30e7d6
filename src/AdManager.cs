/*
 * Wraps Unity Ads. On start it checks whether an ad is ready and, if not, initializes the SDK with
 * gameID, repeating every timeToCheckAds seconds. Ads can be shown in three ways: waiting until
 * one is ready (ShowAd), showing only if one is ready now (InstantAd), or showing the default
 * placement (InitiateWithAd). Every show sets the static _playingAd flag. AdCallbackhandler clears
 * that flag and resets PlayerMoviment events on _gameController. ShowAd also needs a Fade
 * component on _gameController, because a level load cancels its wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;

public class AdManager : MonoBehaviour {

    public static bool _playingAd = false;

    [SerializeField]
    private float timeToCheckAds;

    [SerializeField]
    private string gameID;


    private bool _isLoadingAd;

    public bool _isGameLevel;

    public GameObject _gameController;
    public GameObject _controller;


   
    // Use this for initialization
    void Awake()
    {
	}

    void Start()
    {
        StartCoroutine(CheckIfAdHasInitialized());
    }

    public void ShowAd(string zone = "")
    {
        // _isLoadingAd stays true while a WaitToShowAd coroutine is waiting, so calls made during
        // that time are dropped rather than queued.
        if (!_isLoadingAd)
        {
            // An empty zone becomes null, which Unity Ads treats as the default placement.
            if (string.Equals(zone, string.Empty))
            {
                zone = null;
            }
            StartCoroutine(WaitToShowAd(zone));
        }
    }

    public void InstantAd(string zone = "")
    {
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        // If no ad is ready, nothing is shown and nothing is retried.
        if (Advertisement.IsReady(zone))
        {
            _playingAd = true;
            Advertisement.Show(zone, options);
        }
    }

    public void InitiateWithAd()
    {
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdCallbackhandler;
            _playingAd = true;
            Advertisement.Show(options);
        }
    }

    /// <summary>
    /// Polls every frame until an ad is ready. It stops waiting early, and shows none, if Fade
    /// starts loading a level.
    /// </summary>
    private IEnumerator WaitToShowAd(string zone)
    {
        // The flag is cleared after the loop on both exits, a ready ad or a level load, so a later
        // ShowAd can start a new wait.
        _isLoadingAd = true;
        while (!Advertisement.IsReady(zone))
        {
            if (!_gameController.GetComponent<Fade>().isLoadingALevel)
            {
                yield return null;
            }
            else
                break;
        }
        _isLoadingAd = false;
        // Not ready here means the wait ended for a level load.
        if (!Advertisement.IsReady(zone))
            yield break;
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        _playingAd = true;
        Advertisement.Show(zone, options);
    }

    private IEnumerator CheckIfAdHasInitialized()
    {
        if (!Advertisement.IsReady())
        {
            Debug.Log("Ad is not Ready");
            // The second argument turns on Unity Ads test mode.
            Advertisement.Initialize(gameID, true);
        }

        // After the wait a fresh coroutine starts, so the readiness check repeats for as long as
        // this component runs.
        yield return new WaitForSeconds(timeToCheckAds);
        StartCoroutine(CheckIfAdHasInitialized());
    }

    private void AdCallbackhandler(ShowResult result)
    {
        // All three results clear _playingAd and reset player events in the same way; only the log
        // message differs.
        switch (result)
        {
            case ShowResult.Finished:
                _playingAd = false;
                _gameController.GetComponent<PlayerMoviment>().ResetEvents();
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                _playingAd = false;
                _gameController.GetComponent<PlayerMoviment>().ResetEvents();
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                _playingAd = false;
                _gameController.GetComponent<PlayerMoviment>().ResetEvents();
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }

    private IEnumerator WaitForAd()
    {
        // Saves the time scale and sets it to 0, waits one frame, polls until no ad is showing,
        // then restores the saved scale.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }

    public string getGameId()
    {
        return gameID;
    }

    /// <summary>
    /// Stores the controller and the game-level flag; AdBehaviour reads _isGameLevel when its state
    /// exits.
    /// </summary>
    public void SetController(GameObject aController, bool aSetIfGameLevel)
    {
        _controller = aController;
        _isGameLevel = aSetIfGameLevel;
    }
}
