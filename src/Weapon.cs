/*
 * Defines two weapon states: UNARMED is 0 and RELAX is explicitly 8.
 */
using UnityEngine;
using UnityEditor;

public enum Weapon { UNARMED, RELAX=8 };
