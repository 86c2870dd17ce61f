using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trail curves: each configured trail point is an offset from the straight way, at even steps
/// between the start and the end; the points become one AnimationCurve per axis over 0..1.
/// </summary>
public class AnimationCurveCal : Singleton<AnimationCurveCal>
{
    public List<Vector3> GetRealTrail(List<Vector3> trail, Vector3 from, Vector3 to)
    {
        List<Vector3> real = new List<Vector3>();
        real.Add(from);
        int count = trail == null ? 0 : trail.Count;
        for (int i = 0; i < count; i++)
        {
            real.Add(Vector3.Lerp(from, to, (i + 1f) / (count + 1)) + trail[i]);
        }
        real.Add(to);
        return real;
    }

    public List<AnimationCurve> InitTrailCurve(List<Vector3> points)
    {
        List<AnimationCurve> curves = new List<AnimationCurve>();
        for (int axis = 0; axis < 3; axis++)
        {
            AnimationCurve curve = new AnimationCurve();
            for (int i = 0; i < points.Count; i++)
            {
                curve.AddKey(new Keyframe((float)i / (points.Count - 1), points[i][axis]));
            }
            for (int i = 0; i < curve.length; i++)
            {
                curve.SmoothTangents(i, 0);
            }
            curves.Add(curve);
        }
        return curves;
    }

    public Vector3 GetTrailPoint(List<AnimationCurve> curves, float t)
    {
        return new Vector3(curves[0].Evaluate(t), curves[1].Evaluate(t), curves[2].Evaluate(t));
    }

    /// <summary>
    /// Faces along the trail at t; a standing point keeps the identity.
    /// </summary>
    public Quaternion GetTrailRotation(List<AnimationCurve> curves, float t)
    {
        Vector3 dir = GetTrailPoint(curves, Mathf.Min(t + 0.01f, 1)) - GetTrailPoint(curves, Mathf.Max(t - 0.01f, 0));
        return dir.sqrMagnitude > 1e-8f ? Quaternion.LookRotation(dir) : Quaternion.identity;
    }
}
