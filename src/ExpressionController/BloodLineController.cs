/*
 * Line controller that owns one optional GameObject, assigned from outside through Obj, and
 * destroys it when the line is torn down through Destory; with nothing assigned, Destory does
 * nothing.
 */
using UnityEngine;

namespace ExpressionController
{
    //血条Line控件
    public class BloodLineController : BaseLineController
    {
        //血条物体
        private GameObject m_gameObject = null;

        public BloodLineController(BaseLine _data, BaseExpressionController _controller)
            :base(_data, _controller)
        {
        }

        public GameObject Obj
        {
            get { return m_gameObject; }
            set { m_gameObject = value; }
        }

        public override void Destory()
        {
            if (null != Obj)
            {
                Object.Destroy(Obj);
            }
        }
    }
}
