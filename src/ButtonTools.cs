/*
 * Holds small actions for UI events: loading a scene now or after a delay, opening a URL,
 * quitting, and hiding this object. It also runs a two-step background load. StartLoadingBGLevel
 * begins loading with activation held back and stores the operation in async. ActivateBGScene
 * later waits for that load and lets the scene switch, so it must come after StartLoadingBGLevel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ButtonTools : MonoBehaviour {
    private AsyncOperation async;
    private bool _isNewLevelReady;

    private AdManager _adManager;

    // Start is called before the first frame update
    void Start() {
    }

    public void LoadScene(string _sceneToLoad) {
        SceneManager.LoadSceneAsync(_sceneToLoad);
    }

    /// <summary>
    /// Has to be run through StartCoroutine; a direct call only returns an iterator, so nothing
    /// waits or loads.
    /// </summary>
    public IEnumerator LoadSceneByTime(string _sceneToLoad, float _waitTime) {
        yield return new WaitForSeconds(_waitTime);
        SceneManager.LoadSceneAsync(_sceneToLoad);
    }

    public void OpenUrl(string url) {
        Application.OpenURL(url);
    }

    private IEnumerator LoadBackgroundLevel(string _levelToLoad) {
        _isNewLevelReady = false;
        async = SceneManager.LoadSceneAsync(_levelToLoad);
        // While activation is held, progress stops at 0.9 and the current scene stays in place.
        async.allowSceneActivation = false;
        yield return async;
    }

    public void StartLoadingBGLevel(string _sceneToLoad) {
        StartCoroutine(LoadBackgroundLevel(_sceneToLoad));
    }

    public void ActivateBGScene() {
        StartCoroutine(AllowAsyncActivation());
    }

    public void ExitApplication() {
        Application.Quit();
    }

    IEnumerator AllowAsyncActivation() {

        // Polls every 0.1 seconds until the held load reaches 0.9, the point where it waits for
        // activation.
        while (async.progress < 0.9f) {
            yield return new WaitForSeconds(0.1f);
        }
        async.allowSceneActivation = true;
        _isNewLevelReady = true;

    }

    public AsyncOperation GetLevelAsync() {
        return async;
    }

    public void DesactivateObj() {
        gameObject.SetActive(false);
    }
}
