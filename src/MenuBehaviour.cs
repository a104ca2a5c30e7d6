/*
 * While this animator state is active the animator uses CullUpdateTransforms, so when off-screen
 * it skips writing transforms; leaving the state restores AlwaysAnimate.
 */
using UnityEngine;

public class MenuBehaviour : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
    }
}
