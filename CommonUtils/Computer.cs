namespace CommonUtils.Computers
{
	// The computers of a Domain's list. Nothing in the repo makes or reads one, so it has no members.
	public class Computer
	{
	}
}
