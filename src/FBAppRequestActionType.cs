/// <summary>
/// Lists the four action kinds a request can carry, including Undefined.
/// </summary>
public enum FBAppRequestActionType
{
	Send,
	AskFor,
	Turn,
	Undefined
}
