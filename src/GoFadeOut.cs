/*
 * Finds the GameController-tagged object on state entry; when the state exits, asks its Fade
 * component to load "Menu" with a fade.
 */
using UnityEngine;

public class GoFadeOut : StateMachineBehaviour
{
    private GameObject controller;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        controller = GameObject.FindGameObjectWithTag("GameController");
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        controller.GetComponent<Fade>().LoadSceneWithFade("Menu");
    }
}
