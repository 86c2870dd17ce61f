/*
 * Declares a Vector4 tween with no members of its own; it inherits InterV2 and an onChange that
 * does nothing.
 */
using UnityEngine;

public class TweenColor : TweenBaseV4
{
}
