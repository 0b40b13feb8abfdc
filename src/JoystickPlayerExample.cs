/*
 * Each physics step adds a velocity change to a 3D Rigidbody from the joystick, with vertical
 * input driving world Z and horizontal input driving X.
 */
using UnityEngine;

public class JoystickPlayerExample : MonoBehaviour
{

    public float speed;

    public VariableJoystick variableJoystick;
    public Rigidbody rb;

    public void FixedUpdate()
    {


        Vector3 dir = Vector3.forward * variableJoystick.Vertical + Vector3.right * variableJoystick.Horizontal;

        rb.AddForce(dir * speed * Time.fixedDeltaTime,ForceMode.VelocityChange);
       
    }
}
