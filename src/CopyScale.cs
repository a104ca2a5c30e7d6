using UnityEngine;

/// <summary>
/// Scales relative to the reference each frame. For example, a rate of 0.5 gives half size and a
/// rate of 0 collapses it.
/// </summary>
public class CopyScale : MonoBehaviour {
    public Transform _reference;
    [Tooltip("A razão da escala em relacao a Referencia. 1 para copia exata")]
    public float _rate;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        transform.localScale = _reference.localScale * _rate;
    }
}
