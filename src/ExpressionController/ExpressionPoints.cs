/*
 * Plain data classes, one per kind of timeline instruction, each deriving from BasePoint so it
 * also carries Time, IsPlayer and TargetIndex. ExpressionManager registers every BasePoint
 * subclass under its class name as the "type" value, so a point's JSON must spell the class name
 * exactly as declared (MirroPoint, DestoryPoint and so on). An unknown name yields a bare
 * BasePoint, and renaming a class turns its stored points into bare BasePoints. Fields are read
 * with case-sensitive names, and a key that is absent leaves its field at 0, false or null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ExpressionController
{
    // The points of a line. Each is filled from its expression text by field name; its
    // controller (BaseLineController picks it by the point's exact type) reads these fields.

    public class AnimationPoint : BasePoint
    {
        /// <summary>
        /// This enum field is read from a JSON number, so "Type":10 gives ANIM_ADDHP. A number that
        /// matches no member, such as 7, still loads and is stored as it is.
        /// </summary>
        public AnimationType Type;
        public string AnimName, AnimLayerName;
        public bool IsBigHero;
    }

    public class AudioPlayBGMPoint : BasePoint
    {
        public string AudioPath;
        public float FadeIn, FadeOut;
    }

    /// <summary>
    /// The three BGM play classes have identical fields. Only the class name in "type" tells them
    /// apart, and that name picks the controller that runs.
    /// </summary>
    public class AudioPlayBGM2Point : BasePoint
    {
        public string AudioPath;
        public float FadeIn, FadeOut;
    }

    public class AudioPlayBGM3Point : BasePoint
    {
        public string AudioPath;
        public float FadeIn, FadeOut;
    }

    /// <summary>
    /// Classes with no fields of their own, like this one, carry only the inherited Time, IsPlayer
    /// and TargetIndex. The type and its firing frame are the whole instruction.
    /// </summary>
    public class AudioStopBGMPoint : BasePoint
    {
    }

    public class AudioStopBGM2Point : BasePoint
    {
    }

    public class AudioStopBGM3Point : BasePoint
    {
    }

    public class AudioPlaySoundPoint : BasePoint
    {
        public int ID, Type;
        public string AudioID;
    }

    public class AudioPlaySoundByTIDPoint : BasePoint
    {
        public int AudioSoundType;
    }

    public class AudioPlaySoundByTypePoint : BasePoint
    {
    }

    public class BigHeroAnimationPoint : BasePoint
    {
        public string AnimName, AnimLayerName;
    }

    public class BigHeroMoveInPoint : BasePoint
    {
    }

    public class BuffPoint : BasePoint
    {
        public string BuffID;
    }

    public class CameraAdjustBackPoint : BasePoint
    {
        public string Speed;
    }

    public class CameraAdjustFrontPoint : BasePoint
    {
        /// <summary>
        /// These fields, and Speed in CameraAdjustBackPoint, are strings, so the JSON must quote
        /// them ("RateDis":"1.5"). A bare number here makes deserializing the whole expression
        /// throw.
        /// </summary>
        public string RateDis, Offset, Angle, Speed;
    }

    public class CameraPathPoint : BasePoint
    {
    }

    public class CameraPlayAnimationPoint : BasePoint
    {
        public int PrefabType;
        public string AnchorName, PrefabPath;
        public float X, Y, Z, PosX, PosY, PosZ, FadeIn, FadeOut;
    }

    public class CameraPoint : BasePoint
    {
    }

    public class CameraShakerPoint : BasePoint
    {
        public float Duration, Force, Rate;
    }

    public class CardChangeValuePoint : BasePoint
    {
        public int Type;
    }

    public class CardHidePoint : BasePoint
    {
        public int CardIndex;
        public bool IsShow;
    }

    public class CardMovePoint : BasePoint
    {
        public int CardIndex;
        public float FromX, FromY, FromZ, ToX, ToY, ToZ, Speed;
        public bool IsSelf;
        /// <summary>
        /// Curve has no initializer, so a point whose JSON leaves out "Curve" holds null rather
        /// than an empty list. The same is true of the other Curve, Trail, TrailMove and TrailScale
        /// lists.
        /// </summary>
        public List<float> Curve;
    }

    public class ChangeHeroParentPoint : BasePoint
    {
        public string Anchor;
        public float OffsetX, OffsetY, OffsetZ, Scale, RationX, RationY, RationZ;
    }

    public class ChangeHeroToCheckPoint : BasePoint
    {
        public int CheckPoint;
        public float Scale;
    }

    public class ClearBuffPoint : BasePoint
    {
    }

    public class CommandPoint : BasePoint
    {
        /// <summary>
        /// The JSON key is "Commad" as spelled. A "Command" key is ignored as unknown and leaves
        /// this field null.
        /// </summary>
        public string Commad;
    }

    public class DestoryPoint : BasePoint
    {
    }

    public class DrawCardsAndDiscardCardsPoint : BasePoint
    {
        public int CardIndex, Type;
        public float Scale;
        /// <summary>
        /// The m_-prefixed names are JSON keys too and must appear with that prefix.
        /// </summary>
        public string m_playerAnim, m_enemyAnim;
    }

    public class Effect2To3Point : BasePoint
    {
        public string Prefab;
        public float Duration;
    }

    public class EffectPoint : BasePoint
    {
        public int Type, CharacterAnchor;
        public string Anchor, From, Prefab;
        public bool AnchorIsCharacter, IsFollowAnchor, IsUI;
    }

    public class EffectDontDestoryPoint : BasePoint
    {
        /// <summary>
        /// The fields match EffectPoint except that Type is eEffectType; an out-of-range number
        /// still loads. EffectDontDestoryPoint1 repeats this class field for field under its own
        /// type name.
        /// </summary>
        public eEffectType Type;
        public int CharacterAnchor;
        public string Anchor, From, Prefab;
        public bool AnchorIsCharacter, IsFollowAnchor, IsUI;
    }

    public class EffectDontDestoryPoint1 : BasePoint
    {
        public eEffectType Type;
        public int CharacterAnchor;
        public string Anchor, From, Prefab;
        public bool AnchorIsCharacter, IsFollowAnchor, IsUI;
    }

    public class EffectFlyPoint : BasePoint
    {
        public int AttackIndex, FromAnchor, ToAnchor;
        public string Prefab;
        public float Speed;
        public bool IsUI;
        public List<float> Curve;
    }

    public class EffectInUIPoint : BasePoint
    {
        public string Prefab;
    }

    public class EnemyCardFloopPoint : BasePoint
    {
        public float RatateSpeed;
    }

    public class FinishPoint : BasePoint
    {
    }

    public class FlopPoint : BasePoint
    {
        public int CardIndex;
        public float RatateSpeed;
    }

    public class HidePoint : BasePoint
    {
        public bool IsShow;
    }

    public class ImmPlayNextPoint : BasePoint
    {
    }

    public class InFrontCanvasPoint : BasePoint
    {
        public string UiName;
    }

    public class LoadPrefabPoint : BasePoint
    {
        public int PrefabType;
        /// <summary>
        /// Index is a string here and in UnLoadPrefabPoint, so "Index":"2" loads and "Index":2
        /// throws.
        /// </summary>
        public string AnchorName, Index, PrefabPath;
        public bool IsFollowAnchor;
        public float PosX, PosY, PosZ;
    }

    public class MirroPoint : BasePoint
    {
        public float X, Y, Z;
    }

    public class MonsterDeadPoint : BasePoint
    {
        public int CardIndex;
    }

    public class MoveByTimePoint : BasePoint
    {
        public float TotalTime;
        public List<float> Curve;
    }

    public class MovePoint : BasePoint
    {
        public float Speed;
        public List<float> Curve;
    }

    public class OpenUIPoint : BasePoint
    {
        public int CardIndex;
        public string Cmd;
    }

    public class OutFrontCanvasPoint : BasePoint
    {
        public string UiName, m_uiParentName;
    }

    public class PwxPoint : BasePoint
    {
        public string Prefab;
        public float Duration, X, Y, Z;
        /// <summary>
        /// Each Vector3 entry is read through Unity's public x, y and z fields, so an entry is an
        /// object such as {"x":0,"y":1,"z":0} with lowercase keys.
        /// </summary>
        public List<Vector3> TrailMove, TrailScale;
    }

    public class RatatePoint : BasePoint
    {
        /// <summary>
        /// These four fields name both ends of the turn, separately from the inherited IsPlayer and
        /// TargetIndex.
        /// </summary>
        public bool FromIsPlayer, ToIsPlayer;
        public int FromTargetIndex, ToTargetIndex;
        public float RatateSpeed;
    }

    public class ResetRatatePoint : BasePoint
    {
        public float RatateSpeed;
    }

    public class SayPoint : BasePoint
    {
        public int ChatId;
        public bool IsShow;
    }

    public class SceneObjectPlayAnimationPoint : BasePoint
    {
        public string GameObjectName, StateName, AnimLayerName;
    }

    public class SceneSetObjectVisiblePoint : BasePoint
    {
        public string GameObjectName;
        public bool IsShow;
    }

    public class SetBlurPoint : BasePoint
    {
    }

    public class SetCameraCullingMaskPoint : BasePoint
    {
        public bool IsChangeCullingMask;
    }

    public class SetInvisiblePoint : BasePoint
    {
        public bool IsVisible;
    }

    public class SetTimeScalePoint : BasePoint
    {
        public float TimeScale;
    }

    public class SetUIValuePoint : BasePoint
    {
        public int Type;
    }

    public class SilencePoint : BasePoint
    {
        public int CardIndex;
    }

    public class SkyBoxPoint : BasePoint
    {
        public bool IsShow;
        public float Speed;
    }

    public class TrailPoint : BasePoint
    {
        public int Type, AttackIndex, FromAnchor, ToAnchor;
        public string Prefab, From, To, AnchorPathFrom, AnchorPathTo;
        public float Duration;
        public List<Vector3> Trail;
    }

    public class UIAnimationPoint : BasePoint
    {
        public int Type;
        public string UiName, StateName;
        public float PlaySpeed;
    }

    public class UnLoadPrefabPoint : BasePoint
    {
        public string AnchorName, Index;
        public bool IsFollowAnchor;
    }
}
