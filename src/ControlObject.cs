/*
 * Holds the properties that every control element shares: its type, name, text, size, display
 * flags and bindings to a control and a column. It writes them to XML and reads them back. Save
 * calls the base first, so the position comes before the control fields, and it gives each
 * non-empty binding a Guid before writing it. Both Load overloads read the position first and then
 * the same set of properties, and the archive overload also stores the ResourceArchive that
 * subclasses open images from. CopyTo carries the fields over to another ControlObject, and the
 * control type stays as the target's constructor set it.
 */
using System;
using System.Xml;
namespace A
{
	public class ControlObject:BaseOleObject
	{
		private YF controlType;
		private string candidateType;
		private string controlName;
		private string text;
		private int width;
		private int height;
		private bool isAspectRatio;
		private bool isPicInCells;
		private bool isImageMap;
		private bool isHide;
		private string bindControl;
		private string bindColumn;
		private Guid bindControlID;
		private Guid bindColumnID;
		private bool isMarked;
		/// <summary>
		/// Archive that subclasses open an image path from when that path is not a file on disk. It
		/// stays null until Load(node, archive), the Model setter or CopyTo sets it.
		/// </summary>
		protected ResourceArchive model;
		public ControlObject(YF typevalue, string candidatetype):base(ObjectKind.Control)
		{
			this.controlType = typevalue;
			this.candidateType = candidatetype;
			this.controlName = string.Empty;
			this.text = string.Empty;
			this.width = 0;
			this.height = 0;
			this.isPicInCells = true;
			this.isAspectRatio = true;
			this.isImageMap = false;
			this.isHide = false;
			this.bindControl = string.Empty;
			this.bindColumn = string.Empty;
			this.bindControlID = System.Guid.Empty;
			this.bindColumnID = System.Guid.Empty;
			this.isMarked = false;
			this.model = null;
		}
		public YF ControlType
		{
			get
			{
				return this.controlType;
			}
		}
		public string CandidateType
		{
			get
			{
				return this.candidateType;
			}
			set
			{
				this.candidateType = value;
			}
		}
		public string ControlName
		{
			get
			{
				return this.controlName;
			}
			set
			{
				this.controlName = value;
			}
		}
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}
		public int Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
			}
		}
		public int Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}
		}
		public bool IsPicInCells
		{
			get
			{
				return this.isPicInCells;
			}
			set
			{
				this.isPicInCells = value;
			}
		}
		public bool IsAspectRatio
		{
			get
			{
				return this.isAspectRatio;
			}
			set
			{
				this.isAspectRatio = value;
			}
		}
		public bool IsImageMap
		{
			get
			{
				return this.isImageMap;
			}
			set
			{
				this.isImageMap = value;
			}
		}
		public bool IsHide
		{
			get
			{
				return this.isHide;
			}
			set
			{
				this.isHide = value;
			}
		}
		public string BindControl
		{
			get
			{
				return this.bindControl;
			}
			set
			{
				this.bindControl = value;
			}
		}
		public string BindColumn
		{
			get
			{
				return this.bindColumn;
			}
			set
			{
				this.bindColumn = value;
			}
		}
		public Guid BindControlID
		{
			get
			{
				return this.bindControlID;
			}
			set
			{
				this.bindControlID = value;
			}
		}
		public Guid BindColumnID
		{
			get
			{
				return this.bindColumnID;
			}
			set
			{
				this.bindColumnID = value;
			}
		}
		internal ResourceArchive Model
		{
			get
			{
				return this.model;
			}
			set
			{
				this.model = value;
			}
		}
		public bool IsMarked
		{
			get
			{
				return this.isMarked;
			}
			set
			{
				this.isMarked = value;
			}
		}
		/// <summary>
		/// Does nothing for a plain ControlObject; UpdateOutline and MoveTo below also leave the
		/// outline and Position as they are.
		/// </summary>
		public override void Draw(System.Drawing.Graphics g, System.Drawing.Point o)
		{
		}
		public override void UpdateOutline()
		{
		}
		public override void MoveTo(int iptX, int iptY)
		{
		}
		public override void Save(XmlDocument doc, XmlNode node, SaveReport report)
		{
			base.Save(doc, node, report);
			XmlHelper.Write(doc, node, StringTable.Get(185), this.ControlType);
			XmlHelper.Write(doc, node, StringTable.Get(1112), this.CandidateType);
			XmlHelper.Write(doc, node, StringTable.Get(1135), this.ControlName);
			XmlHelper.Write(doc, node, StringTable.Get(1162), this.Text);
			XmlHelper.Write(doc, node, StringTable.Get(1185), this.Width);
			XmlHelper.Write(doc, node, StringTable.Get(1210), this.Height);
			XmlHelper.Write(doc, node, StringTable.Get(1237), this.IsAspectRatio);
			XmlHelper.Write(doc, node, StringTable.Get(1256), this.IsPicInCells);
			XmlHelper.Write(doc, node, StringTable.Get(1277), this.IsImageMap);
			XmlHelper.Write(doc, node, StringTable.Get(1300), this.IsHide);
			XmlHelper.Write(doc, node, StringTable.Get(1325), this.BindControl, report);
			XmlHelper.Write(doc, node, StringTable.Get(1338), this.BindColumn, report);
			// Save also changes the object. A non-empty binding keeps its Guid, or gets a new one
			// that later saves reuse, and an empty binding resets its Guid to Guid.Empty. For
			// example, a BindControl with no ID gets a fresh Guid on the first save and the same
			// Guid on every save after that.
			if (this.BindControl.Length > 0)
			{
				if (this.BindControlID == System.Guid.Empty)
				{
					this.BindControlID = System.Guid.NewGuid();
				}
			}
			else
			{
				this.BindControlID = System.Guid.Empty;
			}
			if (this.BindColumn.Length > 0)
			{
				if (this.BindColumnID == System.Guid.Empty)
				{
					this.BindColumnID = System.Guid.NewGuid();
				}
			}
			else
			{
				this.BindColumnID = System.Guid.Empty;
			}
			// The IDs are written after the step above, so the saved IDs match the saved binding
			// strings.
			XmlHelper.Write(doc, node, StringTable.Get(1351), this.BindControlID.ToString());
			XmlHelper.Write(doc, node, StringTable.Get(1368), this.BindColumnID.ToString());
		}
		/// <summary>
		/// Stores the archive before reading, so images can be found through it; the empty file
		/// path is passed on to ReadPath for the two binding fields.
		/// </summary>
		public virtual void Load(XmlNode node, ResourceArchive archive)
		{
			this.model = archive;
			// base.Load here is BaseOleObject.Load, not the string overload in this class, so the
			// properties are read only once.
			base.Load(node, string.Empty);
			this.LoadProperties(node, string.Empty);
		}
		public override void Load(XmlNode node, string filePath)
		{
			base.Load(node, filePath);
			this.LoadProperties(node, filePath);
		}
		/// <summary>
		/// ControlType is not read here, so a loaded object keeps the type its constructor set.
		/// </summary>
		private void LoadProperties(XmlNode node, string filePath)
		{
			this.CandidateType = XmlHelper.Read(node, StringTable.Get(1112)) as string;
			this.ControlName = XmlHelper.Read(node, StringTable.Get(1135)) as string;
			this.Text = XmlHelper.Read(node, StringTable.Get(1162)) as string;
			// int.Parse and bool.Parse throw on a missing or malformed value, so each of these six
			// fields must be present in the node.
			this.Width = int.Parse(XmlHelper.Read(node, StringTable.Get(1185)) as string);
			this.Height = int.Parse(XmlHelper.Read(node, StringTable.Get(1210)) as string);
			this.IsAspectRatio = bool.Parse(XmlHelper.Read(node, StringTable.Get(1237)) as string);
			this.IsPicInCells = bool.Parse(XmlHelper.Read(node, StringTable.Get(1256)) as string);
			this.IsImageMap = bool.Parse(XmlHelper.Read(node, StringTable.Get(1277)) as string);
			this.IsHide = bool.Parse(XmlHelper.Read(node, StringTable.Get(1300)) as string);
			this.BindControl = XmlHelper.ReadPath(node, StringTable.Get(1325), filePath);
			this.BindColumn = XmlHelper.ReadPath(node, StringTable.Get(1338), filePath);
			// If the control ID fails to parse, the column ID is not read either, and both keep
			// their earlier values. If only the column ID fails, the control ID is already set.
			// The error is swallowed in both cases.
			try
			{
				this.BindControlID = new System.Guid(XmlHelper.Read(node, StringTable.Get(1351)) as string);
				this.BindColumnID = new System.Guid(XmlHelper.Read(node, StringTable.Get(1368)) as string);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Returns the null from BaseOleObject.Clone; each subclass below overrides Clone with a
		/// real copy.
		/// </summary>
		public override BaseOleObject Clone()
		{
			return base.Clone();
		}
		/// <summary>
		/// Expects the target to be a ControlObject. Model is shared by reference, and ControlType
		/// is not copied because it has no setter.
		/// </summary>
		public override void CopyTo(BaseOleObject iptBaseOleObject)
		{
			base.CopyTo(iptBaseOleObject);
			(iptBaseOleObject as ControlObject).CandidateType = this.candidateType;
			(iptBaseOleObject as ControlObject).ControlName = this.controlName;
			(iptBaseOleObject as ControlObject).Text = this.text;
			(iptBaseOleObject as ControlObject).Width = this.width;
			(iptBaseOleObject as ControlObject).Height = this.height;
			(iptBaseOleObject as ControlObject).IsAspectRatio = this.isAspectRatio;
			(iptBaseOleObject as ControlObject).IsPicInCells = this.isPicInCells;
			(iptBaseOleObject as ControlObject).IsImageMap = this.isImageMap;
			(iptBaseOleObject as ControlObject).IsHide = this.isHide;
			(iptBaseOleObject as ControlObject).BindControl = this.bindControl;
			(iptBaseOleObject as ControlObject).BindColumn = this.bindColumn;
			(iptBaseOleObject as ControlObject).BindControlID = this.bindControlID;
			(iptBaseOleObject as ControlObject).BindColumnID = this.bindColumnID;
			(iptBaseOleObject as ControlObject).Model = this.model;
		}
	}
}
