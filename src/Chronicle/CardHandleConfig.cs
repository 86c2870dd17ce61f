/*
 * Holds static, writable tuning values for card handling: checkpoint scale and height offset,
 * adsorb, drop and sort timings, and pointer-follow angle and speed limits; CardMove reads
 * FollowPointerMoveSpeed as its per-second follow speed.
 */
using UnityEngine;

namespace Chronicle
{
    public static class CardHandleConfig
    {
        public static float CardScaleInCheckPoint = 1.2f;
        public static Vector3 CardHeightInCheckPoint = new Vector3(0, 3f, 0);

        public static float PointAdsorbCardTime = 1.0f;
        public static float TempPointAdsorbCardTime = 0.4f;
        public static float CardDropToHandTime = 0.4f;
        public static float CardSortInHandTime = 0.4f;
        public static float FollowPointerAngleSpeed = 120f;
        public static float FollowPointerMaxAngle = 40f;
        public static float FollowPointerDisToAngleRadio = 1.4f;
        public static float FollowPointerMoveSpeed = 800f;
    }
}
