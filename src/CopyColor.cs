/*
 * Each frame copies _parentImg's color onto this object's Image, or onto its Camera background
 * when a Camera is attached, until StopCopy freezes the last copied color.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyColor : MonoBehaviour {
    public Image _parentImg;

    private Image _thisImage;
    private Camera _thisCamera;
    private bool _isCamera;
    private bool _canCopy = true;

    // Start is called before the first frame update
    void Start() {
        // The Camera check runs once, so the copy target chosen here is kept for the object's
        // lifetime.
        if (!GetComponent<Camera>()) {
            _thisImage = GetComponent<Image>();
        } else {
            _thisCamera = GetComponent<Camera>();
            _isCamera = true;
        }
    }

    // Update is called once per frame
    void Update() {
        if (_canCopy) {
            if (_isCamera) {
                _thisCamera.backgroundColor = _parentImg.color;
            } else {
                _thisImage.color = _parentImg.color;
            }
        }
    }

    public void StopCopy() {
        _canCopy = false;
    }
}
