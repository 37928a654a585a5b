namespace A
{
	/// <summary>
	/// One file reported while saving. IsMissing is set when the file does not exist.
	/// </summary>
	public class SavedFile
	{
		private string name;
		public bool IsMissing;
		public SavedFile(string name)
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
