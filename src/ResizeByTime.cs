/*
 * Shrinks this object toward zero scale every frame while _canResize is true. Once the x scale
 * reaches _resizeLimit, it notifies EnemyParent, and at zero it destroys the object.
 */
using UnityEngine;

public class ResizeByTime : MonoBehaviour
{
    public float _resizeSpeed;
    public float _resizeLimit;
    public bool _canResize = true;
    Vector2 newScale = new Vector2(0, 0);

    void Start()
    {

    }

    void Update()
    {
        if (_canResize)
        {
            // MoveTowards limits the Euclidean distance moved, so a uniform scale loses only
            // speed/√2 per second on x. Assigning a Vector2 here also sets z to 0.
            transform.localScale = Vector2.MoveTowards(transform.localScale, newScale, _resizeSpeed * Time.deltaTime);
            // The _fadeCalled check limits these calls to frames where EnemyParent still reports
            // that no fade has been called.
            if (transform.localScale.x <= _resizeLimit && !GetComponent<EnemyParent>()._fadeCalled)
            {
                GetComponent<EnemyParent>().QuestionJumped();
                GetComponent<EnemyParent>().FadeChildren();
            }
            if (transform.localScale.x <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    public void StopResizing()
    {
        _canResize = false;
    }
}
