/// <summary>
/// Names the two states a request can be in: Pending or Deleted.
/// </summary>
public enum FBAppRequestState
{
	Pending,
	Deleted
}
