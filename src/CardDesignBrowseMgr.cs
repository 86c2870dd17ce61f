/*
 * Gives the card-type browse slots a card-design overlay that shows a race label and a wrapped
 * description. Start maps card types to their slot arrays, hides every slot, then requests the
 * overlay prefab. When OnLoadedGameObject receives it, it places the loaded object and six clones
 * under the first child of normal slots 0, 1 and 4, support slots 0, 1 and 4, and skill slot 0.
 * Both setCardMesh overloads run the base version and then showDescrib. showDescrib finds the
 * overlay by name under the card transform, so every instance must keep the prefab name.
 */
using UnityEngine;
using Chronicle;
using System.Collections.Generic;
using System;

public class CardDesignBrowseMgr : CardBrowseMgr
{
    /// <summary>
    /// Passed to Load, compared with objName on arrival and used as the first segment of every Find
    /// path in showDescrib, so each overlay instance is renamed to exactly this value.
    /// </summary>
    protected const string CardDesignPfName = "Ui_Desgin_KaPai";
    protected const string CardDesignPrefabPath = "Char/prefab/Ui_Desgin_KaPai.prefab";

    static Action<Transform, int> fur;

    public override void Start()
    {
        
        // Every slot array of the three types is also switched off right after this.
        m_DicBrowseCards = new Dictionary<ECardType, GameObject[]>()
        {
            {ECardType.ENormal, NormalBrowseCard},
            {ECardType.ESupport, SupportBrowseCard},
            {ECardType.ESkill, SkillBrowseCard}
        };
        // Every slot of all three types starts inactive.
        foreach (GameObject go in NormalBrowseCard)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in SupportBrowseCard)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in SkillBrowseCard)
        {
            go.SetActive(false);
        }

        
        // Nothing is attached here; the overlay is placed when OnLoadedGameObject is called with
        // this name as objName.
        Load(CardDesignPrefabPath, typeof(GameObject), CardDesignPfName);
    }

    public override void OnLoadedGameObject(GameObject obj, string file, string objName)
    {
        // Base handling runs for every loaded object, and only the overlay prefab gets the extra
        // placement below.
        base.OnLoadedGameObject(obj, file, objName);
        if (objName == CardDesignPfName)
        {
            // The loaded object itself goes to the first normal slot. It and each clone get an
            // identity local transform under the slot's first child, so they sit at that child's
            // origin with no scale or rotation of their own.
            obj.transform.SetParent(NormalBrowseCard[0].transform.GetChild(0));
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;

            GameObject goSupport = UnityEngine.Object.Instantiate(obj) as GameObject;
            // Instantiate appends "(Clone)" to the name, so the name is restored; showDescrib only
            // finds overlays named exactly CardDesignPfName.
            goSupport.name = CardDesignPfName;
            goSupport.transform.SetParent(SupportBrowseCard[0].transform.GetChild(0));
            goSupport.transform.localScale = Vector3.one;
            goSupport.transform.localPosition = Vector3.zero;
            goSupport.transform.localRotation = Quaternion.identity;

            GameObject goSkill = UnityEngine.Object.Instantiate(obj) as GameObject;
            goSkill.name = CardDesignPfName;
            goSkill.transform.SetParent(SkillBrowseCard[0].transform.GetChild(0));
            goSkill.transform.localScale = Vector3.one;
            goSkill.transform.localPosition = Vector3.zero;
            goSkill.transform.localRotation = Quaternion.identity;

            // Slots 1 and 4 get clones only in the normal and support arrays; the skill array gets
            // an overlay at index 0 alone.
            GameObject go3 = UnityEngine.Object.Instantiate(obj) as GameObject;
            go3.name = CardDesignPfName;
            go3.transform.SetParent(NormalBrowseCard[1].transform.GetChild(0));
            go3.transform.localScale = Vector3.one;
            go3.transform.localPosition = Vector3.zero;
            go3.transform.localRotation = Quaternion.identity;

            GameObject go4 = UnityEngine.Object.Instantiate(obj) as GameObject;
            go4.name = CardDesignPfName;
            go4.transform.SetParent(SupportBrowseCard[1].transform.GetChild(0));
            go4.transform.localScale = Vector3.one;
            go4.transform.localPosition = Vector3.zero;
            go4.transform.localRotation = Quaternion.identity;

            GameObject go5 = UnityEngine.Object.Instantiate(obj) as GameObject;
            go5.name = CardDesignPfName;
            go5.transform.SetParent(NormalBrowseCard[4].transform.GetChild(0));
            go5.transform.localScale = Vector3.one;
            go5.transform.localPosition = Vector3.zero;
            go5.transform.localRotation = Quaternion.identity;

            GameObject go6 = UnityEngine.Object.Instantiate(obj) as GameObject;
            go6.name = CardDesignPfName;
            go6.transform.SetParent(SupportBrowseCard[4].transform.GetChild(0));
            go6.transform.localScale = Vector3.one;
            go6.transform.localPosition = Vector3.zero;
            go6.transform.localRotation = Quaternion.identity;



            // Sets the layer on the direct children of tr only; tr itself and deeper descendants
            // keep their layers.
            Action<Transform, int> fur = (tr, l) =>
            {
                for (int i = 0; i < tr.childCount; ++i)
                {
                    Transform childTran = tr.GetChild(i);

                    childTran.gameObject.layer = l;

                }
            };
            // All seven instances, the original and six clones, get the same layer, looked up by
            // name; LayerMask.NameToLayer gives -1 when the layer does not exist.
            fur(obj.transform, LayerMask.NameToLayer("Front3dLayer"));
            fur(goSupport.transform, LayerMask.NameToLayer("Front3dLayer"));
            fur(goSkill.transform, LayerMask.NameToLayer("Front3dLayer"));
            fur(go3.transform, LayerMask.NameToLayer("Front3dLayer"));
            fur(go4.transform, LayerMask.NameToLayer("Front3dLayer"));
            fur(go5.transform, LayerMask.NameToLayer("Front3dLayer"));
            fur(go6.transform, LayerMask.NameToLayer("Front3dLayer"));


        }
    }


    protected override void setCardMesh(uint tid, Transform browswCardTr, CardTable cardConfig)
    { 
        // The base sets up the card first, then the overlay texts are rewritten from the same
        // cardConfig.
        base.setCardMesh(tid,browswCardTr, cardConfig);
        showDescrib(browswCardTr, cardConfig);
    }

    protected override void setCardMesh(Transform browswCardTr, CardTable cardConfig)
    {
        base.setCardMesh(browswCardTr,cardConfig);
        showDescrib(browswCardTr, cardConfig);
    }

    /// <summary>
    /// Writes the race text and the description wrapped every eight characters, both at render
    /// queue 2303, then hides Ui_Mask. Ui_Race is optional, but Ui_Describe and Ui_Mask must exist
    /// under the overlay.
    /// </summary>
    protected void showDescrib(Transform browswCardTr, CardTable cardConfig)
    {
        Transform tRace = browswCardTr.Find(CardDesignPfName + "/Ui_Race");
        if (tRace != null)
        {
            tRace.GetComponent<TextMesh>().text = CardDesignMesh.ConvertRaceToString(cardConfig.m_iRace);
            // The material property returns this renderer's own instance, so the queue change
            // affects only this text.
            Material mat = tRace.GetComponent<MeshRenderer>().material;
            mat.renderQueue = 2303;
        }
        int num = 0;
        string content = string.Empty;
        string str = Utils.GetLanguageContent(cardConfig.m_iDec);
        // Example: a 20-character description becomes chunks of 8, 8 and 4 joined by two newlines,
        // with none after the last chunk; an empty description leaves content empty.
        while (num < str.Length)
        {
            int length = Math.Min(8, str.Length - num);
            content += str.Substring(num, length);
            if (num + length < str.Length)
                content += '\n';
            num += length;
        }
        Transform tDescrib = browswCardTr.Find(CardDesignPfName + "/Ui_Describe");
        tDescrib.GetComponent<TextMesh>().text = content;
        tDescrib.GetComponent<MeshRenderer>().material.renderQueue = 2303;

        GameObject goMask = browswCardTr.Find(CardDesignPfName + "/Ui_Mask").gameObject;
        goMask.SetActive(false);
    }
}
