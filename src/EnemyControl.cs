/*
 * Spawns and tracks groups of answer enemies for the current question. InitializeScript must run
 * before GenerateEnemy, since it fetches GameDinamic and TextControl from the same object. Each
 * GenerateEnemy call raises the resize speed and asks GameDinamic for the form and the enemy
 * count. It then spawns that form's prefab under _enemyHolder and hands speed, colors and the
 * right answer to its EnemyParent. Groups queue in _enemiesArr, oldest first. ClearEnemies fades
 * and drops the oldest group. JumpQuestion adds a speed penalty, plays sounds, clears, then
 * requests a new expression.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyControl : MonoBehaviour {

    [Tooltip("VelocidadeInimigos")]
    public float _enemyResizeSpeed;
    [Tooltip("Tempo para acelerar inimigos")]
    public float _resizeStep;
    [Tooltip("Punição pulou questão")]
    public float _jumpQuestionStep;
    [Tooltip("Velocidade máxima da fase.")]
    public float _maxResizeSpeed;
    public GameObject _playerForm;
    [Tooltip("Prefabs dos Inimigos devem estar na ordem do menor para o maior em n* de lados")]
    public GameObject[] _enemyPrefabs;
    [Tooltip("Constante de rotação que será somado a rotação do objeto, definirá a distância")]
    public float[] _enemyDistancesConstant;
    public Transform _enemyHolder;
    [Tooltip("Enemies Colors")]
    public ColorChanger _enemy1_ColorChanger;
    public ColorChanger _enemy2_ColorChanger;
    public AudioClip _jumpQuestionSound;
    public AudioClip _jumpVoiceSound;

    private EnemyParent currentEnemy;

    private GameDinamic _gameDin;
    private TextControl _textControl;

    [SerializeField]
    private List<GameObject> _enemiesArr;

    private void Awake() {

    }

    public void InitializeScript() {
        _gameDin = GetComponent<GameDinamic>();
        _enemiesArr = new List<GameObject>();
        _textControl = GetComponent<TextControl>();
    }

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void SetUpEnemyControl(float enemyResizeSpeed, float maxResizeSpeed) {
        // Starts an empty list without fading any groups still in the scene.
        _enemiesArr = new List<GameObject>();
        _enemyResizeSpeed = enemyResizeSpeed;
        _maxResizeSpeed = maxResizeSpeed;

    }

    public void UpdateEnemiesAttributes(float enemyResizeSpeed, float maxResizeSpeed) {
        _enemyResizeSpeed = enemyResizeSpeed;
        _maxResizeSpeed = maxResizeSpeed;
    }

    private void IncreaseEnemySpeed() {
        // The cap is checked before adding, so speed can end up to one step above it: with a max
        // of 5, a step of 2 and a speed of 4, the speed becomes 6.
        if (_enemyResizeSpeed < _maxResizeSpeed) {
            _enemyResizeSpeed += _resizeStep;
        }
    }

    public void GenerateEnemy() {
        IncreaseEnemySpeed();
        _gameDin.IncreaseEnemies();
        int currentFormID = _gameDin.GetCurrentForm();
        int numberOfEnemies = _gameDin.GetNumberOfEnemies();
        string rightAnswer = _textControl.GetRightAnswer();

        // The form ID indexes _enemyPrefabs directly, so it must lie within the array.
        GameObject newEnemyGo = Instantiate(_enemyPrefabs[currentFormID], _enemyHolder.transform, false);
        newEnemyGo.GetComponent<EnemyParent>().SetEnemyParent(numberOfEnemies, _enemyResizeSpeed, _enemyHolder, rightAnswer, _enemy1_ColorChanger, _enemy2_ColorChanger, _textControl, GetComponent<EnemyControl>());
        _enemiesArr.Add(newEnemyGo);
    }

    public void JumpQuestion() {
        // The penalty ignores _maxResizeSpeed, so jumping can raise the speed past the cap.
        _enemyResizeSpeed += _jumpQuestionStep;

        GetComponent<SoundTools>().PlaySoundAtCamera(_jumpQuestionSound);
        GetComponent<SoundTools>().PlaySoundAtCamera(_jumpVoiceSound, _jumpQuestionSound.length);
        ClearEnemies();
        GetComponent<TextControl>().GetNewExpression();
    }

    private void PlaySound(AudioClip SoundFX) {
        AudioSource.PlayClipAtPoint(SoundFX, Camera.main.transform.position);
    }

    public void ClearEnemies() {
        // Needs at least one queued group; index 0 is the oldest spawn.
        _enemiesArr[0].GetComponent<EnemyParent>().FadeChildren();
        _enemiesArr.RemoveAt(0);
    }

    public void StopEnemies() {

        foreach (GameObject enemyParent in _enemiesArr) {
            enemyParent.GetComponentInChildren<ResizeByTime>().StopResizing();
        }
    }
}
