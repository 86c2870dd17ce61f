/*
 * Relays ban-pick animation events to Lua by calling functions by name with no table argument,
 * passing the card index where the handler has one. Two handlers differ: onBanpickToHands finishes
 * the transition in BanPickMgr directly, and onBanpickDisappear calls PickBanStage.BPDisappear;
 * both log through Log.LogZhb first.
 */
using UnityEngine;
using LuaInterface;

namespace Chronicle
{
    public class BanPickEvents : MonoBehaviour
    {
        public void onShowEffect(int index)
        {
            // The index reaches Lua unchanged, so its base and range are whatever BanPickStage
            // expects.
            Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.ShowCardFlyEffect", index);
        }

        public void onShowCard(int index)
        {
            Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.ShowCard", index);
        }

        public void onReplaceEffect(int index)
        {
            Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.ShowReplaceCardFlyEffect", index);
        }

        public void onReplaceCard(int index)
        {
            Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.ShowReplaceCard", index);
        }

        public void onReplaceEnd()
        {
            Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.ShowReplaceCardEnd");
        }

        public void onHideCoin()
        {
            Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.HideCoin");
        }

        public void onShowLastCard()
        {
            Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.ShowLastCard");
        }

        public void onShowLastCardEnd()
        {
            Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.ShowLastCardEnd");
        }

		public void onShowCards(){
			Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.ShowCards");
		}

		public void onShowCardsEnd(){
			Singleton<LuaManager>.GetInstance().CallFunction("BanPickStage.ShowCardsEnd");
		}

		public void onBanpickToHands(){
			Log.LogZhb(" <color=yellow> onBanpickToHands </color>");
			// The hand transition is completed on the C# side; no Lua call is made here.
			BanPickMgr.Instance.FinishTrans();
		}

		public void onBanpickDisappear(){
			Log.LogZhb(" <color=yellow> onBanpickDisappear </color>");
			Singleton<LuaManager>.GetInstance().CallFunction("PickBanStage.BPDisappear");
		}
    }
}
