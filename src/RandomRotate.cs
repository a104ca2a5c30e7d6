/*
 * Drives the direction of the sibling Rotate component. Initialize starts one of two
 * self-restarting coroutines that flip Rotate between left and right. The random mode waits a
 * random whole number of seconds between flips, and the other mode waits _constantRotationStep
 * seconds. _isRotationRight holds the direction to apply on the next flip.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rotate))]
public class RandomRotate : MonoBehaviour
{
    public bool _randomRotate;
    public int _constantRotationStep;
    [Tooltip("Valores mínimo e máximo de step do random")]
    public int _upperRandom;
    [Tooltip("Valores mínimo e máximo de step do random")]
    public int _downRandom;
    private bool _isRotationRight;

    void Start()
    {

    }
    /// <summary>
    /// Each call starts a new chain of coroutines. PlayerMoviment.StopGameRotate ends the chain
    /// through StopAllCoroutines.
    /// </summary>
    public void Initialize()
    {
        if (_randomRotate)
            StartCoroutine(RotateRandomly());
        else
            StartCoroutine(RotateCkt());
    }

    void Update()
    {

    }

    private IEnumerator RotateRandomly()
    {
        // The int overload of Random.Range excludes the upper bound, so with _downRandom 2 and
        // _upperRandom 5 the wait is 2, 3 or 4 seconds, drawn anew on each flip.
        int randomInterval = Random.Range(_downRandom, _upperRandom);

        // The flag holds the direction to set now, not the current one. It starts false, so the
        // first flip turns left.
        if (_isRotationRight)
        {
            // Both flags are written on every flip, so afterward only one of them is true.
            GetComponent<Rotate>().RotateLeft(false);
            GetComponent<Rotate>().RotateRight(true);

            _isRotationRight = false;
        }
        else
        {
            GetComponent<Rotate>().RotateLeft(true);
            GetComponent<Rotate>().RotateRight(false);

            _isRotationRight = true;
        }
        yield return new WaitForSeconds(randomInterval);

        // Instead of looping, each run starts a fresh coroutine after its wait, and the chain
        // continues until the coroutines are stopped.
        StartCoroutine(RotateRandomly());
    }

    private IEnumerator RotateCkt()
    {
        if (_isRotationRight)
        {
            GetComponent<Rotate>().RotateLeft(false);
            GetComponent<Rotate>().RotateRight(true);

            _isRotationRight = false;
        }
        else
        {
            GetComponent<Rotate>().RotateLeft(true);
            GetComponent<Rotate>().RotateRight(false);

            _isRotationRight = true;
        }
        yield return new WaitForSeconds(_constantRotationStep);

        StartCoroutine(RotateCkt());

        Debug.Log("Desbug");
    }
}
