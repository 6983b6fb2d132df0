/// <summary>
/// Kinds of help hint; HelpController.Hide hides every hint of one kind.
/// </summary>
public enum HelpType
{
	FPRANDOM = 0
}
