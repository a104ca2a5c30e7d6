/*
 * Moves a camera along z as a reference transform shrinks, by _rate units for each unit of lost x
 * scale. For example, a start x scale of 1, a current x scale of 0.6 and a _rate of 10 put z at
 * its start value minus 4. X and y are set to 0 every frame.
 */
using UnityEngine;

public class CameraZoom2 : MonoBehaviour {
    public Transform _scaleReference;
    private Vector3 _cameraInitialPos;
    private float _initialRefSize;
    [Tooltip("A razão da escala em relacao a Referencia. 1 para copia exata")]
    public float _rate;

    public Transform _cameraTransform;
    // Start is called before the first frame update
    void Start() {
        _cameraInitialPos = _cameraTransform.position;
        _initialRefSize = _scaleReference.localScale.x;
    }

    // Update is called once per frame
    void Update() {
        float sizeDecrease = _initialRefSize - _scaleReference.localScale.x;

        Vector3 newPosition = new Vector3(0, 0, _cameraInitialPos.z - (sizeDecrease * _rate));

        _cameraTransform.position = newPosition;
    }
}
