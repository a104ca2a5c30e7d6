/*
 * Shows the seconds since the level loaded, truncated to one decimal, in a text field. It
 * refreshes every timeStepUpdate seconds through a coroutine that restarts itself. It needs a
 * MathExpressions on the same object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Score : MonoBehaviour 
{

	[Tooltip("Em quanto em quanto tempo update Timer")]
	[SerializeField]	private float timeStepUpdate;
    [SerializeField]	private float _survivalTime;
	
	public Text _timeTxt;

	private MathExpressions _math;

	private void Start ()
	{
		
		_math = GetComponent<MathExpressions>();
		
		StartCoroutine (UpdateTime());
		
	}
			

	private void Update ()
	{
	}

	IEnumerator UpdateTime ()
	{
		
		_survivalTime = _math.TruncateDecimal(Time.timeSinceLevelLoad, 1);
		
		_timeTxt.text = _survivalTime.ToString();
		
		yield return new WaitForSeconds(timeStepUpdate);
		
		StartCoroutine(UpdateTime());
	}


}
