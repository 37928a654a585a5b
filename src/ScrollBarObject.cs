/*
 * Draws a scroll bar as a track and a centred thumb inside a Width×Height box. Each part comes
 * from an image path (a file on disk first, then the archive) or, when its path is empty, is drawn
 * as a filled rectangle. IsVertical picks one of two layouts. The hit outline and MoveTo use only
 * Width and Height, whatever the images are. Save and Load add the three image paths and the
 * orientation flag to the base fields, and Clone copies them onto a new instance.
 */
using System;
using System.IO;
using System.Xml;
namespace A
{
	public class ScrollBarObject:ControlObject
	{
		private string trackImage;
		private string thumbImage;
		private string arrowImage;
		private bool isVertical;
		/// <summary>
		/// Starts at 200×30 at (40, 40) with IsVertical true.
		/// </summary>
		public ScrollBarObject():base(YF.RZ, StringTable.Get(662))
		{
			base.Position.X = 40;
			base.Position.Y = 40;
			base.Width = 200;
			base.Height = 30;
			this.trackImage = string.Empty;
			this.thumbImage = string.Empty;
			this.arrowImage = string.Empty;
			this.isVertical = true;
		}
		public string TrackImage
		{
			get
			{
				return this.trackImage;
			}
			set
			{
				this.trackImage = value;
			}
		}
		public string ThumbImage
		{
			get
			{
				return this.thumbImage;
			}
			set
			{
				this.thumbImage = value;
			}
		}
		public string ArrowImage
		{
			get
			{
				return this.arrowImage;
			}
			set
			{
				this.arrowImage = value;
			}
		}
		public bool IsVertical
		{
			get
			{
				return this.isVertical;
			}
			set
			{
				this.isVertical = value;
			}
		}
		public override void Draw(System.Drawing.Graphics g, System.Drawing.Point o)
		{
			int x = o.X + base.Position.X;
			int y = o.Y + base.Position.Y;
			// With IsVertical true, the track spans the width: it is inset 5 px on the left, is 6
			// px shorter than Width and is centred on Height/2. With the default 200×30 and no
			// image, the gray bar is 194×5 at offset (5, 13).
			if (this.isVertical)
			{
				int bSpace = base.Height / 2;
				int lrSpace = 5;
				if (this.trackImage != string.Empty)
				{
					System.Drawing.Image img = null;
					if (System.IO.File.Exists(this.trackImage))
					{
						img = new System.Drawing.Bitmap(this.trackImage);
					}
					else
					{
						if (this.model != null)
						{
							System.IO.Stream stream = this.model.OpenRead(this.trackImage);
							img = new System.Drawing.Bitmap(stream);
						}
					}
					// A set path that is neither a file nor reachable through model leaves img
					// null, so this part is skipped and no fallback rectangle is drawn.
					if (img != null)
					{
						int newY = bSpace - img.Height / 2;
						g.DrawImage(img, lrSpace + x, newY + y, base.Width - 6, img.Height);
						img.Dispose();
					}
				}
				else
				{
					System.Drawing.Rectangle r = new System.Drawing.Rectangle(lrSpace + x, bSpace - 2 + y, base.Width - 6, 5);
					g.FillRectangle(System.Drawing.Brushes.Gray, r);
					g.DrawRectangle(System.Drawing.Pens.Black, r);
				}
				if (this.thumbImage != string.Empty)
				{
					System.Drawing.Image img = null;
					if (System.IO.File.Exists(this.thumbImage))
					{
						img = new System.Drawing.Bitmap(this.thumbImage);
					}
					else
					{
						if (this.model != null)
						{
							System.IO.Stream stream = this.model.OpenRead(this.thumbImage);
							img = new System.Drawing.Bitmap(stream);
						}
					}
					if (img != null)
					{
						// The thumb image's height is clamped to Height, but its width is not
						// clamped; the thumb is centred by its own width.
						int height = img.Height;
						if (height > base.Height)
						{
							height = base.Height;
						}
						int newX = base.Width / 2 - img.Width / 2;
						int newY = bSpace - height / 2;
						g.DrawImage(img, newX + x, newY + y, img.Width, height);
						img.Dispose();
					}
				}
				else
				{
					// The fallback thumb is 10 px wide and Height-4 tall; for 200×30 that is 10×26
					// at offset (95, 2).
					System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, 10, base.Height - 2 * 2);
					int newX = base.Width / 2 - r.Width / 2;
					int newY = bSpace - r.Height / 2;
					r.Offset(newX + x, newY + y);
					g.FillRectangle(System.Drawing.Brushes.Blue, r);
					g.DrawRectangle(System.Drawing.Pens.Black, r);
				}
			}
			else
			{
				// In this layout the track runs down the middle as a 5 px wide bar at Width/2-2,
				// from 5 px below the top to 5 px above the bottom. For 200×30 the gray bar is
				// 5×20 at offset (98, 5).
				int lSpace = base.Width / 2;
				int tbSpace = 5;
				if (this.trackImage != string.Empty)
				{
					System.Drawing.Image img = null;
					if (System.IO.File.Exists(this.trackImage))
					{
						img = new System.Drawing.Bitmap(this.trackImage);
					}
					else
					{
						if (this.model != null)
						{
							System.IO.Stream stream = this.model.OpenRead(this.trackImage);
							img = new System.Drawing.Bitmap(stream);
						}
					}
					if (img != null)
					{
						// The track image keeps its own width, is centred on Width/2 and is
						// stretched to a height of Height-10.
						int newX = lSpace - img.Width / 2;
						g.DrawImage(img, newX + x, tbSpace + y, img.Width, base.Height - 2 * tbSpace);
						img.Dispose();
					}
				}
				else
				{
					System.Drawing.Rectangle r = new System.Drawing.Rectangle(lSpace - 2 + x, tbSpace + y, tbSpace, base.Height - 2 * tbSpace);
					g.FillRectangle(System.Drawing.Brushes.Gray, r);
					g.DrawRectangle(System.Drawing.Pens.Black, r);
				}
				if (this.thumbImage != string.Empty)
				{
					System.Drawing.Image img = null;
					if (System.IO.File.Exists(this.thumbImage))
					{
						img = new System.Drawing.Bitmap(this.thumbImage);
					}
					else
					{
						if (this.model != null)
						{
							System.IO.Stream stream = this.model.OpenRead(this.thumbImage);
							img = new System.Drawing.Bitmap(stream);
						}
					}
					if (img != null)
					{
						int width = img.Width;
						// The drawn width is clamped to Width, and the thumb is centred by that
						// width.
						if (width > base.Width)
						{
							width = base.Width;
						}
						int newX = lSpace - width / 2;
						int newY = base.Height / 2 - img.Height / 2;
						g.DrawImage(img, newX + x, newY + y, width, img.Height);
						img.Dispose();
					}
				}
				else
				{
					// The fallback thumb is Width-4 wide and 10 tall; for 200×30 that is 196×10 at
					// offset (2, 10).
					System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, base.Width - 2 * 2, 10);
					int newX = lSpace - r.Width / 2;
					int newY = base.Height / 2 - r.Height / 2;
					r.Offset(newX + x, newY + y);
					g.FillRectangle(System.Drawing.Brushes.Blue, r);
					g.DrawRectangle(System.Drawing.Pens.Black, r);
				}
			}
		}
		/// <summary>
		/// The outline is always the full Width×Height box at Position, independent of the images
		/// and the orientation.
		/// </summary>
		public override void UpdateOutline()
		{
			base.Outline = new System.Drawing.Drawing2D.GraphicsPath();
			int x = base.Position.X;
			int y = base.Position.Y;
			System.Drawing.RectangleF r = new System.Drawing.RectangleF(0f, 0f, base.Width, base.Height);
			r.Offset(x, y);
			base.Outline.AddRectangle(r);
		}
		public override void MoveTo(int iptX, int iptY)
		{
			base.Position.X = iptX - base.Width / 2 + ElementConstants.ElementOffset;
			base.Position.Y = iptY - base.Height / 2 + ElementConstants.ElementOffset;
			this.UpdateOutline();
		}
		public override void Save(XmlDocument doc, XmlNode node, SaveReport report)
		{
			base.Save(doc, node, report);
			XmlHelper.Write(doc, node, StringTable.Get(1550), this.TrackImage, report);
			XmlHelper.Write(doc, node, StringTable.Get(1569), this.ThumbImage, report);
			XmlHelper.Write(doc, node, StringTable.Get(1590), this.ArrowImage, report);
			XmlHelper.Write(doc, node, StringTable.Get(1629), this.IsVertical);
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
		private void LoadProperties(XmlNode node, string filePath)
		{
			this.TrackImage = XmlHelper.ReadPath(node, StringTable.Get(1550), filePath);
			this.ThumbImage = XmlHelper.ReadPath(node, StringTable.Get(1569), filePath);
			this.ArrowImage = XmlHelper.ReadPath(node, StringTable.Get(1590), filePath);
			// bool.Parse throws if the orientation value is missing or is not True or False.
			this.IsVertical = bool.Parse(XmlHelper.Read(node, StringTable.Get(1629)) as string);
		}
		/// <summary>
		/// The new instance's constructor defaults are overwritten by CopyTo and then by the four
		/// fields set here.
		/// </summary>
		public override BaseOleObject Clone()
		{
			ScrollBarObject scrollBarObj = new ScrollBarObject();
			base.CopyTo(scrollBarObj);
			scrollBarObj.TrackImage = this.trackImage;
			scrollBarObj.ThumbImage = this.thumbImage;
			scrollBarObj.ArrowImage = this.arrowImage;
			scrollBarObj.IsVertical = this.isVertical;
			return scrollBarObj;
		}
	}
}
