/// <summary>
/// One state of the game state machine: In on entering, Update every frame while current, Out on leaving.
/// </summary>
public abstract class BaseState
{
    public EGameState m_iKey;

    public virtual void In()
    {
    }

    public virtual void Out()
    {
    }

    public virtual void Update(float time)
    {
    }

    /// <summary>
    /// Entering with a callback.
    /// </summary>
    public virtual void InAction(LCCB lccb)
    {
    }
}
