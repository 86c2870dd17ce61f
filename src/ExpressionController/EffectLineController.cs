/*
 * A line controller whose teardown calls Destory on each point controller in its list, in list
 * order.
 */
namespace ExpressionController
{
    public class EffectLineController : BaseLineController
    {
        public EffectLineController(BaseLine _data, BaseExpressionController _controller) : base(_data, _controller)
        {
        }

        public override void Destory()
        {
            foreach (BasePointController point in m_listController)
            {
                point.Destory();
            }
        }
    }
}
