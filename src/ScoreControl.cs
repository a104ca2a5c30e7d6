/*
 * Tracks the stage score, its stored high score and the ultra-mode trigger. SetCurrentStage must
 * run at stage start to reset state and load the current stage's values. IncreaseScore then counts
 * points, plays a sound once on the first new record, and switches the stage and GameSetter to
 * ultra mode when the trigger is reached. GameOver saves any record and fills the end-screen
 * texts. High scores live in PlayerPrefs under the stage name followed by HighestScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreControl : MonoBehaviour {
	[SerializeField]
	private string _currentStageName;

	public Text _scoreText;
	
	public Text _nextLevelWarning;
	public Text _highestScoreText;
	public Text _gameOverScoreText;
	public Text _stageName;
	
	public AudioClip _newHighScoreSound;
	public AudioClip _ultraModeSound;

	public GameObject _newRecordWarning;
	
	public int _score;
	
	public GameSetter _gameSetterController;

	[SerializeField]
	private int _highestScore;
	
	private bool _newRecord;

	private int _ultraModeScoreTrigger;
	private bool _ultraModeCalled;
	
	void Start () 
	{

	}

	public void SetCurrentStage ()
	{
		

		_newRecordWarning.SetActive(false);

		_newRecord = false;
		_ultraModeCalled = false;

		
		_score = 0;

		_ultraModeScoreTrigger = StageController._currentStage._ultraModeScoreTrigger;

		_currentStageName = StageController._currentStage._stageName;
		
		_stageName.text = _currentStageName;

		_scoreText.text = "Score: " + _score.ToString();
		
		// GetInt returns 0 for a missing key, so the first point on a never-played stage is
		// already a record.
		_highestScore = PlayerPrefs.GetInt(_currentStageName+"HighestScore");
		
		_newRecord = false;

		
	}
	void Update () 
	{
	}


	public void IncreaseScore ()
	{
		_score++;
		_scoreText.text = "Score: " + _score.ToString();
		if (_score > _highestScore)
		{
			_highestScore = _score;

			if(!_newRecord)
			{
				_newRecord = true;
				
				GetComponent<SoundTools>().PlaySoundAtCamera(_newHighScoreSound, 1.0f);

				
			}

		}

		// _ultraModeCalled makes this fire once per stage, even as the score keeps rising past the
		// trigger.
		if (!_ultraModeCalled && _score >= _ultraModeScoreTrigger)
		{
			
			_ultraModeCalled = true;
			GetComponent<SoundTools>().PlaySoundAtCamera(_ultraModeSound, 1.0f);

			StageController._currentStage.SetUltraModeStage();
			_gameSetterController.ActivateUltraMode();
			
		}

	}

	public void GameOver ()
	{
		
		// PlayerPrefs is written only when this run set a record.
		if(_newRecord)
		{
			PlayerPrefs.SetInt(_currentStageName+"HighestScore", _highestScore);
			_newRecordWarning.SetActive(true);
		}

		if(!_ultraModeCalled)
		{
			_nextLevelWarning.text="<color=#67FF5AFF>"+ _ultraModeScoreTrigger.ToString()+"</color> for <i>ultra  mode</i> !!";
		}
		else
		{
			_nextLevelWarning.text=" congratulations!!!";
		}
		
		_gameOverScoreText.text = _score.ToString();

		_highestScoreText.text = _highestScore.ToString();

	}
	
}
