/*
 * Deactivates the animator's own GameObject as soon as this state is entered.
 */
using UnityEngine;

public class OnOffBehaviour : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SetActive(false);
    }

}
