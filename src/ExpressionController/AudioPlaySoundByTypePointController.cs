/*
 * Plays a hit sound chosen by pairing one unit's attack type with another unit's hit type. The
 * point's IsPlayer flag sets the roles: when set, the expression's attacker strikes the enemy at
 * TargetIndex, and when clear the two are swapped. Each unit's type string comes from CardTable
 * for indices below 10000 and from HeroTable otherwise, keyed by the Character's Tid. IsValid runs
 * these lookups when the line starts so the point can be dropped early. Execute repeats them when
 * the point's frame arrives, because that happens later than the start.
 */
using System;
using Helper;
using ResData;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace ExpressionController
{
    /// <summary>
    ///  播放通过类型判断 受击方和攻击方是单位音效
    /// </summary>
    public class AudioPlaySoundByTypePointController : BasePointController
    {
        /// <summary>
        /// Typed view of the point data, set by an as-cast in the constructor, so it is null when
        /// the data is another point type.
        /// </summary>
        private AudioPlaySoundByTypePoint m_point;

        public AudioPlaySoundByTypePointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = _data as AudioPlaySoundByTypePoint;
        }

        public override bool IsValid()
        {
            // With IsPlayer true the attacker is the expression's attacker and the target is enemy
            // TargetIndex; with false the two swap. GetEnemy yields uint.MaxValue for an index
            // past the end of the target list.
            uint attackerIndex = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            uint targetIndex   = !m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);


            GameObject objAttacker = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(attackerIndex);
            if (null == objAttacker)
            {
                return false;
            }
            GameObject objTarget = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(targetIndex);
            if (null == objTarget)
            {
                return false;
            }

            Character attacker = objAttacker.GetComponent<Character>();
            Character target   = objTarget.GetComponent<Character>();

            string attackerType = string.Empty;
            string beAttackType = string.Empty;

            // The index range picks the table: for example, attacker index 42 reads CardTable and
            // 10005 reads HeroTable. A missing row makes the point invalid.
            if (attackerIndex < 10000)
            {
                CardTable card = CardTable.Get(attacker.Tid);
                if (card == null) { return false; }

                attackerType = card.m_sAttackType;
            }
            else
            {
                HeroTable hero = HeroTable.Get(attacker.Tid);
                if (hero == null) { return false; }

                attackerType = hero.m_sAttackType;
            }

            // From the target only the hit type is read, while the attacker supplies its attack
            // type; the two strings become the sound lookup key in Execute.
            if (targetIndex < 10000)
            {
                CardTable card = CardTable.Get(target.Tid);
                if (card == null) { return false; }

                beAttackType = card.m_sHitType;

            }
            else
            {
                HeroTable hero = HeroTable.Get(target.Tid);
                if (hero == null) { return false; }

                beAttackType = hero.m_sHitType;
            }

            // The HitSETable lookup needs both strings, so an empty one rejects the point.
            if (string.IsNullOrEmpty(attackerType) || string.IsNullOrEmpty(beAttackType))
            {
                return false;
            }

            // With every check passed, the base rule decides, and in BasePointController it
            // accepts.
            return base.IsValid();
        }

        protected override void Execute()
        {
            // Role resolution is the same as in IsValid, repeated because Execute runs at the
            // point's Time, frames after the validity check made at line start.
            uint attackerIndex = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            uint targetIndex = !m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);


            GameObject objAttacker = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(attackerIndex);
            // Every failure path calls Stop so the point reaches eEnd and stops keeping its line
            // playing.
            if (null == objAttacker)
            {
                Stop();
                return;
            }
            GameObject objTarget = Singleton<CharacterMgr>.GetInstance().GetCharacterGameObject(targetIndex);
            if (null == objTarget)
            {
                Stop();
                return;
            }

            Character attacker = objAttacker.GetComponent<Character>();
            Character target = objTarget.GetComponent<Character>();

            string attackerType = string.Empty;
            string beAttackType = string.Empty;

            if (attackerIndex < 10000)
            {
                CardTable card = CardTable.Get(attacker.Tid);
                if (card == null) { Stop(); return; }

                attackerType = card.m_sAttackType;
            }
            else
            {
                HeroTable hero = HeroTable.Get(attacker.Tid);
                if (hero == null) { Stop(); return; }

                attackerType = hero.m_sAttackType;
            }

            if (targetIndex < 10000)
            {
                CardTable card = CardTable.Get(target.Tid);
                if (card == null) { Stop(); return; }

                beAttackType = card.m_sHitType;

            }
            else
            {
                HeroTable hero = HeroTable.Get(target.Tid);
                if (hero == null) { Stop(); return; }

                beAttackType = hero.m_sHitType;
            }

            if (string.IsNullOrEmpty(attackerType) || string.IsNullOrEmpty(beAttackType))
            {
                Stop();
                return;
            }

            // HitSETable maps the (attack type, hit type) pair to a value, which is converted to
            // the uint sound id that AudioManager takes.
            uint id = System.Convert.ToUInt32(HitSETable.GetValue(attackerType, beAttackType));

            // The parameter stored under key 999999 carries the IsMy flag passed to AudioManager;
            // with no such entry the flag stays true.
            bool my = true;
            CommandAttribute parameter = m_expController.GetParameter(999999);
            if (parameter != null)
            {
                my = parameter.IsMy;
            }
            SingletonComponent<AudioManager>.GetInstance().PlaySound(id, my);

            // The sound is fired once, so the point ends in the same frame it executes.
            Stop();
        }


    }
}
