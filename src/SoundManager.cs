/*
 * Declares three empty BaseLine subclasses that add no members.
 */
using UnityEngine;
using DG.Tweening;
using ExpressionController;

public class AudioLine : BaseLine
{
}

public class CommandLine : BaseLine
{
}

public class EffectLine : BaseLine
{
}
