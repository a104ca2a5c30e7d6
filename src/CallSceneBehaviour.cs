/*
 * When the animator leaves this state, it follows the ControllerCallerAux on the animated object
 * to its controller and calls SetUpScene on that controller's GameSetter.
 */
using UnityEngine;

public class CallSceneBehaviour : StateMachineBehaviour {
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        GameObject callerController = animator.gameObject.GetComponent<ControllerCallerAux>().GetController();
        callerController.GetComponent<GameSetter>().SetUpScene();
    }
}
