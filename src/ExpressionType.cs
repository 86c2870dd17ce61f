/// <summary>
/// The result BattleExpression reports to its caller.
/// </summary>
public enum ExpressionType
{
    eFailed,
}
