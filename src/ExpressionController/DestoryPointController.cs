/*
 * Point that performs no action of its own: Execute stops it as soon as it runs.
 */
using UnityEngine;


namespace ExpressionController
{
    public class DestoryPointController : BasePointController
    {
        public DestoryPointController(BasePoint _data, BaseExpressionController _expController, BaseLineController _controller)
            : base(_data, _expController, _controller)
        {
        }

        protected override void Execute()
        {
            Stop();
        }
    }
}
