/*
 * Names the left, right and middle mouse buttons, numbered 0, 1 and 2 by declaration order.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace RenriNia
{
enum MouseButtonDown
{
    MBD_LEFT,
    MBD_RIGHT,
    MBD_MIDDLE,
    
}
}
