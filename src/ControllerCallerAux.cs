using UnityEngine;

/// <summary>
/// Holds a scene object for state machine behaviours, which are assets and cannot reference scene
/// objects directly.
/// </summary>
public class ControllerCallerAux : MonoBehaviour {
    [SerializeField]
    private GameObject _controller;
    // Start is called before the first frame update
    void Start() {

    }

    public GameObject GetController() {
        return _controller;
    }
    // Update is called once per frame
    void Update() {

    }
}
