using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors a ColorChanger's current colour every frame, onto a camera background if a Camera is
/// present, otherwise onto an Image.
/// </summary>
public class ColorChangerCopy : MonoBehaviour {
    public ColorChanger _toCopy;

    private Image _thisImage;
    private Camera _thisCamera;
    private bool _isCamera;
    private bool _canCopy = true;

    // Start is called before the first frame update
    void Start() {
        // The target is chosen once here, so adding or removing a Camera later has no effect.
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
                _thisCamera.backgroundColor = _toCopy._currentColor;
            } else {
                _thisImage.color = _toCopy._currentColor;
            }
        }
    }

    /// <summary>
    /// Freezes the last copied colour. Enemy calls this before removing the component, so its green
    /// or red is not overwritten.
    /// </summary>
    public void StopCopy() {
        _canCopy = false;
    }
}
