/*
 * Drives a stage-selection menu. _currentStageSelection indexes _stagesArr, and the selected Stage
 * is published through the static _currentStage for other scripts. Each change updates the name
 * and score texts, sets the camera colors through MenuFront, and rotates _playLevelButton to 60°
 * per stage. SetStageSelection moves the index within bounds; at either end it plays the locked
 * sound and a bounce rotation instead. PlayLevel starts the game only for an unlocked stage.
 * SoundTools must be on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StageController : MonoBehaviour
{
    public float _rotationSpeed;

    public AudioClip _playStageSound;
    public AudioClip _nextSound, _previousSound, _lockedStageSound;
    public List<Color> _lockedStageColors;

    public enum _rotationAnimator { RotateRight, RotateLeft, CantRight, CantLeft }

    public GameObject _playLevelButton;
    public Text _playLevelText;
    public MenuFront _menuFront;

    public string _stageSceneName;
    public List<Stage> _stagesArr = new List<Stage>();
    public int _currentStageSelection;

    public Text _stageNameTxt, _stageHighestScoreTxt;

    public static Stage _currentStage;

    // Use this for initialization
    void Start()
    {
        // _currentStageSelection must be a valid index into _stagesArr, or this lookup throws.
        _currentStage = _stagesArr[_currentStageSelection];
        SetStagesProperties();
        SetStageUI();
    }

    /// <summary>
    /// Runs the same setup as Start and also applies the camera colors.
    /// </summary>
    public void Initialize()
    {
        _currentStage = _stagesArr[_currentStageSelection];

        SetStagesProperties();
        SetStageUI();
        SetCameraColor();      
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each case turns the button with RotateTowards, at _rotationSpeed degrees per second, until
    /// its Euler angles match the target exactly. The target is 360 - 60 × index; index 2 gives
    /// 240°. RotateRight and RotateLeft compute the same target, and RotateTowards takes the
    /// shorter way.
    /// </summary>
    private IEnumerator RotateAnimator(_rotationAnimator rot)
    {
        switch (rot)
        {
            case _rotationAnimator.RotateRight:     

                Vector3 toRot = new Vector3(0, 0, (360 - 60 * _currentStageSelection));
                while (_playLevelButton.transform.eulerAngles != toRot)
                {
                    float step = _rotationSpeed * Time.deltaTime;

                    _playLevelButton.transform.rotation = Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRot), step);
                    yield return null;
                }
                break;

            case _rotationAnimator.RotateLeft:


                Vector3 toRotL = new Vector3(0, 0, (360 - 60 * _currentStageSelection));
                while (_playLevelButton.transform.eulerAngles != toRotL)
                {
                    float step = _rotationSpeed * Time.deltaTime;

                    _playLevelButton.transform.rotation = Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRotL), step);
                    yield return null;
                }
                break;

            case _rotationAnimator.CantRight:


                // At the last stage the button overshoots by 30° and then settles back. For
                // example, index 5 goes to 30° and then to 60°.
                Vector3 toRotNR = new Vector3(0, 0, (360 - 60 * _currentStageSelection) - 30);
                Debug.Log(toRotNR.ToString());
                while (_playLevelButton.transform.eulerAngles != toRotNR)
                {
                    float step = _rotationSpeed * Time.deltaTime;
                    Debug.Log(Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRotNR), step).eulerAngles);
                    _playLevelButton.transform.rotation = Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRotNR), step);
                    yield return null;
                }

                toRotNR = new Vector3(0, 0, (360 - 60 * _currentStageSelection));
                while (_playLevelButton.transform.eulerAngles != toRotNR)
                {
                    float step = _rotationSpeed * Time.deltaTime;
                    Debug.Log(Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRotNR), step).eulerAngles);
                    _playLevelButton.transform.rotation = Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRotNR), step);
                    yield return null;
                }
                break;



            case _rotationAnimator.CantLeft:


                // At the first stage the button swings to 30° and then returns to 0°.
                Vector3 toRotNL = new Vector3(0, 0, 30);
                while (_playLevelButton.transform.eulerAngles != toRotNL)
                {
                    float step = _rotationSpeed * Time.deltaTime;
                    Debug.Log(Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRotNL), step).eulerAngles);
                    _playLevelButton.transform.rotation = Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRotNL), step);
                    yield return null;
                }

                toRotNL = Vector3.zero;
                while (_playLevelButton.transform.eulerAngles != toRotNL)
                {
                    float step = _rotationSpeed * Time.deltaTime;
                    Debug.Log(Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRotNL), step).eulerAngles);
                    _playLevelButton.transform.rotation = Quaternion.RotateTowards(_playLevelButton.transform.rotation, Quaternion.Euler(toRotNL), step);
                    yield return null;
                }
                break;
        }
    }

    public void SetStageSelection(bool increaseSelection)
    {
        // Stops any rotation still running, so that two coroutines don't turn the button toward
        // different targets.
        StopAllCoroutines();

        if (increaseSelection)
        {
            // Count - 1 is the highest valid index; past it the selection stays where it is.
            if (_currentStageSelection < _stagesArr.Count - 1)
            {
                _currentStageSelection += 1;

                StartCoroutine(RotateAnimator(_rotationAnimator.RotateRight));
                GetComponent<SoundTools>().PlaySound(_nextSound);
                SetStage();
            }
            else
            {
                StartCoroutine(RotateAnimator(_rotationAnimator.CantRight));
                GetComponent<SoundTools>().PlaySound(_lockedStageSound);
            }
        }
        else
        {
            if (_currentStageSelection > 0)
            {
                _currentStageSelection -= 1;

                StartCoroutine(RotateAnimator(_rotationAnimator.RotateLeft));
                GetComponent<SoundTools>().PlaySound(_previousSound);
                SetStage();
            }
            else
            {
                StartCoroutine(RotateAnimator(_rotationAnimator.CantLeft));
                GetComponent<SoundTools>().PlaySound(_lockedStageSound);
            }
        }
        
    }

    private void SetStage()
    {
        // Only SetStage, Start and Initialize update the static _currentStage, so other scripts
        // that read it see the latest selection.
        _currentStage = _stagesArr[_currentStageSelection];
        SetStageUI();
        SetCameraColor();
    }

    public void PlayLevel()
    {
        // Uses _currentStage, so the stage picked in SetStageSelection decides whether the game
        // starts.
        if(_currentStage._isLockedStage)
        {
            GetComponent<SoundTools>().PlaySound(_lockedStageSound);
        }
        else
        {
            GetComponent<SoundTools>().PlaySound(_playStageSound);
            _menuFront.StartGame();
        }
     }


    private void SetStageUI()
    {
        // A locked stage shows its unlock requirement as rich text. Only the unlocked branch
        // enables the button; the locked branch leaves its enabled state unchanged.
        if(_currentStage._isLockedStage)
        {
            _stageNameTxt.text = "do <color=#67FF5AFF>" + _currentStage._pointsToUnlock.ToString() + "</color> at <i>" + _currentStage._stagesThatUnlocks + "</i> to unlock.";
            _playLevelText.text = "locked";

        }
        else
        {
            _playLevelText.text = "play";
            _playLevelButton.GetComponent<Button>().enabled = true;
            _stageNameTxt.text = _currentStage._stageName;
        }

       
       
        // The highest score is shown for locked and unlocked stages alike.
        _stageHighestScoreTxt.text = _currentStage._highestScore.ToString();
    }

    public void SetCameraColor()
    {
        if(_currentStage._isLockedStage)
        {
            // A locked stage uses the shared _lockedStageColors list instead of its own colors.
            _menuFront.SetCameraColor(_lockedStageColors);
        }
        else
        {
            _menuFront.SetCameraColor(_currentStage._colorsArr);
        }
        
    }

    /// <summary>
    /// Both Start and Initialize call this before SetStageUI, which reads the stage fields.
    /// </summary>
    public void SetStagesProperties()
    {
        foreach (Stage stg in _stagesArr)
        {
            stg.SetStageAttributes();
        }
    }
}
