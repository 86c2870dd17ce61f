/*
 * A Character subclass with no members of its own.
 */
using UnityEngine;

public class NPC : Character
{
}
