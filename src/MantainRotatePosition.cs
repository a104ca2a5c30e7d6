using UnityEngine;

/// <summary>
/// Keeps an answer's text turned with the rotate parent rather than with its own slot.
/// </summary>
public class MantainRotatePosition : CopyRotation {

    public void SetRotateParent(Transform aRotateParent) {
        _target = aRotateParent;
    }
}
