/*
 * Updates one displayed stat of a card: the attacker's when IsPlayer is set, otherwise the enemy's
 * at TargetIndex. IsValid needs both the command parameters and the object for that id. Execute
 * picks the stat from Type, where 2 is Hp, 1 is Attack and 9 is coin cost, and any other value
 * changes nothing; the point stops in every path.
 */
using UnityEngine;

namespace ExpressionController
{
    //卡牌变化值Point控件
    public class CardChangeValuePointController : BasePointController
    {
        //卡牌变化值Point 数据
        private CardChangeValuePoint m_point = null;

        public CardChangeValuePointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
            m_point = (CardChangeValuePoint)m_data;
        }

        public override bool IsValid()
        {
            // The target id is chosen the same way in both methods, and the parameters and the
            // object are looked up under that id.
            uint uID = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute parameter = m_expController.GetParameter(uID);
            if (null == parameter)
            {
                return false;
            }
            GameObject cardObj = m_expController.GetObjById(uID);
            if (null == cardObj)
            {
                return false;
            }
            return base.IsValid();
        }

        protected override void Execute()
        {
            uint uID = m_point.IsPlayer ? m_expController.GetAttacker() : m_expController.GetEnemy(m_point.TargetIndex);
            CommandAttribute parameter = m_expController.GetParameter(uID);
            if (null != parameter)
            {
                GameObject cardObj = m_expController.GetObjById(uID);
                if (null == cardObj)
                {
                    Stop();
                    return;
                }
                // With a CardMesh, the parameter value is added to the number currently shown; for
                // example Hp 5 plus a parameter Hp of -2 shows 3.
                CardMesh mesh = cardObj.GetComponentInChildren<CardMesh>();
                if (mesh != null)
                {
                    switch (m_point.Type)
                    {
                        case 2:
                            mesh.SetCardValue(ECardValueType.EHp, mesh.GetCardValue(ECardValueType.EHp) + parameter.Hp);
                            break;
                        case 1:
                            mesh.SetCardValue(ECardValueType.EAttack, mesh.GetCardValue(ECardValueType.EAttack) + parameter.Attack);
                            break;
                        case 9:
                            mesh.SetCardValue(ECardValueType.ENeedCoin, mesh.GetCardValue(ECardValueType.ENeedCoin) + parameter.Coin);
                            break;
                    }
                }
                else
                {
                    // Without a CardMesh, the raw parameter value is passed to the Lua function
                    // GameShowMode.SetCardPropertyValue together with the id and stat type; it is
                    // not added to anything here.
                    switch (m_point.Type)
                    {
                        case 2:
                            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SetCardPropertyValue", uID, ECardValueType.EHp, parameter.Hp);
                            break;
                        case 1:
                            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SetCardPropertyValue", uID, ECardValueType.EAttack, parameter.Attack);
                            break;
                        case 9:
                            Singleton<LuaManager>.GetInstance().CallFunction("GameShowMode.SetCardPropertyValue", uID, ECardValueType.ENeedCoin, parameter.Coin);
                            break;
                    }
                }
                Stop();
            }
            else
            {
                Stop();
            }
        }
    }
}
