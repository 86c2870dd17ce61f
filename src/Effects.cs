/*
 * A LoadComponent subclass that adds nothing.
 */
using UnityEngine;

public class Effects : LoadComponent
{
}
