using System;
namespace A
{
	/// <summary>
	/// Save report: XmlHelper.Write hands every non-empty file name that a control saves to AZ.
	/// </summary>
	public class UXZ
	{
		public Action<DXZ> AZ;
	}
}
