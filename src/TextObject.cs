/*
 * Draws a text label: a BackColor box of Width×Height with Text laid out inside it, or a black
 * frame when Text is empty. The outline and MoveTo use the same box. Save and Load add the
 * colours, the font and the alignment to the base fields, and Clone copies them onto a new
 * instance that has its own Font.
 */
using System;
using System.Xml;
using System.Drawing;
namespace A
{
	public class TextObject:ControlObject
	{
		private System.Drawing.Color foreColor;
		private System.Drawing.Font font;
		private System.Drawing.Color backColor;
		private System.Drawing.StringAlignment alignment;
		/// <summary>
		/// Starts as a 60×20 label at (40, 30), black on white and centred.
		/// </summary>
		public TextObject():base(YF.WZ, StringTable.Get(662))
		{
			this.Width = 60;
			base.Height = 20;
			base.Position.X = 40;
			base.Position.Y = 30;
			this.foreColor = System.Drawing.Color.Black;
			this.backColor = System.Drawing.Color.White;
			this.font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F);
			this.alignment = System.Drawing.StringAlignment.Center;
		}
		public System.Drawing.Color ForeColor
		{
			get
			{
				return this.foreColor;
			}
			set
			{
				this.foreColor = value;
			}
		}
		public System.Drawing.Font Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
			}
		}
		public System.Drawing.Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
			}
		}
		public System.Drawing.StringAlignment Alignment
		{
			get
			{
				return this.alignment;
			}
			set
			{
				this.alignment = value;
			}
		}
		public override void Draw(System.Drawing.Graphics g, System.Drawing.Point o)
		{
			int x = o.X + base.Position.X;
			int y = o.Y + base.Position.Y;
			System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, base.Width, base.Height);
			r.Offset(x, y);
			using (System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(this.backColor)) g.FillRectangle(backBrush, r);
			if (base.Text.Length > 0)
			{
				// Alignment sets only the horizontal placement; within r the text wraps and starts
				// from the top of the box.
				System.Drawing.StringFormat format = new System.Drawing.StringFormat();
				format.Alignment = this.alignment;
				using (System.Drawing.Brush textBrush = new System.Drawing.SolidBrush(this.foreColor)) g.DrawString(base.Text, this.Font, textBrush, r, format);
				format.Dispose();
			}
			else
			{
				// An empty label gets a frame so its extent still shows.
				g.DrawRectangle(System.Drawing.Pens.Black, r);
			}
		}
		/// <summary>
		/// The outline is the Width×Height box at Position, matching the area that Draw fills.
		/// </summary>
		public override void UpdateOutline()
		{
			base.Outline = new System.Drawing.Drawing2D.GraphicsPath();
			int x = base.Position.X;
			int y = base.Position.Y;
			System.Drawing.RectangleF r = new System.Drawing.RectangleF(0, 0, base.Width, base.Height);
			r.Offset(x, y);
			base.Outline.AddRectangle(r);
		}
		public override void MoveTo(int iptX, int iptY)
		{
			// Centres the label on the point. For example, 60×20 at (100, 50) gives X = 70 +
			// ElementOffset and Y = 40 + ElementOffset.
			base.Position.X = iptX - base.Width / 2 + ElementConstants.ElementOffset;
			base.Position.Y = iptY - base.Height / 2 + ElementConstants.ElementOffset;
			this.UpdateOutline();
		}
		public override void Save(XmlDocument doc, XmlNode node, SaveReport report)
		{
			base.Save(doc, node, report);
			// Font is stored under its own key here, separate from the key TabbarObject uses for
			// its font.
			XmlHelper.Write(doc, node, StringTable.Get(1037), this.ForeColor);
			XmlHelper.Write(doc, node, StringTable.Get(1410), this.Font);
			XmlHelper.Write(doc, node, StringTable.Get(1093), this.BackColor);
			XmlHelper.Write(doc, node, StringTable.Get(1433), this.Alignment);
		}
		public override void Load(XmlNode node, ResourceArchive archive)
		{
			base.Load(node, archive);
			this.LoadProperties(node, string.Empty);
		}
		public override void Load(XmlNode node, string filePath)
		{
			base.Load(node, filePath);
			this.LoadProperties(node, filePath);
		}
		public void LoadProperties(XmlNode node, string filePath)
		{
			this.ForeColor = XmlHelper.ReadColor(node, StringTable.Get(1037));
			this.Font = XmlHelper.ReadFont(node, StringTable.Get(1410));
			this.BackColor = XmlHelper.ReadColor(node, StringTable.Get(1093));
			// A missing or unknown alignment is caught and leaves the current value, which is
			// Center for a new object. Enum.Parse ignores case, so "far" reads as Far.
			try
			{
				object obj = XmlHelper.Read(node, StringTable.Get(1433));
				this.Alignment = (System.Drawing.StringAlignment)Enum.Parse(typeof(System.Drawing.StringAlignment), (string)obj, true);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Font is cloned so the copy does not share the source's Font instance; the other three
		/// fields are value types.
		/// </summary>
		public override BaseOleObject Clone()
		{
			TextObject textObj = new TextObject();
			base.CopyTo(textObj);
			textObj.ForeColor = this.foreColor;
			textObj.Font = (this.font.Clone() as System.Drawing.Font);
			textObj.BackColor = this.backColor;
			textObj.Alignment = this.alignment;
			return textObj;
		}
	}
}
