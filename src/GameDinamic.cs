using UnityEngine;

/// <summary>
/// Sets how many answers each group holds, and ends the round.
/// </summary>
public class GameDinamic : MonoBehaviour {

    [Tooltip("Number of answers in the first group")]
    public int _firstNumberOfEnemies;
    [Tooltip("Groups that pass before one more answer is added")]
    public int _groupsToIncrease;
    public GameObject _gameOverPanel;

    [SerializeField]
    private int _numberOfEnemies;
    private int _groupsCount;

    void Start() {
        _numberOfEnemies = _firstNumberOfEnemies;
    }

    /// <summary>
    /// Counts one more group. Each time _groupsToIncrease groups have passed, the next one holds one
    /// more answer, up to the number that the largest prefab holds.
    /// </summary>
    public void IncreaseEnemies() {
        _groupsCount++;
        if (_groupsCount > _groupsToIncrease) {
            _groupsCount = 1;
            GameObject[] enemyPrefabs = GetComponent<EnemyControl>()._enemyPrefabs;
            if (_numberOfEnemies < enemyPrefabs[enemyPrefabs.Length - 1].GetComponent<EnemyParent>()._enemiesArr.Count) {
                _numberOfEnemies++;
            }
        }
    }

    public int GetNumberOfEnemies() {
        return _numberOfEnemies;
    }

    /// <summary>
    /// The index of the first prefab that holds at least the current number of answers.
    /// </summary>
    public int GetCurrentForm() {
        GameObject[] enemyPrefabs = GetComponent<EnemyControl>()._enemyPrefabs;
        for (int i = 0; i < enemyPrefabs.Length; i++) {
            if (enemyPrefabs[i].GetComponent<EnemyParent>()._enemiesArr.Count >= _numberOfEnemies) {
                return i;
            }
        }
        return enemyPrefabs.Length - 1;
    }

    /// <summary>
    /// Stops the answers, the rotation and the zoom, saves the score and shows the game-over panel,
    /// whose animation leads back to the menu.
    /// </summary>
    public void GameOver() {
        GetComponent<EnemyControl>().StopEnemies();
        GetComponent<PlayerMoviment>().StopGameRotate();
        GetComponent<PlayerMoviment>().ResetPlayerRotation();
        GetComponent<CameraControl>()._zoomEffectOn = false;
        GetComponent<ScoreControl>().GameOver();
        _gameOverPanel.SetActive(true);
    }
}
