using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace A
{
	public class ContactPoint : AX
	{

		private IF direction;

		private Size shapeSize;
		private bool directConnection;

		public ContactPoint(IF dir, int y, Size shape)
			: base(KF.ZZ)
		{
			direction = dir;
			directConnection = directConnect;
			shapeSize = shape;
			View.Left = y;
			MakeBoundary();
		}
		public IF Dir
		{
			get
			{
				return direction;
			}
			set
			{
				direction = value;
			}
		}
		public int Y
		{
			get
			{
				return View.Left;
			}
			set
			{
				View.Left = value;
			}
		}
		public bool directConnect
		{
			get
			{
				return directConnection;
			}
			set
			{
				directConnection = value;
			}
		}
		public override void MakeBoundary()
		{
			IF d = Dir;
			if (d == IF.AZ)
			{
				MakeColumnBoundary();
			}
			else if (d == IF.ZZ)
			{
				MakeRowBoundary();
			}
		}

		public void MakeColumnBoundary()
		{
			Point[] p = new Point[3];

			int x = View.Left + BF.ratioRadius;

			p[0] = new Point(-5 + x, 0);
			p[1] = new Point(x, BF.ratioRadius - 1);
			p[2] = new Point(5 + x, 0);

			boundaryPath = new GraphicsPath();
			boundaryPath.AddPolygon(p);
		}
		public void MakeRowBoundary()
		{
			Point[] p = new Point[3];

			int x = View.Left + BF.ratioRadius;

			p[0] = new Point(0, -5 + x);
			p[1] = new Point(BF.ratioRadius - 1, x);
			p[2] = new Point(0, 5 + x);

			boundaryPath = new GraphicsPath();
			boundaryPath.AddPolygon(p);
		}

		public override void DrawMeProc(Graphics g, Point ofs)
		{
			switch (Dir)
			{
				case IF.AZ:

					DrawColumn(g, ofs, View.Left);

					break;

				case IF.ZZ:

					DrawRow(g, ofs, View.Left);

					break;
			}
		}
		private void DrawColumn(Graphics g, Point ofs, int y)
		{
			int l = ofs.X;
			int t = ofs.Y;

			GraphicsPath gb = (GraphicsPath)boundaryPath.Clone();
			Brush bd = new SolidBrush(Color.Yellow);
			Pen be = new Pen(Color.FromArgb(70, 0xff, 80, 80), 1);

			g.TranslateTransform(l, t);

			g.DrawLine(be, View.Left + BF.ratioRadius, 0, View.Left + BF.ratioRadius, shapeSize.Height + BF.ratioRadius);
			g.FillPath(bd, gb);

			g.ResetTransform();
		}
		private void DrawRow(Graphics g, Point ofs, int y)
		{
			int l = ofs.X;
			int t = ofs.Y;

			GraphicsPath gb = (GraphicsPath)boundaryPath.Clone();
			Brush bd = new SolidBrush(Color.Yellow);
			Pen be = new Pen(Color.FromArgb(70, 0xff, 80, 80), 1);

			g.TranslateTransform(l, t);

			g.DrawLine(be, 0, View.Left + BF.ratioRadius, shapeSize.Width + BF.ratioRadius, View.Left + BF.ratioRadius);
			g.FillPath(bd, gb);

			g.ResetTransform();
		}
		public override void Adjust(int x, int y)
		{
			switch (Dir)
			{
				case IF.AZ:

					View.Left = x;
					MakeBoundary();

					break;

				case IF.ZZ:

					View.Left = y;
					MakeBoundary();

					break;
			}
		}

		public override void WriteXml(XmlDocument doc, XmlNode node, SaveDCxt cx)
		{
			XmlNode nd1 = doc.CreateElement("ContactPoint");
			node.AppendChild(nd1);

			XmlNode nd2 = doc.CreateElement("Dir");
			nd2.InnerText = direction.ToString();
			nd1.AppendChild(nd2);
			XmlNode nd3 = doc.CreateElement("Direct");
			nd3.InnerText = directConnection.ToString();
			XmlNode nd4 = nd1.AppendChild(nd3);
			int y;
			y = View.Left;
			XmlNode nd5 = doc.CreateElement("AutoSideSetting");
			if (direction == IF.AZ)
			{
				if (View.Left < shapeSize.Width / 2)
					nd5.InnerText = "UpperLeft";
				else
				{
					nd5.InnerText = "LowerRight";
					y = shapeSize.Width - View.Left;
				}
			}
			else if (View.Left < shapeSize.Height / 2)
				nd5.InnerText = "UpperLeft";
			else
			{
				nd5.InnerText = "LowerRight";
				y = shapeSize.Height - View.Left;
			}
			XmlNode nd6 = nd1.AppendChild(nd5);
			XmlNode nd7 = doc.CreateElement("Distance");
			nd7.InnerText = y.ToString();
			XmlNode nd8 = nd1.AppendChild(nd7);
		}
		public override void ReadXml(XmlNode node, string dir)
		{
			XmlNode nd1 = node.SelectSingleNode("Dir");
			direction = nd1.InnerText == "OutLeft" ? IF.AZ : IF.ZZ;
			XmlNode nd2 = node.SelectSingleNode("Direct");
			directConnection = bool.Parse(nd2.InnerText);
			int setting;
			setting = int.Parse(node.SelectSingleNode("AutoSideSetting").InnerText);
			int y = int.Parse(node.SelectSingleNode("Distance").InnerText);
			if (direction == IF.AZ)
			{
				if (setting == 1)
					y = shapeSize.Width - y;
			}
			else
				if (setting == 1)
					y = shapeSize.Height - y;
			View.Left = y;
			MakeBoundary();
		}
		public override AX Clone()
		{
			ContactPoint cp = new ContactPoint(direction, View.Left, shapeSize);
			cp.directConnect = directConnection;
			Copy(cp); return cp;
		}
	}
}
