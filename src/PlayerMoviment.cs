/*
 * Turns the player object around the z axis every frame, using both the Horizontal input axis and
 * two flags that RotateRight and RotateLeft set while a control is held. It also starts, stops and
 * retunes the Rotate and RandomRotate components on rotateGameObj. ResetEvents sends a pointer-up
 * event to each object in eventObjs so that their handlers release any press still in progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerMoviment : MonoBehaviour
{
    public GameObject player;
	public GameObject rotateGameObj;
    public float turnSpeed = 50f;
    bool rotateRight = false;
    bool rotateLeft = false;
    public GameObject[] eventObjs;

    void Start()
    {

    }

	public void StopGameRotate()
	{
		// StopAllCoroutines only halts coroutines started by each of these two components, which
		// ends RandomRotate's self-restarting switching chain.
		rotateGameObj.GetComponent<Rotate>().StopAllCoroutines();
		rotateGameObj.GetComponent<RandomRotate>().StopAllCoroutines();
	}

	public void ResetEvents()
	{
		foreach (var obj in eventObjs) {
			PointerEventData eventData = new PointerEventData(EventSystem.current);
			ExecuteEvents.Execute(obj, eventData, ExecuteEvents.pointerUpHandler);
		}
	}

	public void StartGameRotate()
	{
		rotateGameObj.GetComponent<Rotate>().Initialize();
		rotateGameObj.GetComponent<RandomRotate>().Initialize();
	}

	public void SetNewRotationSpeed()
	{
		// This reads the static current stage, whose speed is filled by Stage.SetNormalModeStage
		// or SetUltraModeStage, so one of those must run first.
		rotateGameObj.GetComponent<Rotate>().turnSpeed = StageController._currentStage._gameRotationSpeed;
	}

	public void ResetPlayerRotation()
	{
		rotateRight = false;
		rotateLeft = false;
	}

    void Update()
    {
        // Input and the button flags add together in the same frame. For example, with turnSpeed
        // 50 and a 0.02 s frame, each source turns the player 1 degree. A positive axis value
        // turns the player the same way as rotateRight.
        player.transform.Rotate(Vector3.back,Input.GetAxisRaw("Horizontal") * turnSpeed * Time.deltaTime);

        // If both flags are true, right wins because of the else.
        if (rotateRight)
            player.transform.Rotate(Vector3.back, turnSpeed * Time.deltaTime);
        else if (rotateLeft)
            player.transform.Rotate(Vector3.forward, turnSpeed * Time.deltaTime);
    }

    public void RotateRight(bool _isRotating)
    {
        rotateRight = _isRotating;
    }

    public void RotateLeft(bool _isRotating)
    {
        rotateLeft = _isRotating;
    }
}
