
/// <summary>
/// Base of every social action (Login, GetFriends, SubmitScore, StatusFeed ...): Execute makes the
/// SDK call and Callback reads its answer. askedPermission is set once the action has asked for a
/// missing permission, so a second run without it reports NoPermission instead of asking again.
/// </summary>
public abstract class FacebookAction<T>
{
    public delegate void ErrorCallack(string error);

    protected ErrorCallack fail;
    protected bool askedPermission = false;

    public abstract void Execute();

    protected abstract void Callback(T result);
}
