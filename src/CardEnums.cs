/// <summary>
/// Card state. The files name the normal state differently (Available, EActive, ENormal, Idle,
/// ECardStateNormal); all are one value, 0, so a new card starts normal.
/// </summary>
public enum ECardState
{
    ENormal = 0,
    Available = ENormal,
    EActive = ENormal,
    Idle = ENormal,
    ECardStateNormal = ENormal,
    EDisable = 1,
}

/// <summary>
/// Ban/pick card role; EBanState and Ban are the same value.
/// </summary>
public enum EBanPickState
{
    EBanState = 0,
    Ban = EBanState,
    EPickState = 1,
}

/// <summary>
/// CardTable.m_iType.
/// </summary>
public enum ECardType
{
    ENormal = 1,
    ESupport = 2,
    ESkill = 3,
}

public enum ECardBlendType
{
    ENone,
    EBackgroundBlend,
    EColorBlend,
}

/// <summary>
/// Base render queues of the card states; BaseMesh adds 5 per card index.
/// </summary>
public enum ERenderQueue
{
    CardInHandStartQueue = 3100,
    CardInCheckPointQueue = 3300,
    CardDarggedQueue = 3600,
}

/// <summary>
/// CardTable.m_iRace, numbered from 1.
/// </summary>
public enum ECardRace
{
    Horde = 1,
    Horal,
    Potion,
    Daemon,
    Beast,
    Spell,
    Equip,
    Ally,
    Pirate,
    KelInsect,
    Goblin,
    Ogre,
    Boat,
    Position,
    Act,
    Task,
    ZhaFlame,
    Dragon,
    Troll,
    SpiritBeast,
    Giant,
    Orc,
    Malajateg,
}
