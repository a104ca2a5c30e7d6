/*
 * Moves the main camera back and forth between its starting position and a set zoom-out position.
 * StartZoomEffect runs ZoomEffect, which alternates the normal zoom-out and zoom-in while
 * _zoomEffectOn is true and no turbo is running. ForceZoomOutEffect sets _turboZoom, which ends
 * the normal loops at their next check. It then makes one fast out-and-back trip, clears the flag
 * and restarts the normal cycle.
 */
using System.Collections;
using UnityEngine;

public class CameraControl : MonoBehaviour {
    [SerializeField]
    private float _zoomInSpeed;
    [SerializeField]
    private float _zoomOutSpeed;
    [SerializeField]
    private float _zoomOutTurboSpeed;
    [SerializeField]
    private float _zoomInTurboSpeed;
    [SerializeField]
    private Vector3 _zoomOutPosition;
    public bool _zoomEffectOn;


    private Camera _mainCam;
    private Vector3 _cameraInitialPos;
    private bool _turboZoom;

    void Start() {
        _mainCam = Camera.main;
        // Recorded only here, so every zoom-in returns to where the camera stood at Start, even
        // after StartZoomEffect fetches the camera again.
        _cameraInitialPos = _mainCam.transform.position;

    }

    /// <summary>
    /// Fetches the main camera again and starts the zoom cycle.
    /// </summary>
    public void StartZoomEffect() {
        _mainCam = Camera.main;
        _zoomEffectOn = true;
        _turboZoom = false;
        StartCoroutine(ZoomEffect());
    }

    void Update() {

    }

    public void ForceZoomOutEffect() {
        StartCoroutine(ZoomOutEffectForced());
    }

    IEnumerator ZoomOutEffectForced() {
        // Set before the fast trip so the running ZoomEffect and its inner loops exit instead of
        // also moving the camera.
        _turboZoom = true;

        yield return TurboZoom();
        _turboZoom = false;

        StartCoroutine(ZoomEffect());

    }

    IEnumerator TurboZoom() {

        // MoveTowards never overshoots and lands on the target, so each of these loops ends once
        // the target is reached.
        while (_mainCam.transform.position != _zoomOutPosition) {
            _mainCam.transform.position = Vector3.MoveTowards(_mainCam.transform.position, _zoomOutPosition, _zoomOutTurboSpeed * Time.deltaTime);
            yield return null;
        }

        while (_mainCam.transform.position != _cameraInitialPos) {
            _mainCam.transform.position = Vector3.MoveTowards(_mainCam.transform.position, _cameraInitialPos, _zoomInTurboSpeed * Time.deltaTime);
            yield return null;
        }

    }

    IEnumerator ZoomOutEffect() {

        while (_mainCam.transform.position != _zoomOutPosition && !_turboZoom) {
            _mainCam.transform.position = Vector3.MoveTowards(_mainCam.transform.position, _zoomOutPosition, _zoomOutSpeed * Time.deltaTime);
            yield return null;
        }

    }
    IEnumerator ZoomInEffect() {

        while (_mainCam.transform.position != _cameraInitialPos && !_turboZoom) {
            _mainCam.transform.position = Vector3.MoveTowards(_mainCam.transform.position, _cameraInitialPos, _zoomInSpeed * Time.deltaTime);
            yield return null;
        }

    }

    IEnumerator ZoomEffect() {

        // Checked once per full out-and-in trip, so clearing _zoomEffectOn lets the current trip
        // finish, while _turboZoom also cuts the inner loops short.
        while (_zoomEffectOn && !_turboZoom) {
            yield return ZoomOutEffect();
            yield return ZoomInEffect();
        }

    }
}
