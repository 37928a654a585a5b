using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace A
{
	public class PictureGadget : NF
	{

		private string pictureFileName;

		public PictureGadget()
			: base(YF.OZ, "Picture")
		{
			Width = 50;
			Height = 50;
			View.Left = 30;
			View.Top = 30;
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
		public override void DrawMeProc(Graphics g, Point test)
		{
			int l = test.X + View.Left;
			int t = test.Y + View.Top;

			if (pictureFileName != string.Empty)
			{
				Bitmap bmp = null;
				if (File.Exists(pictureFileName))
					bmp = new Bitmap(pictureFileName);
				else if (resourceArchive != null)
					bmp = new Bitmap(resourceArchive.OpenRead(pictureFileName));

				if (bmp != null)
				{
					int w = Width;
					int h = Height;
					Rectangle filltov = new Rectangle(l, t, w, h);
					g.DrawImage(bmp, filltov);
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
		public override void MakeBoundary()
		{
			GraphicsPath gb = new GraphicsPath();
			int l = View.Left;
			int t = View.Top;
			int w = Width;
			int h = Height;

			RectangleF rect = new RectangleF(0, 0, w, h);
			rect.Offset(l, t);
			gb.AddRectangle(rect);
			boundaryPath = gb;
		}
		public override void Adjust(int x, int y)
		{
			int w = Width;
			int h = Height;
			View.Left = x - w / 2 + BF.ratioRadius;
			View.Top = y - h / 2 + BF.ratioRadius;
			MakeBoundary();
		}

		public override void WriteXml(XmlDocument doc, XmlNode node, SaveDCxt cx)
		{
			base.WriteXml(doc, node, cx);

			OX.WriteAttribute(doc, node, "PictureFileName", pictureFileName, cx);
		}
		public override void ReadXml(XmlNode node, LoadDCxt cx)
		{
			base.ReadXml(node, cx);

			this.ReadPicture(node, "");
		}
		public override void ReadXml(XmlNode node, string dir)
		{
			base.ReadXml(node, dir);

			this.ReadPicture(node, dir);
		}
		void ReadPicture(XmlNode node, string dir)
		{
			pictureFileName = OX.GetAttribute(node, "PictureFileName", dir);
		}
		public override AX Clone()
		{
			PictureGadget ret = new PictureGadget();
			Copy(ret);

			ret.pictureFileName = pictureFileName;

			return ret;
		}
	}
}
