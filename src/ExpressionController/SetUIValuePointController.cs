/*
 * Checks a configured attribute value on a target and pushes it to the battle display. All three
 * overrides resolve the target gid the same way: the attacker when IsPlayer is set, otherwise the
 * enemy at TargetIndex. The target's CommandAttribute comes from the expression controller.
 * IsValid and IsStopLine test the same conditions with opposite results, so whatever makes IsValid
 * return false makes IsStopLine return true. Execute then routes the value. Gids of 10000 or more
 * go to the Lua function BattleInfo_EnumTable. Lower gids either add onto a CardMesh child's value
 * or go to the Lua function GameShowMode.SetCardPropertyValue.
 */
using System;
using UnityEngine;
using ExpressionController;

namespace ExpressionController
{
    public class SetUIValuePointController : BasePointController
    {
        /// <summary>
        /// Typed view of m_data, cast once in the constructor so every override reads
        /// SetUIValuePoint fields directly. The cast throws InvalidCastException if the data is a
        /// different point type.
        /// </summary>
        private SetUIValuePoint m_point = null;

        public SetUIValuePointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller) : base(_data, _expController, _controller)
        {
            m_point = (SetUIValuePoint)m_data;
        }

        public override bool IsValid()
        {
            // IsStopLine and Execute repeat this exact attacker-or-enemy choice, so all three
            // methods inspect the same object and attribute record.
            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            // With no scene object for the gid there is nothing to show the value on, so the point
            // is invalid before any attribute is read.
            UnityEngine.GameObject go = m_expController.GetObjById(gid);
            if (null == go)
            {
                return false;
            }

            // The attribute record holds the values this point displays; without it no per-type
            // test can run.
            CommandAttribute _attri = m_expController.GetParameter(gid);
            if (_attri == null)
            {
                return false;
            }
            //条件检测
            switch (m_point.Type)
            {
                // Each single-value type is valid only when its value is nonzero. For example,
                // Armor 0 rejects an eArmor point, while Armor 3 breaks out of the switch and
                // leaves the decision to the base check.
                case (int)ExpressionEnum.eType.eArmor:
                    {
                        if (_attri.Armor.Equals(0))
                            return false;
                    }
                    break;
                case (int)ExpressionEnum.eType.eMaxHp:
                    {
                        if (_attri.MaxHp.Equals(0))
                            return false;
                    }
                    break;
                case (int)ExpressionEnum.eType.eAttack:
                    {
                        if (_attri.Attack.Equals(0))
                            return false;
                    }
                    break;
                case (int)ExpressionEnum.eType.eCoin:
                    {
                        if (_attri.Coin.Equals(0))
                            return false;
                    }
                    break;
                case (int)ExpressionEnum.eType.eHp:
                    {
                        if (_attri.Hp.Equals(0))
                            return false;
                    }
                    break;
                case (int)ExpressionEnum.eType.eTmpAttack:
                    {
                        if (_attri.TempAttack.Equals(0))
                            return false;
                        // Temporary attack also needs a gid of 10000 or more, because Execute
                        // forwards it to Lua only for such gids and has no path for lower ones.
                        if (gid < 10000u)
                            return false;
                    }
                    break;
                case (int)ExpressionEnum.eType.eWeaponAndDur:
                    {
                        // At least one weapon value must be nonzero. WeaponAttack 0 with WeaponDur
                        // 2 passes; both 0 rejects the point.
                        if (_attri.WeaponAttack.Equals(0) && _attri.WeaponDur.Equals(0))
                            return false;
                        if (gid < 10000u)
                            return false;
                    }
                    break;
                case (int)ExpressionEnum.eType.eDurable:
                    {
                        // eDurable is rejected unconditionally, whatever the attribute values are.
                        return false;
                    }
                case (int)ExpressionEnum.eType.eNone:
                    {
                        // eNone covers every field at once and is rejected only when all seven
                        // listed fields are zero. MaxHp is not part of this test, so MaxHp 5 with
                        // everything else 0 is still rejected.
                        if (_attri.Coin.Equals(0) && _attri.Hp.Equals(0) && _attri.Attack.Equals(0) && _attri.WeaponDur.Equals(0) && _attri.WeaponAttack.Equals(0) && _attri.Armor.Equals(0) && _attri.TempAttack.Equals(0))
                            return false;
                        if (gid < 10000u)
                        {
                            // For low gids the presence of a CardMesh child decides the next test.
                            // With a mesh, only Hp, Attack and Coin count, so a record holding
                            // just Armor 5 passes the test above but is rejected here.
                            CardMesh _cmptCardMesh = go.GetComponentInChildren<CardMesh>();
                            if (_cmptCardMesh != null)
                            {
                                if (_attri.Hp.Equals(0) && _attri.Attack.Equals(0) && _attri.Coin.Equals(0))
                                    return false;
                            }
                            else
                            {

                                if (m_point.Type != (int)ExpressionEnum.eType.eAttack && m_point.Type != (int)ExpressionEnum.eType.eHp && m_point.Type != (int)ExpressionEnum.eType.eLinkHp)
                                    return false;
                            }
                        }
                    }
                    break;
                // Types without a case here, such as eLinkCoin and eLinkHp, add no condition and
                // go straight to the base check.
                default:
                    break;
            }

            // Every type-specific test has passed, so the base controller's own validity rules
            // make the final decision.
            return base.IsValid();
        }

        /// <summary>
        /// Keep this switch in step with IsValid when adding or changing a type, since the two are
        /// meant to agree case for case.
        /// </summary>
        public override bool IsStopLine()
        {
            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            UnityEngine.GameObject go = m_expController.GetObjById(gid);
            // A missing object or attribute record requests a stop, where IsValid would return
            // false.
            if (null == go)
            {
                return true;
            }
            CommandAttribute _attri = m_expController.GetParameter(gid);
            if (_attri == null)
            {
                return true;
            }
            //条件检测
            switch (m_point.Type)
            {
                case (int)ExpressionEnum.eType.eArmor:
                    {
                        if (_attri.Armor.Equals(0))
                            return true;
                    }
                    break;
                case (int)ExpressionEnum.eType.eMaxHp:
                    {
                        if (_attri.MaxHp.Equals(0))
                            return true;
                    }
                    break;
                case (int)ExpressionEnum.eType.eAttack:
                    {
                        if (_attri.Attack.Equals(0))
                            return true;
                    }
                    break;
                case (int)ExpressionEnum.eType.eCoin:
                    {
                        if (_attri.Coin.Equals(0))
                            return true;
                    }
                    break;
                case (int)ExpressionEnum.eType.eHp:
                    {
                        if (_attri.Hp.Equals(0))
                            return true;
                    }
                    break;
                case (int)ExpressionEnum.eType.eTmpAttack:
                    {
                        // Same two-part test as IsValid: either a zero temporary attack or a gid
                        // below 10000 stops the line.
                        if (_attri.TempAttack.Equals(0))
                            return true;
                        if (gid < 10000u)
                            return true;
                    }
                    break;
                case (int)ExpressionEnum.eType.eWeaponAndDur:
                    {
                        if (_attri.WeaponAttack.Equals(0) && _attri.WeaponDur.Equals(0))
                            return true;
                        if (gid < 10000u)
                            return true;
                    }
                    break;
                case (int)ExpressionEnum.eType.eDurable:
                    {
                        return true;
                    }
                case (int)ExpressionEnum.eType.eNone:
                    {
                        // Same all-zero test as IsValid; a nonzero MaxHp alone does not keep the
                        // line going.
                        if (_attri.Coin.Equals(0) && _attri.Hp.Equals(0) && _attri.Attack.Equals(0) && _attri.WeaponDur.Equals(0) && _attri.WeaponAttack.Equals(0) && _attri.Armor.Equals(0) && _attri.TempAttack.Equals(0))
                            return true;
                        if (gid < 10000u)
                        {
                            // As in IsValid, a low gid with a CardMesh child stops the line when
                            // Hp, Attack and Coin are all zero, even if other fields are nonzero.
                            CardMesh _cmptCardMesh = go.GetComponentInChildren<CardMesh>();
                            if (_cmptCardMesh != null)
                            {
                                if (_attri.Hp.Equals(0) && _attri.Attack.Equals(0) && _attri.Coin.Equals(0))
                                    return true;
                            }
                            else
                            {
                                if (m_point.Type != (int)ExpressionEnum.eType.eAttack && m_point.Type != (int)ExpressionEnum.eType.eHp && m_point.Type != (int)ExpressionEnum.eType.eLinkHp)
                                    return true;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Nothing here required a stop, so the base controller decides.
            return base.IsStopLine();
        }

        /// <summary>
        /// For each type, a zero value calls Stop. Otherwise a gid of 10000 or more sends the value
        /// to BattleInfo_EnumTable tagged with its ECardValueType. For Hp, Attack and Coin, a lower
        /// gid updates the card itself.
        /// </summary>
        protected override void Execute()
        {
            uint gid = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);

            // go is used only by the low-gid branches, which search its children for a CardMesh.
            UnityEngine.GameObject go = m_expController.GetObjById(gid);
            CommandAttribute _attri = m_expController.GetParameter(gid);
            // With no attribute record nothing is displayed, and control falls through to the
            // final Stop.
            if (_attri != null)
            {
                switch (m_point.Type)
                {
                    case (int)ExpressionEnum.eType.eArmor:
                        {
                            // Armor is forwarded only for gids of 10000 or more; lower gids show
                            // nothing for this type.
                            if (_attri.Armor.Equals(0))
                            {
                                Stop();
                            }
                            else if (gid >= 10000u)
                            {
                                // Arguments are the gid, the raw value and the ECardValueType cast
                                // to int. Every BattleInfo_EnumTable call in this method uses that
                                // order.
                                Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.Armor, (int)ECardValueType.EArmor);
                            }
                        }
                        break;
                    case (int)ExpressionEnum.eType.eAttack:
                        {
                            if (_attri.Attack.Equals(0))
                            {
                                Stop();
                            }
                            else
                            {
                                // For low gids with a CardMesh child, the value is added to the
                                // attack already shown: shown 3 plus Attack 2 sets 5. Without a
                                // mesh, the attribute value is handed to
                                // GameShowMode.SetCardPropertyValue, with no addition done here.
                                if (gid < 10000u)
                                {
                                    if (!_attri.Attack.Equals(0))
                                    {
                                        CardMesh _cmptCardMesh = go.GetComponentInChildren<CardMesh>();
                                        if (_cmptCardMesh == null)
                                        {
                                            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SetCardPropertyValue", gid, ECardValueType.EAttack, _attri.Attack);
                                        }
                                        else
                                        {
                                            _cmptCardMesh.SetCardValue(ECardValueType.EAttack, _cmptCardMesh.GetCardValue(ECardValueType.EAttack) + _attri.Attack);
                                        }
                                    }
                                }
                                else
                                {
                                    // High gids report attack under EAttack, the same type the
                                    // mesh path uses.
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.Attack, (int)ECardValueType.EAttack);
                                }
                            }
                        }
                        break;
                    case (int)ExpressionEnum.eType.eCoin:
                        {
                            if (_attri.Coin.Equals(0))
                            {
                                Stop();
                            }
                            else
                            {
                                if (gid < 10000u)
                                {
                                    if (!_attri.Coin.Equals(0))
                                    {
                                        CardMesh _cmptCardMesh = go.GetComponentInChildren<CardMesh>();
                                        if (_cmptCardMesh == null)
                                        {
                                            // Without a mesh, coin goes out as ERCoin. With a
                                            // mesh, it is added onto ENeedCoin instead, so the two
                                            // low-gid paths use different value types for the same
                                            // attribute.
                                            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SetCardPropertyValue", gid, ECardValueType.ERCoin, _attri.Coin);
                                        }
                                        else
                                        {
                                            _cmptCardMesh.SetCardValue(ECardValueType.ENeedCoin, _cmptCardMesh.GetCardValue(ECardValueType.ENeedCoin) + _attri.Coin);
                                        }
                                    }
                                }
                                else
                                {
                                    // High gids report coin under ECoin, a third value type for
                                    // the same attribute.
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.Coin, (int)ECardValueType.ECoin);
                                }
                            }
                        }
                        break;
                    case (int)ExpressionEnum.eType.eHp:
                        {
                            if (_attri.Hp.Equals(0))
                            {
                                Stop();
                            }
                            else
                            {
                                if (gid < 10000u)
                                {
                                    if (!_attri.Hp.Equals(0))
                                    {
                                        CardMesh _cmptCardMesh = go.GetComponentInChildren<CardMesh>();
                                        if (_cmptCardMesh == null)
                                        {
                                            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SetCardPropertyValue", gid, ECardValueType.EHp, _attri.Hp);
                                        }
                                        else
                                        {
                                            // The value is added, not replaced: a mesh showing 4
                                            // with Hp 2 becomes 6.
                                            _cmptCardMesh.SetCardValue(ECardValueType.EHp, _cmptCardMesh.GetCardValue(ECardValueType.EHp) + _attri.Hp);
                                        }
                                    }
                                }
                                else
                                {
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.Hp, (int)ECardValueType.EHp);
                                }
                            }
                        }
                        break;
                    case (int)ExpressionEnum.eType.eTmpAttack:
                        {
                            if (_attri.TempAttack.Equals(0))
                            {
                                Stop();
                            }
                            else
                            {
                                // Temporary attack has no low-gid display path; for those gids
                                // only the final Stop runs.
                                if (gid >= 10000u)
                                {
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.TempAttack, (int)ECardValueType.ETempAttack);
                                }
                            }
                        }
                        break;
                    case (int)ExpressionEnum.eType.eMaxHp:
                        {
                            if (_attri.MaxHp.Equals(0))
                            {
                                Stop();
                            }
                            else
                            {
                                // MaxHp likewise reaches Lua only for gids of 10000 or more.
                                if (gid >= 10000u)
                                {
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.MaxHp, (int)ECardValueType.EMaxHp);
                                }
                            }
                        }
                        break;
                    case (int)ExpressionEnum.eType.eWeaponAndDur:
                        {
                            // Both weapon values are sent whenever they are not both zero, even if
                            // one of them is zero.
                            if (_attri.WeaponAttack.Equals(0) && _attri.WeaponDur.Equals(0))
                            {
                                Stop();
                            }
                            else
                            {
                                if (gid >= 10000u)
                                {
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.WeaponAttack, (int)ECardValueType.EWeaponAttack);
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.WeaponDur, (int)ECardValueType.EWeaponDur);
                                }
                            }
                        }
                        break;
                    case (int)ExpressionEnum.eType.eDurable:
                        {
                            // eDurable only tests durability for zero and displays nothing either
                            // way; the trailing Stop ends the point in both cases.
                            if (_attri.WeaponDur.Equals(0))
                            {
                                Stop();
                            }
                        }
                        break;
                    case (int)ExpressionEnum.eType.eNone:
                        {
                            // eNone shows every attribute at once and stops early only when all
                            // seven listed fields are zero.
                            if (_attri.Coin.Equals(0) && _attri.Hp.Equals(0) && _attri.Attack.Equals(0) && _attri.WeaponDur.Equals(0) && _attri.WeaponAttack.Equals(0) && _attri.Armor.Equals(0) && _attri.TempAttack.Equals(0))
                            {
                                Stop();
                            }
                            else
                            {
                                if (gid >= 10000u)
                                {
                                    // High gids get one BattleInfo_EnumTable call per field, eight
                                    // in all. This includes fields that are zero and MaxHp, which
                                    // the zero test above ignores.
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.Coin, (int)ECardValueType.ECoin);
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.Attack, (int)ECardValueType.EAttack);
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.Hp, (int)ECardValueType.EHp);
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.WeaponAttack, (int)ECardValueType.EWeaponAttack);
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.WeaponDur, (int)ECardValueType.EWeaponDur);
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.Armor, (int)ECardValueType.EArmor);
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.TempAttack, (int)ECardValueType.ETempAttack);
                                    Singleton<LuaManager>.GetInstance().CallFunction("BattleInfo_EnumTable", gid, _attri.MaxHp, (int)ECardValueType.EMaxHp);
                                }
                                else
                                {
                                    // Low gids with a CardMesh apply only the first nonzero of Hp,
                                    // Attack and Coin, in that order. For example, Hp 0, Attack 2,
                                    // Coin 1 adds 2 to attack and leaves the coin unchanged.
                                    CardMesh _cmptCardMesh = go.GetComponentInChildren<CardMesh>();
                                    if (_cmptCardMesh != null)
                                    {
                                        if (!_attri.Hp.Equals(0))
                                        {
                                            _cmptCardMesh.SetCardValue(ECardValueType.EHp, _cmptCardMesh.GetCardValue(ECardValueType.EHp) + _attri.Hp);
                                        }
                                        else if (!_attri.Attack.Equals(0))
                                        {
                                            _cmptCardMesh.SetCardValue(ECardValueType.EAttack, _cmptCardMesh.GetCardValue(ECardValueType.EAttack) + _attri.Attack);
                                        }
                                        else if (!_attri.Coin.Equals(0))
                                        {
                                            _cmptCardMesh.SetCardValue(ECardValueType.ENeedCoin, _cmptCardMesh.GetCardValue(ECardValueType.ENeedCoin) + _attri.Coin);
                                        }
                                    }
                                    else
                                    {
                                        switch (m_point.Type)
                                        {
                                            case (int)ExpressionEnum.eType.eAttack:
                                                {
                                                    Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SetCardPropertyValue", gid, ECardValueType.EHp, _attri.Hp);
                                                }
                                                break;
                                            case (int)ExpressionEnum.eType.eHp:
                                                {
                                                    Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SetCardPropertyValue", gid, ECardValueType.EAttack, _attri.Attack);
                                                }
                                                break;
                                            case (int)ExpressionEnum.eType.eLinkHp:
                                                {
                                                    Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SetCardPropertyValue", gid, ECardValueType.ERCoin, _attri.Coin);
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            // Every path ends here, so the point completes within this call. Stop may already have
            // run in a zero-value branch above.
            Stop();

        }
    }

}
