namespace CommonUtils.Computers
{
	public class Computer
	{
		private string name;

		public Computer(string name)
		{
			this.name = name;
		}

		public string Name {
			get { return name; }
			set { name = value; }
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
