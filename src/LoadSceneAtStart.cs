/*
 * Splash step: it starts loading _sceneToLoad in the background through ButtonTools. After the
 * splash animation's length it asks Fade to load that scene and shows the tutorial object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadSceneAtStart : MonoBehaviour {

    public string _sceneToLoad;
    public AnimationClip _splashAnimation;
    public GameObject _tutorial;
    private float _animationLenght;

    private Image[] _imgTargets;
    private Text[] _txtTargets;

    // Start is called before the first frame update
    void Start() {
        GetComponent<ButtonTools>().StartLoadingBGLevel(_sceneToLoad);
        _animationLenght = _splashAnimation.length;

        Debug.Log(_animationLenght);
        // The delay is the clip length in seconds.
        Invoke("CallFader", _animationLenght);
    }

    private void CallFader() {
        GetComponent<Fade>().LoadSceneWithFade(_sceneToLoad);
        _tutorial.SetActive(true);
    }

    // Update is called once per frame
    void Update() {

    }
}
