using System.Collections.Generic;

namespace ExpressionController
{
    /// <summary>
    /// One expression: its lines, each a timeline of points. Id is its ExpressionTable key.
    /// </summary>
    public class Expression
    {
        public string Id;
        public List<BaseLine> AllLine = new List<BaseLine>();
    }

    /// <summary>
    /// A line starts with the expression when Relation is 0, otherwise when the line whose ID is
    /// Relation ends.
    /// </summary>
    public class BaseLine
    {
        public int ID;
        public int Relation;
        public List<BasePoint> ListPoints = new List<BasePoint>();
    }

    public class MoveLine : BaseLine
    {
    }

    /// <summary>
    /// Time is the frame of the line at which the point fires. Most points act on the attacker
    /// (IsPlayer) or on target number TargetIndex.
    /// </summary>
    public class BasePoint
    {
        public int Time;
        public bool IsPlayer;
        public int TargetIndex;
    }
}
