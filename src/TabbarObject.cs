/*
 * Draws a tab bar. The background is either an image stretched over Width×Height or a fill in
 * BackColor, and the titles run in a row along the top in Font and ForeColor. The titles list
 * starts with three entries from the string table. The outline and MoveTo use the Width×Height
 * box. Save and Load add the colours, the font and the background path to the base fields, and
 * Clone copies them onto a new instance along with a copy of the Font.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
namespace A
{
	public class TabbarObject:ControlObject
	{
		private ArrayList titles;
		private System.Drawing.Color backColor;
		private System.Drawing.Font font;
		private System.Drawing.Color foreColor;
		private string backgroundImage;
		private System.Drawing.Color highlightColor;
		private System.Drawing.Color inactiveColor;
		/// <summary>
		/// Starts at 350×20 at (10, 10) with a 9 pt font in the default family; HighlightColor has
		/// alpha 100, so it is partly transparent.
		/// </summary>
		public TabbarObject():base(YF.LZ, StringTable.Get(662))
		{
			base.Position.X = 10;
			base.Position.Y = 10;
			base.Width = 350;
			base.Height = 20;
			this.font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9F);
			this.foreColor = System.Drawing.Color.Black;
			this.backColor = System.Drawing.SystemColors.Control;
			this.highlightColor = System.Drawing.Color.FromArgb(100, 100, 200, 255);
			this.inactiveColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.titles = new ArrayList();
			this.titles.Add(StringTable.Get(1521));
			this.titles.Add(StringTable.Get(1530));
			this.titles.Add(StringTable.Get(1541));
			this.backgroundImage = "";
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
		public string BackgroundImage
		{
			get
			{
				return this.backgroundImage;
			}
			set
			{
				this.backgroundImage = value;
			}
		}
		public System.Drawing.Color HighlightColor
		{
			get
			{
				return this.highlightColor;
			}
			set
			{
				this.highlightColor = value;
			}
		}
		public System.Drawing.Color InactiveColor
		{
			get
			{
				return this.inactiveColor;
			}
			set
			{
				this.inactiveColor = value;
			}
		}
		public override void Draw(System.Drawing.Graphics g, System.Drawing.Point o)
		{
			int x = o.X + base.Position.X;
			int y = o.Y + base.Position.Y;
			// An empty path fills the area with BackColor; a set path whose file is missing, with
			// no model, leaves the area unpainted.
			if (this.backgroundImage != "")
			{
				System.Drawing.Image img = null;
				if (System.IO.File.Exists(this.backgroundImage))
				{
					img = new System.Drawing.Bitmap(this.backgroundImage);
				}
				else
				{
					if (this.model != null)
					{
						System.IO.Stream stream = this.model.OpenRead(this.backgroundImage);
						img = new System.Drawing.Bitmap(stream);
					}
				}
				if (img != null)
				{
					// The image is scaled to Width×Height whatever its own size is.
					g.DrawImage(img, x, y, base.Width, base.Height);
					img.Dispose();
				}
			}
			else
			{
				using (System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(this.backColor)) g.FillRectangle(backBrush, x, y, base.Width, base.Height);
			}
			// Titles start 3 px in, and each one advances by its measured width plus 3, truncated.
			// For example, a width of 40.6 gives titleX = 3 + 43 = 46. Titles are not clipped at
			// Width.
			int titleX = 3;
			System.Drawing.Brush fontBrush = new System.Drawing.SolidBrush(this.foreColor);
			// Each title is drawn 3 px below the top and measured with the same font, so the next
			// title starts after it.
			foreach (string titleName in this.titles)
			{
				g.DrawString(titleName, this.font, fontBrush, x + titleX, y + 3);
				System.Drawing.SizeF size = g.MeasureString(titleName, this.Font);
				titleX += (int)(size.Width + 3);
			}
			fontBrush.Dispose();
		}
		/// <summary>
		/// The outline is the full Width×Height box at Position.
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
		/// <summary>
		/// Centres the bar on the point: 350×20 at (200, 100) gives X = 25 + ElementOffset and Y =
		/// 90 + ElementOffset.
		/// </summary>
		public override void MoveTo(int iptX, int iptY)
		{
			base.Position.X = iptX - base.Width / 2 + ElementConstants.ElementOffset;
			base.Position.Y = iptY - base.Height / 2 + ElementConstants.ElementOffset;
			this.UpdateOutline();
		}
		public override void Save(XmlDocument doc, XmlNode node, SaveReport report)
		{
			base.Save(doc, node, report);
			XmlHelper.Write(doc, node, StringTable.Get(1093), this.BackColor);
			XmlHelper.Write(doc, node, StringTable.Get(1028), this.Font);
			XmlHelper.Write(doc, node, StringTable.Get(1037), this.ForeColor);
			XmlHelper.Write(doc, node, StringTable.Get(1452), this.BackgroundImage, report);
			XmlHelper.Write(doc, node, StringTable.Get(1471), this.HighlightColor);
			XmlHelper.Write(doc, node, StringTable.Get(1500), this.InactiveColor);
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
		/// <summary>
		/// Reads back the six values that Save wrote, under the same keys; the background path is
		/// resolved with filePath, which is empty on the archive path.
		/// </summary>
		private void LoadProperties(XmlNode node, string filePath)
		{
			this.BackColor = XmlHelper.ReadColor(node, StringTable.Get(1093));
			this.Font = XmlHelper.ReadFont(node, StringTable.Get(1028));
			this.ForeColor = XmlHelper.ReadColor(node, StringTable.Get(1037));
			this.BackgroundImage = XmlHelper.ReadPath(node, StringTable.Get(1452), filePath);
			this.HighlightColor = XmlHelper.ReadColor(node, StringTable.Get(1471));
			this.InactiveColor = XmlHelper.ReadColor(node, StringTable.Get(1500));
		}
		/// <summary>
		/// Font is cloned so the two objects do not share one Font instance; the colours are value
		/// types and are copied. The titles are the ones the new instance's constructor added.
		/// </summary>
		public override BaseOleObject Clone()
		{
			TabbarObject tabbarObj = new TabbarObject();
			base.CopyTo(tabbarObj);
			tabbarObj.BackColor = this.backColor;
			tabbarObj.Font = (this.font.Clone() as System.Drawing.Font);
			tabbarObj.ForeColor = this.foreColor;
			tabbarObj.BackgroundImage = this.backgroundImage;
			tabbarObj.HighlightColor = this.highlightColor;
			tabbarObj.InactiveColor = this.inactiveColor;
			return tabbarObj;
		}
	}
}
