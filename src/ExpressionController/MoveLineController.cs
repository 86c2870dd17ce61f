/*
 * Line controller for move expressions whose teardown calls Destory on every point controller it
 * holds, in list order.
 */
namespace ExpressionController
{
	public class	MoveLineController : BaseLineController
	{
		public	MoveLineController( BaseLine _data, BaseExpressionController _controller ) : base(_data, _controller)
		{
		}
		public override void	Destory()
		{
			foreach (BasePointController controller in this.m_listController)
			{
				controller.Destory();
			}
		}
	}
}
