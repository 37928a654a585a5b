/*
 * Base for the drawable elements: each has a kind, an X/Y/Z position and a GraphicsPath outline
 * that HitTest checks points against. Subclasses draw themselves, rebuild the outline in
 * UpdateOutline and place themselves in MoveTo, so the outline follows Position only after
 * UpdateOutline runs. Save and Load handle the position through XmlHelper, and CopyTo gives the
 * target its own copies of position and outline.
 */
using System.Xml;
using System.Drawing.Drawing2D;
namespace A
{
	public abstract class BaseOleObject
	{
		private ObjectKind kind;
		private ObjectPosition position;
		protected System.Drawing.Drawing2D.GraphicsPath outline;
		public abstract void UpdateOutline();
		public abstract void Draw(System.Drawing.Graphics g, System.Drawing.Point o);
		public abstract void MoveTo(int iptX, int iptY);
		public BaseOleObject()
		{
			this.kind = ObjectKind.Object;
			this.position = new ObjectPosition(0, 0, 0);
			this.outline = new System.Drawing.Drawing2D.GraphicsPath();
		}
		public BaseOleObject(ObjectKind t)
		{
			this.kind = t;
			this.position = new ObjectPosition(0, 0, 0);
			this.outline = new System.Drawing.Drawing2D.GraphicsPath();
		}
		public ObjectKind Kind
		{
			get
			{
				return this.kind;
			}
		}
		public ObjectPosition Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.position = value;
			}
		}
		public System.Drawing.Drawing2D.GraphicsPath Outline
		{
			get
			{
				return this.outline;
			}
			set
			{
				this.outline = value;
			}
		}
		/// <summary>
		/// True when the point lies inside the filled outline path, so the result matches whatever
		/// shape the last UpdateOutline or Outline setter left.
		/// </summary>
		public bool HitTest(System.Drawing.Point p)
		{
			return this.outline.IsVisible(p);
		}
		public virtual void Save(XmlDocument doc, XmlNode node, SaveReport report)
		{
			XmlHelper.Write(doc, node, this.position);
		}
		public virtual void Load(XmlNode node, string filePath)
		{
			this.position = XmlHelper.ReadPosition(node);
		}
		public virtual BaseOleObject Clone()
		{
			return null;
		}
		public virtual void CopyTo(BaseOleObject iptBaseOleObject)
		{
			iptBaseOleObject.Position = this.position.Clone();
			iptBaseOleObject.Outline = (this.outline.Clone() as System.Drawing.Drawing2D.GraphicsPath);
		}
	}
}
