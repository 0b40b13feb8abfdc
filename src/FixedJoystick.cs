/*
 * Adds nothing to Joystick, so the base class behaviour is used unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{
   
}
