// Stand-in: listing the computers of a Windows domain needs a domain controller on the network,
// which is not here. RetrieveComputers leaves the domain with an empty computer list.
namespace CommonUtils.Computers
{
	public static class EnumerateComputers
	{
		public static void RetrieveComputers(Domain domain)
		{
			domain.Computers = new System.Collections.Generic.List<Computer>();
		}
	}
}
