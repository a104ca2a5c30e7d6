using UnityEngine;

public class DestroyIfStop : MonoBehaviour {
    public float _checkRate;
    // Start is called before the first frame update
    void Start() {
        // The first check runs immediately and then repeats every _checkRate seconds. This needs a
        // MoveTo on the same object.
        InvokeRepeating("DestroyIfStopped", 0, _checkRate);
    }

    // Update is called once per frame
    void Update() {

    }

    public void DestroyIfStopped() {
        if (!GetComponent<MoveTo>().GetMovingState()) {
            Destroy(gameObject);
        }
    }
}
