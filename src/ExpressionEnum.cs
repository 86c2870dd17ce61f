/// <summary>
/// Groups the integer enums that expression data uses: line kinds, point kinds and eType, the
/// attribute selector. Point controllers compare eType values, starting at eNone = 0, against
/// stored ints, so reordering eType changes which attribute stored data selects.
/// </summary>
public class ExpressionEnum
{
    public enum eLineType
    {
        eBase = 0,
        eMove = 1,
        eBlood = 2,
        eEffect = 3,
        eCommand = 4,
    }
    public enum ePointType
    {
        eBase = 0,
        eAnimation = 1,
        eCamera = 2,
        eCardChangeValue = 3,
        eCardHide = 4,
        eCardMove = 5,
        eCommand = 6,
        eDestory = 7,
        eEffectFly = 8,
        eFinish = 9,
        eFlop = 10,
        eHide = 11,
        eHp = 12,
        eLoad =13,
        eMove = 14,
        eRatate = 15,
        eResetRatate = 16,
        eChangeUIValue = 17,
        eUIMove = 18,
    }
    public enum eType
    {
        eNone,
        eHp,
        eAttack,
        eCoin,
        eArmor,
        eWeaponAndDur,
        eDurable,
        eTmpAttack,
        eLinkCoin,
        eLinkHp,
        eMaxHp,
    }
}
