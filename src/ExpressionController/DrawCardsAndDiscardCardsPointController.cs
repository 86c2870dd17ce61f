/*
 * Plays a card animation for the attacker's card at CardIndex and dispatches a card-count event to
 * Lua. Execute loads a player or enemy animation prefab through EffectManager. Its load callback
 * attaches the prefab under the UI root, wires the AnimationFunction callbacks, saves the card's
 * parent, local pose and active state, moves the card into the animator and plays the clip chosen
 * by Type. Stop puts the card back from those saved fields and destroys the prefab, so it depends
 * on the callback having run first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ExpressionController
{
    public class DrawCardsAndDiscardCardsPointController : BasePointController
    {
        private DrawCardsAndDiscardCardsPoint m_point;

        private GameObject m_anim;
        /// <summary>
        /// Card state captured in the load callback and restored by Stop: parent, local position,
        /// rotation, scale and whether the card was active.
        /// </summary>
        private Transform m_oldParent;
        private Vector3 m_oldPosition;
        private Quaternion m_oldRatation;
        private Vector3 m_oldScale;

        private bool m_isActive;

        public DrawCardsAndDiscardCardsPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) : base(_data, _expController, _controller)
        {
            m_point = (DrawCardsAndDiscardCardsPoint)m_data;
        }

        public override bool IsValid()
        {
            uint _charId = m_expController.GetAttacker();
            CommandAttribute _parameter = m_expController.GetParameter(_charId);
            if (null == _parameter)
            {
                return false;
            }

            List<uint> _cards = _parameter.Cards;
            // Valid only when the attacker has parameters and CardIndex is inside the card list,
            // so with three cards only CardIndex 0 to 2 pass; TargetIndex and IsPlayer play no
            // part in choosing the card.
            if (_cards.Count <= m_point.CardIndex)
            {
                return false;
            }

            return base.IsValid();
        }

        public override bool IsStopLine()
        {
            // The line ends when TargetIndex is at or past the enemy count, even though the card
            // always comes from the attacker.
            if (m_point.TargetIndex >= m_expController.GetEnemyCount())
            {
                return true;
            }

            uint _charId = m_expController.GetAttacker();

            CommandAttribute _parameter = m_expController.GetParameter(_charId);
            if (null != _parameter)
            {
                List<uint> _cards = _parameter.Cards;
                // An empty list, an out-of-range index or a card id with no object also ends the
                // line; when there are no parameters, the base class decides.
                if (_cards.Count < 1 || m_point.CardIndex >= _cards.Count)
                {
                    return true;
                }
                GameObject _go = m_expController.GetObjById(_cards[m_point.CardIndex]);
                if (null == _go)
                {
                    return true;
                }
            }
            return base.IsStopLine();
        }

        protected override void Execute()
        {
            // Types 1, 2, 5, 6 and 10 use the player prefab and name, and every other value uses
            // the enemy ones.
            bool _isSelf = m_point.Type == 1 || m_point.Type == 2 || m_point.Type == 10 || m_point.Type == 5 || m_point.Type == 6;

            uint _charId = m_expController.GetAttacker();
            CommandAttribute _parameter = m_expController.GetParameter(_charId);
            List<uint> _cards = _parameter.Cards;
            GameObject _go = m_expController.GetObjById(_cards[m_point.CardIndex]);

            // The callback configures m_anim, the object Load returned, rather than its obj
            // argument.
            m_anim = SingletonComponent<EffectManager>.GetInstance().Load(null, _isSelf ? m_point.m_playerAnim : m_point.m_enemyAnim,
                     _isSelf ? "Card_PlayerAnim" : "Card_EnemyAnim", (GameObject obj) =>
                {
                    // The prefab goes under the grandparent of the view layer, with an identity
                    // local pose, and is moved to the first sibling slot.
                    m_anim.transform.SetParent(UIRoot.GetViewLayer().parent.parent);
                    m_anim.transform.localPosition = Vector3.zero;
                    m_anim.transform.localRotation = Quaternion.identity;
                    m_anim.transform.localScale = Vector3.one;
                    m_anim.transform.SetAsFirstSibling();

                    Animator _anim = m_anim.GetComponentInChildren<Animator>();

                    // The animator must carry an AnimationFunction: its finish hook stops this
                    // point and its card hook hides the card.
                    AnimationFunction _func = _anim.GetComponent<AnimationFunction>();
                    _func.m_finishedFunc = Stop;
                    _func.m_cardPlayDestoryFunc = _cardPlayDestory;

                    // set parent
                    m_oldParent = _go.transform.parent;
                    // These values are saved before reparenting so Stop can restore the exact
                    // local pose; the card then follows the animator on the UI layer at Scale,
                    // with its card effect hidden.
                    m_oldPosition = _go.transform.localPosition;
                    m_oldRatation = _go.transform.localRotation;
                    m_oldScale = _go.transform.localScale;
                    m_isActive = _go.activeSelf;

                    _go.transform.SetParent(_anim.transform);
                    ShiftLayer.SetLayer(_go, LayerMask.NameToLayer("UI"));
                    _go.transform.localPosition = Vector3.zero;
                    _go.transform.localRotation = Quaternion.identity;
                    _go.transform.localScale = new Vector3(m_point.Scale, m_point.Scale, m_point.Scale);
                    CardMesh _cm = _go.GetComponent<CardMesh>();
                    _cm.SetCardEffectVisible(false);
                    _go.SetActive(true);

                    LuaInterface.LuaTable _dataTable = SingletonComponent<ExpressionManager>.GetInstance().LuaTable;
                    // Types 1 to 4 and 5 to 10 sit in two separate if chains, so each Type matches
                    // at most one branch. The event name selects the self or enemy count and
                    // deltaCount is +1, -1 or 0, so Type 2 sends AddSelfCardCount with -1 and Type
                    // 7 sends AddEnemyCardCount with 0.
                    if (m_point.Type == 1)
                    {
                        Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.CSPlayCardChat");
                        // 我方 摸牌
                        _anim.Play("FX_Card_PlayerMoiPai_Anim");
                        _dataTable["name"] = "AddSelfCardCount";
                        _dataTable["deltaCount"] = 1;
                    }
                    else if (m_point.Type == 2)
                    {
                        _anim.Play("FX_Card_PlayerQiPai_Anim");
                        _dataTable["name"] = "AddSelfCardCount";
                        _dataTable["deltaCount"] = -1;
                    }
                    else if (m_point.Type == 3)
                    {
                        _anim.Play("FX_Card_EnemyMoPai_Anim");
                        _dataTable["name"] = "AddEnemyCardCount";
                        _dataTable["deltaCount"] = 1;
                    }
                    else if (m_point.Type == 4)
                    {
                        _anim.Play("FX_Card_EnemyQiPai_Anim");
                        _dataTable["name"] = "AddEnemyCardCount";
                        _dataTable["deltaCount"] = -1;
                    }

                    if (m_point.Type == 5)
                    {
                        _anim.Play("FX_Card_PlayerChouPaiDaoPaiKu_Anim");
                        _dataTable["name"] = "AddSelfCardCount";
                        _dataTable["deltaCount"] = 0;
                    }
                    else if (m_point.Type == 6)
                    {
                        _anim.Play("FX_Card_PlayerPaiKu_QiPai_Anim");
                        _dataTable["name"] = "AddSelfCardCount";
                        _dataTable["deltaCount"] = 0;
                    }
                    else if (m_point.Type == 7)
                    {
                        _anim.Play("FX_Card_EnemyChouPaiDaoPaiKu_Anim");
                        _dataTable["name"] = "AddEnemyCardCount";
                        _dataTable["deltaCount"] = 0;
                    }
                    else if (m_point.Type == 8)
                    {
                        _anim.Play("FX_Card_EnemyPaiKu_QiPai_Anim");
                        _dataTable["name"] = "AddEnemyCardCount";
                        _dataTable["deltaCount"] = 0;
                    }
                    else if (m_point.Type == 9)
                    {
                        _anim.Play("FX_Card_EnemyTeShuMoPai_Anim");
                        _dataTable["name"] = "AddEnemyCardCount";
                        _dataTable["deltaCount"] = 1;
                    }
                    else if (m_point.Type == 10)
                    {
                        _anim.Play("FX_Card_PlayerTeShuMoPai_Anim");
                        _dataTable["name"] = "AddSelfCardCount";
                        _dataTable["deltaCount"] = 1;
                    }

                    // The table comes from ExpressionManager and is filled in place before each
                    // dispatch; a Type outside 1 to 10 plays no clip and sends the table with the
                    // fields it already held.
                    Singleton<LuaManager>.GetInstance().CallFunction("ModuleContext.dispatchEvent", Singleton<LuaManager>.GetInstance().GetLuaTable("ModuleContext", true), _dataTable);
                });
        }

        public override void Stop()
        {
            bool _isSelf = m_point.Type == 1 || m_point.Type == 2;
            uint _charId = m_expController.GetAttacker();
            CommandAttribute _parameter = m_expController.GetParameter(_charId);
            if (null != _parameter)
            {
                List<uint> _cards = _parameter.Cards;
                if (null != _cards)
                {
                    // The card is restored only if the attacker's list still holds CardIndex and
                    // the card object exists; it goes back to the Card layer, its card effect is
                    // shown again and its saved active state is reapplied.
                    if (_cards.Count > m_point.CardIndex)
                    {
                        GameObject _go = m_expController.GetObjById(_cards[m_point.CardIndex]);
                        if (null != _go)
                        {
                            _go.transform.SetParent(m_oldParent);
                            ShiftLayer.SetLayer(_go, LayerMask.NameToLayer("Card"));
                            _go.transform.localPosition = m_oldPosition;
                            _go.transform.localRotation = m_oldRatation;
                            _go.transform.localScale = m_oldScale;
                            CardMesh _cm = _go.GetComponent<CardMesh>();
                            _cm.SetCardEffectVisible(true);
                            _go.SetActive(m_isActive);
                        }
                    }
                }
            }
            // Destory runs after base.Stop, so the animation prefab is removed whether or not the
            // card could be restored.
            base.Stop();
            Destory();
        }

        public override void Destory()
        {
            if (null != m_anim)
            {
                GameObject.Destroy(m_anim);
            }
        }

        /// <summary>
        /// Called by the animation's card hook to hide the card while the prefab keeps playing; it
        /// returns early only when the attacker has no parameters.
        /// </summary>
        private void _cardPlayDestory()
        {
            uint _charId = m_expController.GetAttacker();
            CommandAttribute _parameter = m_expController.GetParameter(_charId);
            if (null == _parameter)
            {
                return;
            }

            List<uint> _cards = _parameter.Cards;
            GameObject _go = m_expController.GetObjById(_cards[m_point.CardIndex]);
            _go.SetActive(false);
        }
    }

}
