/*
 * Adds the card-design overlay, with its race text, wrapped description and hidden mask, to a card
 * mesh. initCardPrefab adds one to the pending resource count. When the object named
 * CardMeshPfName is handled, handleLoadedGameObject requests the overlay prefab. When the overlay
 * arrives, it lowers the count, parents the overlay under CardObj and fills the texts from the
 * CardTable entry for Tid. Both text materials are kept so that updateDepth can hold them three
 * queue steps above the card's render queue.
 */
using UnityEngine;
using System;
 

public class CardDesignMesh : CardMesh
{
    /// <summary>
    /// Only handleLoadedGameObject compares against this name when the overlay arrives.
    /// </summary>
    protected const string CardDesignPfName = "CardDesign";
    protected const string CardDesignPrefabPath = "Char/prefab/Ui_Desgin_KaPai.prefab";

    /// <summary>
    /// Instances of the race and description text materials; they stay null until the overlay has
    /// loaded.
    /// </summary>
    protected Material m_CardRaceMat;
    protected Material m_CardDescribMat;

    protected override void initCardPrefab(uint tid)
    {
        base.initCardPrefab(tid);
        // Counts the overlay, which is requested later from handleLoadedGameObject; the matching
        // decrement happens when it arrives.
        ++m_CountOfResourceToLoad; 


    }

    /// <summary>
    /// Maps an ECardRace value to its fixed display string; any value not listed returns
    /// string.Empty, leaving the race text blank.
    /// </summary>
    public static string ConvertRaceToString(int race)
    {
        switch (race)
        {
            case (int)ECardRace.Horde: 
                return "骨偶";
            case (int)ECardRace.Horal:
                return "血族";
            case (int)ECardRace.Potion: 
                return "药水";
            case (int)ECardRace.Daemon:          
                return "恶魔";
            case (int)ECardRace.Beast: 
                return "野兽";
            case (int)ECardRace.Spell:
                return "法术";
            case (int)ECardRace.Equip:
                return "武器";
            case (int)ECardRace.Ally:
                return "盟友";
            case (int)ECardRace.Pirate:
                return "海盗";
            case (int)ECardRace.KelInsect:
                return "凯尔虫族";
            case (int)ECardRace.Goblin:
                return "地精";
            case (int)ECardRace.Ogre:
                return "食人魔";
            case (int)ECardRace.Boat:
                return "船";
            case (int)ECardRace.Position:
                return "地点";
            case (int)ECardRace.Act:
                return "行动";
            case (int)ECardRace.Task:
                return "任务";
            case (int)ECardRace.ZhaFlame:
                return "兹哈炎族";
            case (int)ECardRace.Dragon:
                return "龙";
            case (int)ECardRace.Troll:
                return "巨魔";
            case (int)ECardRace.SpiritBeast:
                return "灵兽";
            case (int)ECardRace.Giant:
                return "巨人";
            case (int)ECardRace.Orc:
                return "兽人";
            case (int)ECardRace.Malajateg:
                return "马嘉拉特";
            default:
                return string.Empty;
        }
    }

    protected override void handleLoadedGameObject(GameObject obj, string objName)
    {
        base.handleLoadedGameObject(obj, objName);


        switch (objName)
        {
            case CardMeshPfName:
                {
                    // The overlay is requested only after base has handled the object named
                    // CardMeshPfName, so the two loads happen in sequence.
                    Load(CardDesignPrefabPath, typeof(GameObject), CardDesignPfName);
                }
                break;
            case CardDesignPfName:
                {
                    --m_CountOfResourceToLoad;  
                    // Local position and rotation are reset under CardObj; scale is left as
                    // loaded.
                    obj.transform.SetParent(CardObj.transform); 
                    
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localRotation = Quaternion.identity;

                    // CardTable.Get(Tid) must return an entry, since its race and description key
                    // fill both texts.
                    CardTable cardConfig = CardTable.Get(Tid);

                    GameObject go = obj.transform.Find("Ui_Race").gameObject; 
                    go.GetComponent<TextMesh>().text = ConvertRaceToString(cardConfig.m_iRace);
                    m_CardRaceMat = go.GetComponent<MeshRenderer>().material;
                    // Three steps above the card's own queue; updateDepth reapplies the same
                    // offset whenever the card's depth changes.
                    m_CardRaceMat.renderQueue = m_CardRenderQueue+3;

                    // Same eight-character wrapping as the browse manager: 17 characters become
                    // lines of 8, 8 and 1.
                    int num = 0;
                    string content = string.Empty;
                    string strCardName = Utils.GetLanguageContent(cardConfig.m_iDec);
                    while (num < strCardName.Length)
                    {
                        int length = Math.Min(8, strCardName.Length - num);
                        content += strCardName.Substring(num, length);
                        if (num + length < strCardName.Length)
                            content += '\n';
                        num += length;
                    }


                    go = obj.transform.Find("Ui_Describe").gameObject;
                    TextMesh ttt = go.GetComponent<TextMesh>();
                    ttt.text = content;
                    m_CardDescribMat = go.GetComponent<MeshRenderer>().material;
                    m_CardDescribMat.renderQueue = m_CardRenderQueue + 3;

                    go = obj.transform.Find("Ui_Mask").gameObject;
                    go.SetActive(false);
                   

                   

                }
                break;
        }
    }

    protected override void updateDepth()
    {
        base.updateDepth();
        // Unity's bool conversion is false for a null or destroyed material, so nothing is touched
        // before the overlay has loaded.
        if (m_CardRaceMat)
        {
            m_CardRaceMat.renderQueue = m_CardRenderQueue + 3;
        }
        if (m_CardDescribMat)
        {
            m_CardDescribMat.renderQueue = m_CardRenderQueue + 3;
        }

    }
}
