/*
 * Eases this object's rotation toward a target set by either SetBlendedEulerAngles overload, at
 * turningRate degrees per second.
 */
using UnityEngine;

public class SmothRotation : MonoBehaviour 
{
	private bool _isRotating;
	public float turningRate = 360;

	private Quaternion _targetRotation = Quaternion.identity;

	public void SetBlendedEulerAngles(Vector3 angles)
	{
			
		_targetRotation = Quaternion.Euler(angles);

		_isRotating = true;
	}
	
	public void SetBlendedEulerAngles(Quaternion rot)
	{
		
		_targetRotation = rot;

		_isRotating = true;
	}

	
	void Update()
	{
		if (_isRotating)
		{
			transform.rotation = Quaternion.RotateTowards(transform.rotation, _targetRotation, turningRate * Time.deltaTime);
			
			// Rotation stops only once it exactly equals the target.
			if (transform.rotation.Equals(_targetRotation))
			{
				_isRotating = false;
			}
    	}
	}
}
