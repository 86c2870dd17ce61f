/*
 * Ends a line by calling Stop on every point controller in the line controller's ListController
 * when this step executes.
 */
using ExpressionController;


namespace ExpressionController
{
    public class FinishPointController : BasePointController
    {
        public FinishPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
        : base(_data, _expController, _controller)
        {

        }
        protected override void Execute()
        {          
            foreach (BasePointController var in m_lineController.ListController)
            {
                var.Stop();
            }
        }
    }
}
