using UnityEngine;

/// <summary>
/// Keeps one object per tag across scene loads. The tag must be unique to this kind of object.
/// </summary>
public class DontDestroyObj : MonoBehaviour {
    private void Awake() {
        DestroySameTagObj();
    }

    private void DestroySameTagObj() {
        string tagToDestroy = gameObject.tag;
        GameObject[] objArrToDestroy = GameObject.FindGameObjectsWithTag(tagToDestroy);

        foreach (GameObject g in objArrToDestroy) {
            // A duplicate destroys itself rather than the other object, so the first instance
            // survives.
            if (g != gameObject) {
                Destroy(gameObject);
                return;
            }
        }

        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
