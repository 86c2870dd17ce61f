// Stand-in for the Unity engine's Random (no engine runs here): one generator.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_rng = new System.Random();

        /// <summary>
        /// Never 1 here, as NextDouble excludes it; Unity's Random.value includes 1.
        /// </summary>
        public static float value { get { return (float)s_rng.NextDouble(); } }

        public static int Range(int min, int max) { return max <= min ? min : s_rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
