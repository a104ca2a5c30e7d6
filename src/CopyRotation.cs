using UnityEngine;

/// <summary>
/// Copies the target's world rotation every frame, so this object's own rotation is overwritten.
/// </summary>
public class CopyRotation : MonoBehaviour {
    public Transform _target;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        transform.rotation = _target.rotation;
    }
}
