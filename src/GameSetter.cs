using UnityEngine;

/// <summary>
/// Starts a round of the current stage, and applies its ultra values when ultra mode begins.
/// </summary>
public class GameSetter : MonoBehaviour {

    public void SetUpScene() {
        Stage stage = StageController._currentStage;

        GetComponent<EnemyControl>().InitializeScript();
        GetComponent<EnemyControl>().SetUpEnemyControl(stage._enemyResizeSpeed, stage._enemyMaxSpeed);
        GetComponent<TextControl>().InitializeScript();
        GetComponent<ScoreControl>().SetCurrentStage();

        GetComponent<PlayerMoviment>().turnSpeed = stage._playerTurnSpeed;
        GetComponent<PlayerMoviment>().StartGameRotate();

        GetComponent<StageController>().SetCameraColor();
        Camera.main.GetComponent<AudioSource>().pitch = stage._levelSoundPitch;
        GetComponent<SoundTools>().PlaySoundAtCamera(stage._stageMusic);
        GetComponent<CameraControl>().StartZoomEffect();

        // The first expression spawns the first answer group.
        GetComponent<TextControl>().GetNewExpression();
    }

    /// <summary>
    /// The stage already holds its ultra values; this applies them to the running round.
    /// </summary>
    public void ActivateUltraMode() {
        Stage stage = StageController._currentStage;

        GetComponent<EnemyControl>().UpdateEnemiesAttributes(stage._enemyResizeSpeed, stage._enemyMaxSpeed);
        GetComponent<PlayerMoviment>().turnSpeed = stage._playerTurnSpeed;
        GetComponent<PlayerMoviment>().SetNewRotationSpeed();
        Camera.main.GetComponent<AudioSource>().pitch = stage._levelSoundPitch;
        GetComponent<StageController>().SetCameraColor();
        GetComponent<CameraControl>().ForceZoomOutEffect();
    }
}
