/*
 * Represents one answer target, which shows an answer, remembers whether it is correct, and can
 * fade out. SetEnemy fills in the text, the correctness flag and the ColorChanger its child copier
 * follows. A hit paints all its images green or red. It also removes the copier so that color
 * stays, and asks the parent EnemyParent to fade every sibling. The fade coroutine destroys the
 * object when done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {

    [SerializeField]
    private float _fadeSpeed;
    [SerializeField]
    private string _myAnswer;
    [SerializeField]
    private bool _isRightAnswer;
    private float _rotation;
    private Image[] _imgTargets;
    private Text _txtTarget;


    // Start is called before the first frame update
    void Start() {
        // Collected once here; the default call skips inactive children, so only children active
        // at Start are faded or recolored.
        _imgTargets = GetComponentsInChildren<Image>();
        _txtTarget = GetComponentInChildren<Text>();
    }

    // Update is called once per frame
    void Update() {

    }

    public IEnumerator FadeImage(bool fadeAway) {
        if (fadeAway) {
            // Alpha drops by deltaTime times _fadeSpeed each frame, so with _fadeSpeed 2 the fade
            // lasts about half a second.
            for (float i = 1; i >= 0; i -= Time.deltaTime * _fadeSpeed) {
                // set color with i as alpha
                foreach (Image imgTarget in _imgTargets) {
                    imgTarget.color = new Color(imgTarget.color.r, imgTarget.color.g, imgTarget.color.b, i);
                    // The text is forced to white while its alpha follows the images.
                    _txtTarget.color = new Color(1, 1, 1, i);
                }
                yield return null;
            }
        } else {
            for (float i = 0; i <= 1; i += Time.deltaTime * _fadeSpeed) {
                // set color with i as alpha
                foreach (Image imgTarget in _imgTargets) {
                    imgTarget.color = new Color(imgTarget.color.r, imgTarget.color.g, imgTarget.color.b, i);
                    _txtTarget.color = new Color(1, 1, 1, i);
                }
                yield return null;
            }
        }

        // Runs after either loop ends, so both directions finish by destroying the whole enemy.
        Destroy(this.gameObject);
    }

    public void HitRightAnswer() {
        // Removal waits for the frame's end, so the copier is stopped first; else its Update this
        // frame overwrites the green.
        GetComponentInChildren<ColorChangerCopy>().StopCopy();
        Destroy(GetComponentInChildren<ColorChangerCopy>());
        foreach (Image img in _imgTargets) {
            img.color = Color.green;
        }
        // Fades the whole group; FadeChildren ignores repeat calls, so a later hit on a sibling
        // adds nothing.
        GetComponentInParent<EnemyParent>().FadeChildren();
    }

    public void HitWrongAnswer() {
        GetComponentInChildren<ColorChangerCopy>().StopCopy();
        Destroy(GetComponentInChildren<ColorChangerCopy>());
        foreach (Image img in _imgTargets) {
            img.color = Color.red;
        }
        GetComponentInParent<EnemyParent>().FadeChildren();
    }

    public void StopHittingPlayer() {
        // Only the first Collider2D found among the children is disabled.
        GetComponentInChildren<Collider2D>().enabled = false;
    }

    public void SetEnemy(string aAnswer, bool aIsRightAnswer, ColorChanger aEnemyColorToCopy) {
        GetComponentInChildren<ColorChangerCopy>()._toCopy = aEnemyColorToCopy;
        this._isRightAnswer = aIsRightAnswer;
        this._myAnswer = aAnswer;
        GetComponentInChildren<Text>().text = _myAnswer;
    }

    public bool isRightAnswer() {
        return this._isRightAnswer;
    }

}
