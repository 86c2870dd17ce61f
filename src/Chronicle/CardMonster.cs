/*
 * A character that stores a card id and, after base handling of a loaded object, calls initAnim,
 * traversalGo and UpdateReflection in that order.
 */
using UnityEngine;

namespace Chronicle
{
    public class CardMonster : Character
    {
        public int CardGid
        {
            get;
            set;
        }

        public void Start()
        {

        }

        protected override void handleLoadedGameObject(GameObject obj, string objName)
        {
            base.handleLoadedGameObject(obj, objName);
            initAnim(obj);
            traversalGo(obj);
            UpdateReflection();
        }
    }
}
