/*
 * Shows the opponent's hero model. Awake parents this object under the scene's
 * OpponentModelPosition and publishes it as s_BigHero, Start records Tid and loads the half-model
 * prefab named in HeroTable, and the load callbacks attach and animate the model. PlayExpression
 * stops the previous call's expressions before starting a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigHero : Character {

    public static int s_BigHeroID = 9999;
    public static BigHero s_BigHero = null;
    public static uint m_BigHeroTid = 0;
    private List<int> lastExpId = new List<int>();

    public BigHero()
    {

    }

    public override void Awake()
    {
        base.Awake();

        gameObject.transform.SetParent(GameObject.Find("OpponentModelPosition").transform);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;

        s_BigHero = this;
    }

    public void Start ()
    {
        m_BigHeroTid = Tid;
        string file = HeroTable.Get(Tid).m_sHalfModelPath;
        Load(file+".prefab", typeof(GameObject), file);
    }

    public static uint GetBigHeroID()
    {
        return m_BigHeroTid;
    }

    /// <summary>
    /// Plays one expression tagged with s_BigHeroID for gid and keeps the returned IDs so the next
    /// call can stop them.
    /// </summary>
    public void PlayExpression(string expId, uint gid)
    {
        Debug.Log("<color=yellow> big hero play : "+ expId + "</color>");
        if(lastExpId.Count>0)
        {
            for (int i = 0; i < lastExpId.Count; i++)
            {
                SingletonComponent<ExpressionManager>.GetInstance().Stop(lastExpId[i]);
            }
        }
        List<string> list = new List<string>();
        list.Add(expId);
        var attr = new CommandAttribute();
        attr.BigHeroId = (uint)s_BigHeroID;
        var atl = new Dictionary<uint, CommandAttribute>();
        atl.Add(gid, attr);
        this.lastExpId = SingletonComponent<ExpressionManager>.GetInstance().PlayMulti(list, gid, null, atl);
    }



    protected override void handleLoadedGameObject(GameObject obj, string objName)
    {
        base.handleLoadedGameObject(obj, objName);

        obj.transform.SetParent(this.gameObject.transform);
        obj.transform.localPosition = Vector3.zero;
        initAnim(obj);
        traversalGo(obj);
    }

    /// <summary>
    /// Runs MoveObjOut after the base handling of each loaded object.
    /// </summary>
    public override void OnLoadedGameObject(GameObject obj, string file, string objName)
    {
        base.OnLoadedGameObject(obj, file, objName);
        MoveObjOut();
    }

}
