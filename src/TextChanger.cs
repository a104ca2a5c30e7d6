/*
 * Animates a "Loading" label on the animator's child Text. Every 0.5 seconds it adds a dot, up to
 * three, then clears them, cycling "Loading", "Loading.", "Loading..", "Loading...". The count and
 * the last update time are kept on this behaviour instance, measured from the last level load.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextChanger : StateMachineBehaviour
{

    private int maxPoints = 3;
    private int numberOfPoints;

    private string points = string.Empty;

    private float lastTimeUpdated;
    private float waitTimeToUpdate = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // lastTimeUpdated starts at 0, so the first update fires once half a second has passed
        // since the level loaded.
        if (Time.timeSinceLevelLoad - lastTimeUpdated >= waitTimeToUpdate)
        {
            lastTimeUpdated = Time.timeSinceLevelLoad;

            if (numberOfPoints < maxPoints)
            {
                points += ".";
                numberOfPoints++;
            }
            else
            {
                points = string.Empty;
                numberOfPoints = 0;
            }

            animator.gameObject.GetComponentInChildren<Text>().text = "Loading" + points;
        }

    }
}
