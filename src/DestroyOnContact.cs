using UnityEngine;

public class DestroyOnContact : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter2D(Collider2D collision) {

        Debug.Log(collision.gameObject);
        // Removes the collider's parent, so the collider must sit under the object that should go.
        Destroy(collision.transform.parent.gameObject);
    }
}
