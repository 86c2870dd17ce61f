namespace ExpressionController
{
    /// <summary>
    /// EffectPoint.Type. The numbers follow ExpressionEnum.eType: the stat each type reads has
    /// the same number there (the two "Normal" changes are the link types).
    /// </summary>
    public enum ExpressionPoint
    {
        PT_Effect = 0,
        PT_HP = 1,
        PT_Atk = 2,
        PT_Gold = 3,
        PT_Armor = 4,
        PT_Weapon = 5,
        PT_Dur = 6,
        PT_TempAtk = 7,
        PT_NormalAttackChange = 8,
        PT_NormalDefChange = 9,
        PT_MaxHPResume = 10,
    }

    /// <summary>
    /// EffectDontDestoryPoint(1).Type, number for number the same as ExpressionPoint.
    /// </summary>
    public enum eEffectType
    {
        Normal = 0,
        ChangeHp = 1,
        ChangeAtt = 2,
        ChangeCount = 3,
        ChangeArmor = 4,
        ChangeWeaponAttDur = 5,
        ChangeWeaponDur = 6,
        AtkLast = 7,
        ModifyAttack = 8,
        ToValue = 9,
        LongHp = 10,
    }

    public enum eLoadPrefabType
    {
        ANguide = 0,
        Resources = 1,
    }

    /// <summary>
    /// AnimationPoint.Type. ANIM_START plays always; each other type needs its stat, numbered as
    /// in ExpressionEnum.eType.
    /// </summary>
    public enum AnimationType
    {
        ANIM_START = 0,
        ANIM_HURT = 1,
        ANIM_ATTACK = 2,
        ANIM_LOSE = 3,
        ANIM_FOCUS = 4,
        ANIM_EQUIP = 5,
        ANIM_DUR = 6,
        ANIM_ADDHP = 10,
    }
}
