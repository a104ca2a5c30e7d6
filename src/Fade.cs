using UnityEngine;

/// <summary>
/// Loads a scene behind a fade panel. The panel's animator state activates the loaded scene when
/// the fade ends.
/// </summary>
public class Fade : MonoBehaviour {

    public bool isLoadingALevel;
    public GameObject _fadePanelPrefab;

    private string _sceneToLoad;

    /// <summary>
    /// Uses a background load already started on ButtonTools, or starts one.
    /// </summary>
    public void LoadSceneWithFade(string sceneToLoad) {
        _sceneToLoad = sceneToLoad;
        isLoadingALevel = true;

        if (GetComponent<ButtonTools>().GetLevelAsync() == null) {
            GetComponent<ButtonTools>().StartLoadingBGLevel(sceneToLoad);
        }

        GameObject canvas = FindObjectOfType<Canvas>().gameObject;
        Instantiate(_fadePanelPrefab, canvas.transform, false);
    }

    public string GetSceneToLoad() {
        return _sceneToLoad;
    }
}
