/*
 * A control that draws an image stretched to its box, loading the file from disk when the path
 * exists and otherwise from the model's store. With no file name it draws a fuchsia placeholder
 * rectangle. Save, the two Load overloads and Clone carry the file name along with the base
 * control's state.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.IO;

namespace A
{
	public class PictureGadget : ControlObject
	{

		private string pictureFileName;

		public PictureGadget()
			: base(YF.OZ, "Picture")
		{
			Width = 50;
			Height = 50;
			Position.X = 30;
			Position.Y = 30;
			pictureFileName = string.Empty;
		}
		public string PictureFileName
		{
			get
			{
				return pictureFileName;
			}
			set
			{
				pictureFileName = value;
			}
		}
		public override void Draw(Graphics g, Point offset)
		{
			int l = offset.X + Position.X;
			int t = offset.Y + Position.Y;

			// When a name is set but neither source yields a bitmap, nothing is drawn.
			if (pictureFileName != string.Empty)
			{
				Bitmap bmp = null;
				if (File.Exists(pictureFileName))
					bmp = new Bitmap(pictureFileName);
				else if (model != null)
					bmp = new Bitmap(model.OpenRead(pictureFileName));

				if (bmp != null)
				{
					int w = Width;
					int h = Height;
					Rectangle bounds = new Rectangle(l, t, w, h);
					g.DrawImage(bmp, bounds);
					bmp.Dispose();
					return;
				}
			}
			else
			{
				Rectangle bp = new Rectangle(0, 0, Width, Height);
				bp.Offset(l, t);
				g.DrawRectangle(Pens.Fuchsia, bp);
			}
		}
		/// <summary>
		/// The outline uses Position without the draw offset, so hit-testing is in model
		/// coordinates.
		/// </summary>
		public override void UpdateOutline()
		{
			GraphicsPath path = new GraphicsPath();
			int l = Position.X;
			int t = Position.Y;
			int w = Width;
			int h = Height;

			RectangleF rect = new RectangleF(0, 0, w, h);
			rect.Offset(l, t);
			path.AddRectangle(rect);
			outline = path;
		}
		/// <summary>
		/// Centers the box on the point, shifted by the element offset: width 50 and x 100 give
		/// Position.X 75 plus the offset.
		/// </summary>
		public override void MoveTo(int x, int y)
		{
			int w = Width;
			int h = Height;
			Position.X = x - w / 2 + ElementConstants.ElementOffset;
			Position.Y = y - h / 2 + ElementConstants.ElementOffset;
			UpdateOutline();
		}

		public override void Save(XmlDocument doc, XmlNode node, SaveReport report)
		{
			base.Save(doc, node, report);

			XmlHelper.Write(doc, node, "PictureFileName", pictureFileName, report);
		}
		public override void Load(XmlNode node, ResourceArchive archive)
		{
			base.Load(node, archive);

			// Archive loading resolves the path against an empty directory.
			this.ReadPicture(node, "");
		}
		public override void Load(XmlNode node, string dir)
		{
			base.Load(node, dir);

			this.ReadPicture(node, dir);
		}
		void ReadPicture(XmlNode node, string dir)
		{
			pictureFileName = XmlHelper.ReadPath(node, "PictureFileName", dir);
		}
		public override BaseOleObject Clone()
		{
			// Starts from a default instance so CopyTo can overwrite the base state; the file name
			// is copied afterwards.
			PictureGadget ret = new PictureGadget();
			CopyTo(ret);

			ret.pictureFileName = pictureFileName;

			return ret;
		}
	}
}
