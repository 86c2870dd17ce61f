/*
 * Moves one card object, owned by the attacker or by a targeted enemy, from a start point to an
 * end point given in percent of the screen. Every method picks the character the same way, by
 * IsPlayer and then TargetIndex. That character's CommandAttribute.Cards list maps CardIndex to
 * the card's object id. IsValid and IsStopLine gate the point, and Execute places the card and
 * starts a TweenLocal move whose completion calls Stop.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

namespace ExpressionController
{
    public class CardMovePointController : BasePointController
    {
        private CardMovePoint m_point;

        public CardMovePointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CardMovePoint)m_data;
        }

        public override bool IsValid()
        {
            // Passes only when the chosen character has parameters and the card id at CardIndex
            // resolves to an object.
            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            CommandAttribute _parameter = m_expController.GetParameter(_charId);
            if (null == _parameter)
            {
                return false;
            }

            List<uint> _cards = _parameter.Cards;
            GameObject _go = m_expController.GetObjById(_cards[m_point.CardIndex]);
            if (null == _go)
            {
                return false;
            }

            return base.IsValid();
        }

        public override bool IsStopLine()
        {
            // TargetIndex is compared with the enemy count even when IsPlayer is set, so a player
            // card point also ends the line when TargetIndex is past the last enemy.
            if (m_point.TargetIndex >= m_expController.GetEnemyCount())
            {
                return true;
            }

            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            CommandAttribute _parameter = m_expController.GetParameter(_charId);
            if (null != _parameter)
            {
                List<uint> _cards = _parameter.Cards;
                // An empty card list or a CardIndex past its end ends the line; when there are no
                // parameters at all, the base class decides.
                if (_cards.Count < 1 
                 || m_point.CardIndex >= _cards.Count)
                {
                    return true;
                }
            }
            return base.IsStopLine();
        }

        protected override void Execute()
        {
            // Out-of-range targets and cards stop the whole expression through
            // m_expController.Stop, while a missing parameter or card object only stops this
            // point.
            if (m_point.TargetIndex >= m_expController.GetEnemyCount()) 
            {
                m_expController.Stop();
                return;
            }

            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            CommandAttribute _parameter = m_expController.GetParameter(_charId);
            if (null == _parameter)
            {
                Debug.LogError("CardMovePoint not found " + _charId);
                Stop();
                return;
            }

            List<uint> _cards = _parameter.Cards;
            if (_cards.Count < 1 
             || m_point.CardIndex >= _cards.Count)
            {
                m_expController.Stop();
                return;
            }
            GameObject _go = m_expController.GetObjById(_cards[m_point.CardIndex]);

            if (null == _go)
            {
                Stop();
                return;
            }
            _go.SetActive(true);

            // From and To values are percentages of the screen: FromX 25 on a 1920-pixel-wide
            // screen gives 0.25 * 1920 = 480 pixels, which GetWorldPosition then turns into a
            // world point at the given Z.
            float _fromX = m_point.FromX / 100f * Screen.width;
            float _fromY = m_point.FromY / 100f * Screen.height;

            float _toX = m_point.ToX / 100f * Screen.width;
            float _toY = m_point.ToY / 100f * Screen.height;

            // With IsSelf the card starts where it already is; otherwise it is first snapped to
            // the From point.
            Vector3 _fromPos = m_point.IsSelf ? _go.transform.position : m_expController.GetWorldPosition(new Vector3(_fromX, _fromY, m_point.FromZ));
            Vector3 _toPosition = m_expController.GetWorldPosition(new Vector3(_toX, _toY, m_point.ToZ));
            // The tween works in local space, so the target is converted into the space of the
            // card's parent; the card must have a parent here.
            _toPosition = _go.transform.parent.InverseTransformPoint(_toPosition);
            if (!m_point.IsSelf)
            {
                _go.transform.localPosition = _go.transform.parent.InverseTransformPoint(_fromPos);
            }
            _go.transform.localScale = Vector3.one;

            TweenLocal _tl = _go.GetComponent<TweenLocal>();
            if (_tl == null)
            {
                _tl = _go.AddComponent<TweenLocal>();
            }
            // The curve is handed to InterV3 only when Speed is zero or negative, and a positive
            // Speed passes a null curve; Stop is the completion callback, so the point ends when
            // the move finishes.
            if (m_point.Speed > 0)
            {
                _tl.InterV3(_go.transform.localPosition, _toPosition, m_point.Speed, Stop, null);
            }
            else
            {
                _tl.InterV3(_go.transform.localPosition, _toPosition, m_point.Speed, Stop, m_point.Curve);
            }
        }

        public override void Stop()
        {
            // Resolves the same card as Execute and makes sure it carries a TweenLocal before the
            // base stop runs.
            uint _charId = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute _parameter = m_expController.GetParameter(_charId);
            if (null != _parameter)
            {
                List<uint> _cards = _parameter.Cards;
                if (_cards.Count > 0 && m_point.CardIndex < _cards.Count)
                {
                    GameObject _go = m_expController.GetObjById(_cards[m_point.CardIndex]);
                    if (null != _go)
                    {
                        TweenLocal _tl = _go.GetComponent<TweenLocal>();
                        if (_tl == null)
                        {
                            _tl = _go.AddComponent<TweenLocal>();
                        }
                    }

                }
            }
            base.Stop();
        }

    }
}
