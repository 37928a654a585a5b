using System;
namespace A
{
	/// <summary>
	/// Save report: OX.AZ hands every non-empty file name that a control saves to AZ.
	/// </summary>
	public class UXZ
	{
		public Action<DXZ> AZ;
	}
}
