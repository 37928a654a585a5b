using System;
namespace A
{
	/// <summary>
	/// Save report: XmlHelper.Write hands every non-empty file name that a control saves to
	/// FileSaved.
	/// </summary>
	public class SaveReport
	{
		public Action<SavedFile> FileSaved;
	}
}
