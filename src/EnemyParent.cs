/*
 * Sets up one spawned group of enemies and fades them together. SetEnemyParent first hides random
 * children until numberOfEnemies remain and links each one to the holder. It then passes the
 * resize speed and gives one random slot the right answer. The other slots get the values of
 * random expressions. Colors alternate between two ColorChangers. FadeChildren fades and disarms
 * the remaining enemies only once per group.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyParent : MonoBehaviour {


    public List<Enemy> _enemiesArr;
    public bool _fadeCalled;
    private EnemyControl _enemyController;

    // Start is called before the first frame update
    void Start() {


    }

    private void DisableNumberOfEnemies(int numberOfEnemies) {
        int enemyListCount = _enemiesArr.Count;

        // For example, 5 children and 3 wanted give 2 removals, each at a random index of the
        // shrinking list; a wanted count above the list size gives a negative range and removes
        // nothing.
        int myRange = enemyListCount - numberOfEnemies;
        for (int i = 0; i < myRange; i++) {

            int myIndex = Random.Range(0, _enemiesArr.Count);
            _enemiesArr[myIndex].gameObject.SetActive(false);
            _enemiesArr.RemoveAt(myIndex);

        }
    }

    private void SetPositionMantain(Transform parent) {
        for (int i = 0; i < _enemiesArr.Count; i++) {
            _enemiesArr[i].GetComponentInChildren<MantainRotatePosition>().SetRotateParent(parent);
        }
    }

    public void QuestionJumped() {
        _enemyController.JumpQuestion();
    }

    public void SetEnemyParent(int numberOfEnemies, float enemyResizeSpeed, Transform enemyHolder, string rightAnswer, ColorChanger enemy1_ColorChanger, ColorChanger enemy2_ColorChanger, TextControl textControl, EnemyControl enemyControl) {
        DisableNumberOfEnemies(numberOfEnemies);
        SetPositionMantain(enemyHolder);

        this._enemyController = enemyControl;

        GetComponent<ResizeByTime>()._resizeSpeed = enemyResizeSpeed;
        // numberOfEnemies must not exceed the trimmed list, since the loop below indexes it up to
        // that count.
        int rightAnswerIndex = Random.Range(0, numberOfEnemies);
        ColorChanger colorChanger = enemy1_ColorChanger;

        for (int i = 0; i < numberOfEnemies; i++) {

            if (i == rightAnswerIndex) {
                _enemiesArr[i].GetComponentInChildren<Enemy>().SetEnemy(rightAnswer, true, colorChanger);
            } else {
                string randomExpression = textControl.GetRandomExpression();
                string randomAnswer = MathExpressions.Evaluate(randomExpression).ToString();

                // A decoy whose value equals the right answer is also marked correct, so more than
                // one slot can count as right.
                if (randomAnswer.Equals(rightAnswer)) {
                    _enemiesArr[i].GetComponentInChildren<Enemy>().SetEnemy(randomAnswer, true, colorChanger);
                } else {
                    _enemiesArr[i].GetComponentInChildren<Enemy>().SetEnemy(randomAnswer, false, colorChanger);
                }
            }

            // Colors alternate by slot, so three enemies get the first, the second and then the
            // first again.
            if (colorChanger == enemy1_ColorChanger) {
                colorChanger = enemy2_ColorChanger;
            } else {
                colorChanger = enemy1_ColorChanger;
            }
        }
    }

    public void FadeChildren() {
        // Stops a second hit or a ClearEnemies call from starting the fades again.
        if (!_fadeCalled) {
            _fadeCalled = true;
            foreach (Enemy enemy in _enemiesArr) {
                StartCoroutine(enemy.FadeImage(true));
                enemy.StopHittingPlayer();
            }
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
