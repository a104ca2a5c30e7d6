using UnityEngine;

/// <summary>
/// Moves its object toward a target position each frame.
/// </summary>
public class MoveTo : MonoBehaviour {

    public Vector3 _targetPosition;
    public float _speed;

    void Update() {
        transform.position = Vector3.MoveTowards(transform.position, _targetPosition, _speed * Time.deltaTime);
    }

    /// <summary>
    /// True until the object stands on the target.
    /// </summary>
    public bool GetMovingState() {
        return transform.position != _targetPosition;
    }
}
