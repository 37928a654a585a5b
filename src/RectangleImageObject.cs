/*
 * Draws an image element in a Width×Height rectangle. The image comes from the file path when that
 * file exists and otherwise from the archive in model; with no path, a black frame is drawn
 * instead. Unless IsStretched is set, Draw, UpdateOutline and MoveTo each reload the bitmap and
 * use its own pixel size in place of Width and Height. Save and Load add the image path to the
 * base control fields, and Clone copies the fields onto a new instance.
 */
using System;
using System.IO;
using System.Xml;
namespace A
{
	public class RectangleImageObject:ControlObject
	{
		private string imagePath;
		private bool isStretched;
		/// <summary>
		/// Starts at 50×50 at (30, 30); Position is the object the base constructor created,
		/// changed in place.
		/// </summary>
		public RectangleImageObject():base(YF.GZ, StringTable.Get(662))
		{
			this.Width = 50;
			this.Height = 50;
			base.Position.X = 30;
			base.Position.Y = 30;
			this.imagePath = string.Empty;
			this.isStretched = false;
		}
		public string ImagePath
		{
			get
			{
				return this.imagePath;
			}
			set
			{
				this.imagePath = value;
			}
		}
		public bool IsStretched
		{
			get
			{
				return this.isStretched;
			}
			set
			{
				this.isStretched = value;
			}
		}
		public override void Draw(System.Drawing.Graphics g, System.Drawing.Point o)
		{
			int x = o.X + base.Position.X;
			int y = o.Y + base.Position.Y;
			// If the path is set but the file is missing and model is null, bmp stays null and
			// nothing is drawn, not even the frame.
			if (this.imagePath != string.Empty)
			{
				System.Drawing.Bitmap bmp = null;
				if (System.IO.File.Exists(this.imagePath))
				{
					bmp = new System.Drawing.Bitmap(this.imagePath);
				}
				else
				{
					if (this.model != null)
					{
						System.IO.Stream stream = this.model.OpenRead(this.imagePath);
						bmp = new System.Drawing.Bitmap(stream);
					}
				}
				if (bmp != null)
				{
					int width = base.Width;
					int height = base.Height;
					// For example, a 120×80 bitmap with Width and Height of 50 draws at 120×80,
					// unless IsStretched is true, when it is squeezed to 50×50.
					if (!this.isStretched)
					{
						width = bmp.Width;
						height = bmp.Height;
					}
					System.Drawing.Rectangle r = new System.Drawing.Rectangle(x, y, width, height);
					g.DrawImage(bmp, r);
					bmp.Dispose();
				}
			}
			else
			{
				System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, base.Width, base.Height);
				r.Offset(x, y);
				g.DrawRectangle(System.Drawing.Pens.Black, r);
			}
		}
		public override void UpdateOutline()
		{
			base.Outline = new System.Drawing.Drawing2D.GraphicsPath();
			int x = base.Position.X;
			int y = base.Position.Y;
			int width = base.Width;
			int height = base.Height;
			// An unstretched image, from disk or through the model, gives the outline its own size,
			// as Draw does.
			if (!this.isStretched)
			{
				if (this.imagePath != string.Empty)
				{
					if (System.IO.File.Exists(this.imagePath) || this.model != null)
					{
						System.Drawing.Bitmap bmp = System.IO.File.Exists(this.imagePath) ? new System.Drawing.Bitmap(this.imagePath) : new System.Drawing.Bitmap(this.model.OpenRead(this.imagePath));
						width = bmp.Width;
						height = bmp.Height;
						bmp.Dispose();
					}
				}
			}
			System.Drawing.RectangleF r = new System.Drawing.RectangleF(0, 0, width, height);
			r.Offset(x, y);
			base.Outline.AddRectangle(r);
		}
		public override void MoveTo(int iptX, int iptY)
		{
			int width = base.Width;
			int height = base.Height;
			// Finds the same size that Draw uses; a missing file with no model leaves Width and
			// Height in place.
			if (!this.isStretched)
			{
				if (this.imagePath != string.Empty)
				{
					System.Drawing.Bitmap bmp = null;
					if (System.IO.File.Exists(this.imagePath))
					{
						bmp = new System.Drawing.Bitmap(this.imagePath);
					}
					else
					{
						if (this.model != null)
						{
							System.IO.Stream stream = this.model.OpenRead(this.imagePath);
							bmp = new System.Drawing.Bitmap(stream);
						}
					}
					if (bmp != null)
					{
						width = bmp.Width;
						height = bmp.Height;
						bmp.Dispose();
					}
				}
			}
			// Centres the object on the point using the drawn size. For example, width 50 at point
			// (100, 100) gives X = 75 + ElementOffset.
			base.Position.X = iptX - width / 2 + ElementConstants.ElementOffset;
			base.Position.Y = iptY - height / 2 + ElementConstants.ElementOffset;
			this.UpdateOutline();
		}
		public override void Save(XmlDocument doc, XmlNode node, SaveReport report)
		{
			base.Save(doc, node, report);
			XmlHelper.Write(doc, node, StringTable.Get(1385), this.ImagePath, report);
		}
		/// <summary>
		/// Reads the base fields with the archive, then reads ImagePath with an empty file path.
		/// </summary>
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
		private void LoadProperties(XmlNode node, string filePath)
		{
			this.ImagePath = XmlHelper.ReadPath(node, StringTable.Get(1385), filePath);
		}
		/// <summary>
		/// The new instance starts from the constructor defaults. CopyTo then overwrites the shared
		/// control fields, and the next two lines copy this class's own fields.
		/// </summary>
		public override BaseOleObject Clone()
		{
			RectangleImageObject rectangleImageObj = new RectangleImageObject();
			base.CopyTo(rectangleImageObj);
			rectangleImageObj.ImagePath = this.imagePath;
			rectangleImageObj.IsStretched = this.isStretched;
			return rectangleImageObj;
		}
	}
}
