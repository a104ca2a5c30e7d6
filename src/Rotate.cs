/*
 * Spins a target object about the z axis each frame while a right or left flag, set through
 * RotateRight or RotateLeft, is on. Initialize must run before Update does useful work. It takes
 * the turn speed from the current stage, targets this GameObject, and may start the repeating
 * booster cycle. For objects with a speed offset, it links to a parent Rotate. With the offset on,
 * the right-turn speed becomes turnSpeed minus or plus the parent's captured speed, depending on
 * whether the parent is itself turning right.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour 
{
	public float turnSpeed;
	public float turnSpeedBoost;

	public bool randomBooster;
	[Tooltip("Limites para Cooldown do booster")]
	public float _upperRandomBoost;
	[Tooltip("Limites para Cooldown do booster")]
	public float _downRandomBoost;
	[Tooltip("Duração do booster")]
	public float boostDuration;

	public bool _hasSpeedOffset;
	
	private bool rotateRight;
	private bool rotateLeft;
	private bool boostOn;

	public GameObject _gameController;

    [SerializeField]	private GameObject _target;
    
	private float offsetValue;
	private Rotate rot;

    public void Initialize ()
    {
		boostOn =false;
		
		// This runs before this object's turnSpeed is set from the stage. rot and offsetValue come from
		// the last Rotate in the array that is not on this object, with the turnSpeed it has now.
		if(_hasSpeedOffset)
		{
			// GetComponentsInParent also returns the Rotate on this object, which is why the loop
			// below skips it.
			Rotate[] parentRotates = GetComponentsInParent<Rotate>();
			foreach (var r in parentRotates)
			{
				if (r.gameObject!=gameObject)
				{
					offsetValue = r.turnSpeed;
					rot  = r;	
					Debug.Log(rot.gameObject);
				}			
			}
			
		}
		
		turnSpeed = StageController._currentStage._gameRotationSpeed;

		_target = gameObject;
		
		if(randomBooster)
			StartCoroutine(BoosterFlagger());

    }

    private void Start ()
    {
        
    }
    
	/// <summary>
	/// Runs endlessly. It waits a random cooldown between the two limits, raises boostOn for
	/// boostDuration, then starts a fresh copy of itself. For example, limits 2 and 5 with a
	/// duration of 1 give a 1 s boost every 3 to 6 s.
	/// </summary>
	IEnumerator BoosterFlagger ()
	{
		float boosterCooldown = Random.Range(_downRandomBoost, _upperRandomBoost);
		yield return new WaitForSeconds(boosterCooldown);
		boostOn = true;
		yield return new WaitForSeconds(boostDuration);
		boostOn = false;
		StartCoroutine(BoosterFlagger());
		
	}
	
	void Update ()
	{
		if (rotateRight) 
		{	
		
			// Only objects without a speed offset use boostOn on a right turn; offset objects
			// ignore the boost.
			if(!_hasSpeedOffset)
			{
				if (boostOn)
					_target.transform.Rotate(Vector3.back, turnSpeedBoost * Time.deltaTime);
				else
					_target.transform.Rotate(Vector3.back, turnSpeed * Time.deltaTime);
			}
			else  if(rot.GetCurrentRotation())
			{
				_target.transform.Rotate(Vector3.back, (turnSpeed - offsetValue) * Time.deltaTime);
			}
			else
			{
				_target.transform.Rotate(Vector3.back, (turnSpeed + offsetValue) * Time.deltaTime);
			}
		}
		else if (rotateLeft) 
		{
			if (boostOn)
				_target.transform.Rotate(Vector3.forward, turnSpeedBoost * Time.deltaTime);

			else
				_target.transform.Rotate(Vector3.forward, turnSpeed * Time.deltaTime);
		} 
	}


	public void RotateRight (bool _isRotating)
	{
		rotateRight = _isRotating;
	}
	public void RotateLeft (bool _isRotating)
	{
		rotateLeft = _isRotating;
	}

	/// <summary>
	/// Read by child Rotate objects with a speed offset to choose the sign of their offset.
	/// </summary>
	public bool GetCurrentRotation ()
	{
		return rotateRight;
	}
}
