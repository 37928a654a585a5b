namespace A
{
	/// <summary>
	/// One file reported while saving. AZ is set when the file does not exist.
	/// </summary>
	public class DXZ
	{
		private string name;
		public bool AZ;
		public DXZ(string name)
		{
			this.name = name;
		}
		public string Name
		{
			get
			{
				return this.name;
			}
		}
	}
}
