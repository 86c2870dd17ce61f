/*
 * Adds nothing to BaseLineController; it only forwards its line data and controller to the base
 * constructor.
 */
namespace ExpressionController
{
    public class AudioLineController : BaseLineController
    {
        public AudioLineController(BaseLine _data, BaseExpressionController _controller) : base(_data, _controller)
        {
        }
    }
}
