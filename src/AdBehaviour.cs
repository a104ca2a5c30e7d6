using UnityEngine;

public class AdBehaviour : StateMachineBehaviour {

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public string sceneToLoad;

    [SerializeField]
    private GameObject controller;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        controller = GameObject.FindGameObjectWithTag("GameController");
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Counts one scene transition each time this state is left. It uses the controller found
        // on enter.
        controller.GetComponent<BotherPlayer>().IncreaseSceneTransitions(controller.GetComponent<AdManager>()._isGameLevel);
    }
}
