/*
 * Loads the prefab named in HeroTable for this Tid. After base handling, it sets up animation,
 * traverses the object and updates reflection.
 */
using UnityEngine;

public class Hero : Character
{
    public void Start()
    {
        string file = HeroTable.Get(this.Tid).m_sFile;
        this.Load(file + ".prefab", typeof(GameObject), file);
    }

    protected override void handleLoadedGameObject(GameObject obj, string objName)
    {
        base.handleLoadedGameObject(obj, objName);
        initAnim(obj);
        traversalGo(obj);
        UpdateReflection();
    }
}
