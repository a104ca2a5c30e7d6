using UnityEngine;

public class StageSetter : MonoBehaviour {

    private Stage _currentStage;
	// Use this for initialization
	void Start () {
        // Reads whatever StageController last assigned. This is null if no StageController has set
        // it yet.
        _currentStage = StageController._currentStage;

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
