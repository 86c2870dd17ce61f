using System.Collections;
using LuaInterface;
using UnityEngine;

/// <summary>
/// The three card places of the dungeon screen (children Card1..Card3, each with an Animator) and
/// its Mask, driven from Lua.
/// </summary>
public class UIDungeonsAnchor : MonoBehaviour
{
    public void onSetCard1(Transform card) { setCard(1, card); }
    public void onSetCard2(Transform card) { setCard(2, card); }
    public void onSetCard3(Transform card) { setCard(3, card); }

    public void onPlayAnim1(string anim, LuaTable table, LuaFunction func) { playAnim(1, anim, table, func); }
    public void onPlayAnim2(string anim, LuaTable table, LuaFunction func) { playAnim(2, anim, table, func); }
    public void onPlayAnim3(string anim, LuaTable table, LuaFunction func) { playAnim(3, anim, table, func); }

    public void isShowMask(bool show)
    {
        transform.Find("Mask").gameObject.SetActive(show);
    }

    private void setCard(int index, Transform card)
    {
        card.SetParent(transform.Find("Card" + index));
        card.localPosition = Vector3.zero;
        card.localRotation = Quaternion.identity;
        card.localScale = Vector3.one;
    }

    /// <summary>
    /// func is called with table once the animation has played.
    /// </summary>
    private void playAnim(int index, string anim, LuaTable table, LuaFunction func)
    {
        Animator animator = transform.Find("Card" + index).GetComponent<Animator>();
        animator.Play(anim, 0, 0f);
        StartCoroutine(afterAnim(animator, new LCCB(table, func)));
    }

    private IEnumerator afterAnim(Animator animator, LCCB callBack)
    {
        yield return null;
        yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
        callBack.CallBack();
    }
}
