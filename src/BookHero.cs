/*
 * Loads the hero's show prefab from HeroTable, places it under the scene object
 * SelectedModelPosition, and publishes itself as s_BookHero before base Awake runs.
 */
using UnityEngine;

public class BookHero : Character
{
    public static int s_BookHeroId = 7;
    public static BookHero s_BookHero = null;

    public BookHero()
    {

    }

    public override void Awake()
    {
        s_BookHero = this;
        base.Awake();
    }

    public void Start()
    {
        string file = HeroTable.Get(Tid).m_sShowPrefabPath;
        Load(file+".prefab", typeof(GameObject), file);
    }

    /// <summary>
    /// Swaps the shader of the first two materials on the first SkinnedMeshRenderer found under
    /// obj; the renderer needs at least two materials.
    /// </summary>
    public void ShiftMat(GameObject obj)
    {
        var shader = Shader.Find("Tcg/Character2");
        var render = obj.GetComponentInChildren<SkinnedMeshRenderer>();
        if (render != null)
        {
            render.materials[0].shader = shader;
            render.materials[1].shader = shader;
        }
    }

    /// <summary>
    /// Without SelectedModelPosition the model stays where it was loaded, an error is logged, and
    /// it gets no animation setup.
    /// </summary>
    protected override void handleLoadedGameObject(GameObject obj, string objName)
    {
        base.handleLoadedGameObject(obj, objName);

        var modelPosition = GameObject.Find("SelectedModelPosition");
        if (modelPosition)
        {
            obj.transform.SetParent(modelPosition.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

            initAnim(obj);
            traversalGo(obj);
        }
        else
        {
            Debug.LogError("找不到书本挂点");
        }
    }
}
