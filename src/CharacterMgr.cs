using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Chronicle;

/// <summary>
/// Creates, finds and removes the units of a game for Lua: heroes, cards, monsters, the big and the
/// book hero and items. In the Create* calls (named as in CharacterMgrWrap) the first number is the
/// unit's gid and "camp" is its table id (a HeroTable id for heroes, a CardTable id for cards and
/// monsters, an Item id for items). The Action&lt;int&gt; or LCCB is called with the gid once the unit
/// has loaded.
/// </summary>
public class CharacterMgr : Singleton<CharacterMgr>
{
    private Dictionary<int, GameObject> m_DicCharacter = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> m_DicDisplay = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> m_DicDungeons = new Dictionary<int, GameObject>();
    private List<GameObject> m_Others = new List<GameObject>();
    private BigHero m_BigHero;

    public int MyGid { get; set; }
    public int EnemyGid { get; set; }

    private T create<T>(string name, int gid, uint tid, Action<int> iniNameAction, LCCB owner) where T : Character
    {
        T character = new GameObject(name).AddComponent<T>();
        character.Gid = gid;
        character.Tid = tid;
        character.SetLoadedCallback(iniNameAction, owner);
        return character;
    }

    private GameObject add(Dictionary<int, GameObject> dic, int gid, Character character)
    {
        dic[gid] = character.gameObject;
        return character.gameObject;
    }

    public GameObject CreateHero(int cardId, uint camp, Action<int> iniNameAction)
    {
        return createHero(cardId, camp, iniNameAction, null);
    }

    public GameObject CreateHero(int cardId, uint camp, LCCB owner)
    {
        return createHero(cardId, camp, null, owner);
    }

    private GameObject createHero(int gid, uint tid, Action<int> iniNameAction, LCCB owner)
    {
        Hero hero = create<Hero>("Hero_" + gid, gid, tid, iniNameAction, owner);
        hero.gameObject.layer = LayerMask.NameToLayer("Character");
        return add(m_DicCharacter, gid, hero);
    }

    /// <summary>
    /// A smart-hide card is my hand card: it hides behind its preview while pointed at and can be
    /// dragged. Any other card only shows the preview.
    /// </summary>
    public GameObject CreateNormalCard(int cardId, uint camp, bool smartHide, Action<int> iniNameAction)
    {
        return createNormalCard(cardId, camp, smartHide, iniNameAction, null);
    }

    public GameObject CreateNormalCard(int cardId, uint camp, bool smartHide, LCCB owner)
    {
        return createNormalCard(cardId, camp, smartHide, null, owner);
    }

    private GameObject createNormalCard(int gid, uint tid, bool smartHide, Action<int> iniNameAction, LCCB owner)
    {
        CardMesh mesh = create<CardMesh>("Card_" + gid, gid, tid, iniNameAction, owner);
        if (smartHide)
        {
            mesh.gameObject.AddComponent<CardHandle>().CardMesh = mesh;
        }
        else
        {
            mesh.gameObject.AddComponent<EnemyCardHandle>().CardMesh = mesh;
        }
        mesh.AddCollider();
        return add(m_DicCharacter, gid, mesh);
    }

    public GameObject CreateBanPickCard(int cardId, uint camp, EBanPickState banPickState, Action<int> iniNameAction)
    {
        return createBanPickCard(cardId, camp, banPickState, iniNameAction, null);
    }

    public GameObject CreateBanPickCard(int cardId, uint camp, EBanPickState banPickState, LCCB owner)
    {
        return createBanPickCard(cardId, camp, banPickState, null, owner);
    }

    private GameObject createBanPickCard(int gid, uint tid, EBanPickState state, Action<int> iniNameAction, LCCB owner)
    {
        CardMesh mesh = create<CardMesh>("Card_" + gid, gid, tid, iniNameAction, owner);
        CardBpHandle handle = mesh.gameObject.AddComponent<CardBpHandle>();
        handle.CardMesh = mesh;
        handle.BanPickState = state;
        mesh.AddCollider();
        return add(m_DicCharacter, gid, mesh);
    }

    /// <summary>
    /// A collection card has no gid; it is removed by its object. showEnergy adds the cost numbers.
    /// </summary>
    public GameObject CreateCollectCard(uint camp, LCCB owner, Action<int> iniNameAction, bool showEnergy)
    {
        CardCollectMesh mesh = create<CardCollectMesh>("CollectCard_" + camp, 0, camp, null, null);
        mesh.gameObject.AddComponent<CardCollectHandle>().BaseMesh = mesh;
        mesh.AddCollider();
        if (showEnergy)
        {
            mesh.InitBasicCard();
        }
        // Given after the immediate loads above, which are handled before the card starts counting
        // its mesh and texture.
        mesh.SetLoadedCallback(iniNameAction, owner);
        return mesh.gameObject;
    }

    public void RemoveCollectCard(GameObject card)
    {
        UnityEngine.Object.Destroy(card);
    }

    /// <summary>
    /// A derived card is shown without a gid and goes with ClearAll.
    /// </summary>
    public GameObject CreateDeriCard(uint camp, LCCB owner)
    {
        CardMesh mesh = create<CardMesh>("DeriCard_" + camp, 0, camp, null, owner);
        m_Others.Add(mesh.gameObject);
        return mesh.gameObject;
    }

    public GameObject CreateDisplayCard(int cardId, uint camp, LCCB owner)
    {
        return add(m_DicDisplay, cardId, create<CardMesh>("DisplayCard_" + cardId, cardId, camp, null, owner));
    }

    /// <summary>
    /// A tap on a dungeon card calls func with parm and defendParm.
    /// </summary>
    public GameObject CreateDungeonsCard(int cardId, uint camp, LCCB owner, LuaTable parm, LuaFunction func, LuaTable defendParm)
    {
        CardDungeonsMesh mesh = create<CardDungeonsMesh>("DungeonsCard_" + cardId, cardId, camp, null, owner);
        DungeonsCardHandle handle = mesh.gameObject.AddComponent<DungeonsCardHandle>();
        handle.Table = parm;
        handle.Func = func;
        handle.Arg = defendParm;
        mesh.AddCollider();
        return add(m_DicDungeons, cardId, mesh);
    }

    public GameObject CreateCardMonster(int cardId, int spawnId, uint camp, Action<int> iniNameAction)
    {
        return createCardMonster(cardId, spawnId, camp, iniNameAction, null);
    }

    public GameObject CreateCardMonster(int cardId, int spawnId, uint camp, LCCB owner)
    {
        return createCardMonster(cardId, spawnId, camp, null, owner);
    }

    /// <summary>
    /// The monster that card spawnId brings on the board, with the card's model.
    /// </summary>
    private GameObject createCardMonster(int gid, int spawnId, uint tid, Action<int> iniNameAction, LCCB owner)
    {
        CardMonster monster = create<CardMonster>("Monster_" + gid, gid, tid, iniNameAction, owner);
        monster.gameObject.layer = LayerMask.NameToLayer("Character");
        monster.CardGid = spawnId;
        string file = CardTable.Get(tid).m_sPrefabPath;
        monster.Load(file + ".prefab", typeof(GameObject), file);
        return add(m_DicCharacter, gid, monster);
    }

    public GameObject EditorCreateMonster(int cardId, uint camp)
    {
        return createCardMonster(cardId, 0, camp, null, null);
    }

    public GameObject CreateBigHero(uint camp, Action<int> iniNameAction)
    {
        return createBigHero(camp, iniNameAction, null);
    }

    public GameObject CreateBigHero(uint camp, LCCB owner)
    {
        return createBigHero(camp, null, owner);
    }

    /// <summary>
    /// The opponent's big hero waits hidden until ShowBigHero; its gid is BigHero.s_BigHeroID.
    /// </summary>
    private GameObject createBigHero(uint tid, Action<int> iniNameAction, LCCB owner)
    {
        GameObject go = new GameObject("BigHero");
        go.SetActive(false);
        m_BigHero = go.AddComponent<BigHero>();
        m_BigHero.Gid = BigHero.s_BigHeroID;
        m_BigHero.Tid = tid;
        m_BigHero.SetLoadedCallback(iniNameAction, owner);
        return add(m_DicCharacter, BigHero.s_BigHeroID, m_BigHero);
    }

    public BigHero GetBigHero()
    {
        return m_BigHero;
    }

    public void ShowBigHero()
    {
        if (m_BigHero != null)
        {
            m_BigHero.gameObject.SetActive(true);
        }
    }

    public GameObject CreateBookHero(uint camp, Action<int> iniNameAction)
    {
        return add(m_DicCharacter, BookHero.s_BookHeroId, create<BookHero>("BookHero", BookHero.s_BookHeroId, camp, iniNameAction, null));
    }

    public GameObject CreateBookHero(uint camp, LCCB owner)
    {
        return add(m_DicCharacter, BookHero.s_BookHeroId, create<BookHero>("BookHero", BookHero.s_BookHeroId, camp, null, owner));
    }

    public GameObject GetCharacterGameObject(uint gid)
    {
        GameObject go;
        m_DicCharacter.TryGetValue((int)gid, out go);
        return go;
    }

    public GameObject GetDungeonsCard(uint gid)
    {
        GameObject go;
        m_DicDungeons.TryGetValue((int)gid, out go);
        return go;
    }

    public void RemoveCharacter(int gid)
    {
        remove(m_DicCharacter, gid);
        if (gid == BigHero.s_BigHeroID)
        {
            m_BigHero = null;
        }
    }

    public void RemoveDispay(int gid)
    {
        remove(m_DicDisplay, gid);
    }

    public void RemoveDungeonsCard(int gid)
    {
        GameObject go;
        if (m_DicDungeons.TryGetValue(gid, out go))
        {
            go.GetComponent<DungeonsCardHandle>().onClear();
        }
        remove(m_DicDungeons, gid);
    }

    private void remove(Dictionary<int, GameObject> dic, int gid)
    {
        GameObject go;
        if (dic.TryGetValue(gid, out go))
        {
            UnityEngine.Object.Destroy(go);
            dic.Remove(gid);
        }
    }

    public void RemoveAllCharacter()
    {
        foreach (int gid in new List<int>(m_DicCharacter.Keys))
        {
            RemoveCharacter(gid);
        }
    }

    /// <summary>
    /// Removes every unit, display and dungeon card and item, and forgets both players' gids.
    /// </summary>
    public void ClearAll()
    {
        RemoveAllCharacter();
        foreach (int gid in new List<int>(m_DicDisplay.Keys))
        {
            RemoveDispay(gid);
        }
        foreach (int gid in new List<int>(m_DicDungeons.Keys))
        {
            RemoveDungeonsCard(gid);
        }
        foreach (GameObject go in m_Others)
        {
            UnityEngine.Object.Destroy(go);
        }
        m_Others.Clear();
        MyGid = 0;
        EnemyGid = 0;
    }

    /// <summary>
    /// An item from a prefab path; the loaded prefab is named prefix and owner gets the item object.
    /// </summary>
    public GameObject CreateItem(string path, string prefix, LCCB owner)
    {
        GameItem item = new GameObject(prefix).AddComponent<GameItem>();
        item.SetLoadInfo(path, prefix, owner);
        m_Others.Add(item.gameObject);
        return item.gameObject;
    }

    public GameObject CreateItem(uint camp, string prefix, LCCB owner)
    {
        GameItem item = new GameObject(prefix).AddComponent<GameItem>();
        item.SetLoadInfo(camp, prefix, owner);
        m_Others.Add(item.gameObject);
        return item.gameObject;
    }

    /// <summary>
    /// The big hero plays the expression for the enemy (camp 0) or for me.
    /// </summary>
    public void PlayEmotion(string message, uint camp)
    {
        if (m_BigHero != null)
        {
            m_BigHero.PlayExpression(message, (uint)(camp == 0 ? EnemyGid : MyGid));
        }
    }
}
