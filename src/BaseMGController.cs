/// <summary>
/// Base of the mini-game controllers: StartMG opens the game, EndMG ends it as won (also when the
/// hint button skips it).
/// </summary>
public class BaseMGController : MonoBehaviourEx
{
    public virtual void StartMG()
    {
    }

    public virtual void EndMG()
    {
    }
}
