using UnityEngine;

public class FadeBehaviour : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public string sceneToLoad;

    [SerializeField]
    private GameObject controller;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Moves the fading object to the end of its siblings so it draws over the other UI. It
        // also switches the root canvas to overlay so the fade covers the screen.
        animator.transform.SetAsLastSibling();
        animator.transform.root.GetComponentInChildren<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;

        // Needs an object tagged GameController that carries Fade and ButtonTools.
        controller = GameObject.FindGameObjectWithTag("GameController");
        sceneToLoad = controller.GetComponent<Fade>().GetSceneToLoad();
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        controller.GetComponent<ButtonTools>().ActivateBGScene();
    }
}
