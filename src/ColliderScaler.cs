using UnityEngine;

public class ColliderScaler : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        ScaleBoxToImageSize();
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// sizeDelta equals the rect size only when the anchors coincide.
    /// </summary>
    private void ScaleBoxToImageSize() {
        gameObject.GetComponent<BoxCollider2D>().size = gameObject.GetComponent<RectTransform>().sizeDelta;
    }
}
