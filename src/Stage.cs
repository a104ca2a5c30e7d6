/*
 * Holds per-stage settings edited in the inspector. SetStageAttributes copies the normal-mode
 * values into the hidden runtime fields, then loads the stored high score. If the stage is locked,
 * it unlocks the stage once the high score stored for _stagesThatUnlocks reaches _pointsToUnlock.
 * SetUltraModeStage later overwrites the same runtime fields with the ultra-mode values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Stage
{
	public string _stageName;
	public char[] _signals;
	public AudioClip _stageMusic;
	public bool _isLockedStage;
	public int _pointsToUnlock;
	public string _stagesThatUnlocks;
    public int _ultraModeScoreTrigger;

	[HideInInspector] public float _gameRotationSpeed;
	[HideInInspector] public float _levelSoundPitch;
	[HideInInspector] public List<Color> _colorsArr;
	[HideInInspector] public float _playerTurnSpeed;
	[HideInInspector] public float _enemyResizeSpeed;
    [HideInInspector] public float _enemyMaxSpeed;
    [HideInInspector] public int _highestScore;
	public UltraMode _ultraMode;
	public NormalMode _normalMode;

	private void GetHighestScore()
	{
		// The key is the stage name followed by "HighestScore". PlayerPrefs.GetInt returns 0 when
		// nothing has been saved under that key.
		_highestScore = PlayerPrefs.GetInt(_stageName + "HighestScore");
	}
    
    private void SetLockedStage()
    {
        // For example, with _pointsToUnlock 100, a stored score of 120 unlocks the stage. If the
        // other stage has never scored, its stored value of 0 unlocks only when _pointsToUnlock is
        // 0 or less.
        if (PlayerPrefs.GetInt(_stagesThatUnlocks + "HighestScore") >= _pointsToUnlock)
        {
            Debug.Log("Level" + _stageName + "is Unlocked");
            // This is not written to PlayerPrefs, so the check is repeated on each call to
            // SetStageAttributes.
            _isLockedStage = false;
        }
    }

    public void SetNormalModeStage()
	{
		_gameRotationSpeed = _normalMode.gameRotationSpeed;
		// List is a reference type, so this shares the mode's list instead of copying it.
		_colorsArr = _normalMode.colorsArr;
		_playerTurnSpeed = _normalMode.playerTurnSpeed;
		_enemyResizeSpeed = _normalMode.enemyResizeSpeed;
        _enemyMaxSpeed = _normalMode.enemyMaxSpeed;
        _levelSoundPitch = _normalMode.levelSoundPitch;
	}

	public void SetUltraModeStage()
	{
		_gameRotationSpeed = _ultraMode.gameRotationSpeed;
		_colorsArr = _ultraMode.colorsArr;
		_playerTurnSpeed = _ultraMode.playerTurnSpeed;
		_enemyResizeSpeed = _ultraMode.enemyResizeSpeed;
        _enemyMaxSpeed = _ultraMode.enemyMaxSpeed;
        _levelSoundPitch = _ultraMode.levelSoundPitch;
	}

	public void SetStageAttributes()
	{
		// Normal values are applied first, so ultra values appear only after a later call to
		// SetUltraModeStage.
		SetNormalModeStage();

        GetHighestScore();

        if(_isLockedStage)
            SetLockedStage();
    }
}
