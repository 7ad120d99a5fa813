/*
 * Holds a domain name and a list of Computer objects, and Refresh passes the whole domain to
 * EnumerateComputers.RetrieveComputers.
 */
namespace CommonUtils.Computers
{
	public class Domain
	{
		private string name;
		private System.Collections.Generic.List<Computer> computers;

		public Domain(){}

		public string Name {
			get { return name; }
			set { name = value; }
		}

		public System.Collections.Generic.List<Computer> Computers {
			// Never returns null, since a null list, even one set through the setter, becomes a
			// new empty list on the next read.
			get { if (computers == null) computers = new System.Collections.Generic.List<Computer>(); return computers; }
			set { computers = value; }
		}
		
		public void Refresh()
		{
			EnumerateComputers.RetrieveComputers(this);
		}
		
		public override string ToString()
		{
			return Name;
		}
	}
}
