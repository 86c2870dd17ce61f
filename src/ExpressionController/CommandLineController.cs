/*
 * Command line controller that adds nothing to BaseLineController beyond forwarding its
 * constructor arguments.
 */
namespace ExpressionController
{
    public class CommandLineController : BaseLineController
    {
        public CommandLineController(BaseLine _data, BaseExpressionController _controller)
            : base(_data, _controller)
        {
        }
    }
}
