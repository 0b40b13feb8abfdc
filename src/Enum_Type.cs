/*
 * Declares enums for joystick behaviour modes and item kinds.
 */
using UnityEngine;

public enum JoystickType { Fixed, Floating, Dynamic }
public enum Item_Type { sucker, aloeJuice }
