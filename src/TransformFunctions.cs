/*
 * The up and down arrows move the object along its local forward axis at moveSpeed units per
 * second. The left and right arrows spin it about local z at turnSpeed degrees per second, in
 * opposite directions.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransformFunctions : MonoBehaviour {

    public float moveSpeed = 10F;
    public float turnSpeed = 50F;

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);

        if (Input.GetKey(KeyCode.DownArrow))
            transform.Translate(-Vector3.forward * moveSpeed * Time.deltaTime);

        if (Input.GetKey(KeyCode.LeftArrow))
            transform.Rotate(Vector3.back, turnSpeed * Time.deltaTime);




        if (Input.GetKey(KeyCode.RightArrow))
            transform.Rotate(Vector3.forward, turnSpeed * Time.deltaTime);
    }
}
