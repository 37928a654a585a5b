/*
 * Keeps a connection marker at one spot along the top edge (AZ) or left edge (ZZ) of a shape,
 * holding that one coordinate in Position.X. Construction, MoveTo and Load set the coordinate and
 * rebuild the triangular outline, and Draw renders that outline together with a guide line across
 * the shape. Save stores the spot as a distance from the nearer end of the edge, and Load turns it
 * back using the shapeSize given at construction, so both need the same shape size to match.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace A
{
	public class ContactPoint : BaseOleObject
	{

		/// <summary>
		/// Chooses the edge: AZ places the marker along the top, ZZ along the left side.
		/// </summary>
		private ContactDirection direction;

		/// <summary>
		/// Shape extent that bounds the guide line in Draw and is the reference for the near/far
		/// split in Save and Load.
		/// </summary>
		private Size shapeSize;
		private bool directConnection;

		public ContactPoint(ContactDirection dir, int y, Size shape)
			: base(ObjectKind.ContactPoint)
		{
			direction = dir;
			directConnection = directConnect;
			shapeSize = shape;
			Position.X = y;
			UpdateOutline();
		}
		public ContactDirection Dir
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
		/// <summary>
		/// Exposes the single edge coordinate, which is kept in Position.X whatever the direction.
		/// </summary>
		public int Y
		{
			get
			{
				return Position.X;
			}
			set
			{
				Position.X = value;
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
		/// <summary>
		/// A direction other than AZ or ZZ leaves the previous outline in place.
		/// </summary>
		public override void UpdateOutline()
		{
			if (Dir == ContactDirection.AZ)
			{
				MakeColumnBoundary();
			}
			else if (Dir == ContactDirection.ZZ)
			{
				MakeRowBoundary();
			}
		}

		/// <summary>
		/// Builds a 10-pixel-wide triangle pointing down into the shape. For Position.X 40 with
		/// offset d, the base runs from (35+d, 0) to (45+d, 0) and the tip sits at (40+d, d-1).
		/// </summary>
		public void MakeColumnBoundary()
		{
			Point[] p = new Point[3];

			int x = Position.X + ElementConstants.ElementOffset;

			p[0] = new Point(-5 + x, 0);
			p[1] = new Point(x, ElementConstants.ElementOffset - 1);
			p[2] = new Point(5 + x, 0);

			outline = new GraphicsPath();
			outline.AddPolygon(p);
		}
		/// <summary>
		/// Mirror of MakeColumnBoundary with the axes swapped, so the triangle points right from
		/// the left edge.
		/// </summary>
		public void MakeRowBoundary()
		{
			Point[] p = new Point[3];

			int x = Position.X + ElementConstants.ElementOffset;

			p[0] = new Point(0, -5 + x);
			p[1] = new Point(ElementConstants.ElementOffset - 1, x);
			p[2] = new Point(0, 5 + x);

			outline = new GraphicsPath();
			outline.AddPolygon(p);
		}

		public override void Draw(Graphics g, Point ofs)
		{
			switch (Dir)
			{
				case ContactDirection.AZ:

					DrawColumn(g, ofs, Position.X);

					break;

				case ContactDirection.ZZ:

					DrawRow(g, ofs, Position.X);

					break;
			}
		}
		/// <summary>
		/// The parameter y is not read; Position.X is used directly.
		/// </summary>
		private void DrawColumn(Graphics g, Point ofs, int y)
		{
			int l = ofs.X;
			int t = ofs.Y;

			GraphicsPath path = (GraphicsPath)outline.Clone();
			Brush brush = new SolidBrush(Color.Yellow);
			Pen pen = new Pen(Color.FromArgb(70, 0xff, 80, 80), 1);

			// Shifts drawing by the caller's offset; ResetTransform afterwards sets the Graphics
			// back to identity rather than restoring any earlier transform.
			g.TranslateTransform(l, t);

			// Vertical guide line through the marker, running down the full shape height plus the
			// offset.
			g.DrawLine(pen, Position.X + ElementConstants.ElementOffset, 0, Position.X + ElementConstants.ElementOffset, shapeSize.Height + ElementConstants.ElementOffset);
			g.FillPath(brush, path);

			g.ResetTransform();
			path.Dispose();
			brush.Dispose();
			pen.Dispose();
		}
		private void DrawRow(Graphics g, Point ofs, int y)
		{
			int l = ofs.X;
			int t = ofs.Y;

			GraphicsPath path = (GraphicsPath)outline.Clone();
			Brush brush = new SolidBrush(Color.Yellow);
			Pen pen = new Pen(Color.FromArgb(70, 0xff, 80, 80), 1);

			g.TranslateTransform(l, t);

			g.DrawLine(pen, 0, Position.X + ElementConstants.ElementOffset, shapeSize.Width + ElementConstants.ElementOffset, Position.X + ElementConstants.ElementOffset);
			g.FillPath(brush, path);

			g.ResetTransform();
			path.Dispose();
			brush.Dispose();
			pen.Dispose();
		}
		/// <summary>
		/// Only the coordinate along the marker's edge is taken: x for a top marker, y for a left
		/// marker; the other argument is ignored.
		/// </summary>
		public override void MoveTo(int x, int y)
		{
			switch (Dir)
			{
				case ContactDirection.AZ:

					Position.X = x;
					UpdateOutline();

					break;

				case ContactDirection.ZZ:

					Position.X = y;
					UpdateOutline();

					break;
			}
		}

		public override void Save(XmlDocument doc, XmlNode node, SaveReport report)
		{
			XmlNode pointNode = doc.CreateElement("ContactPoint");
			node.AppendChild(pointNode);

			XmlNode dirNode = doc.CreateElement("Dir");
			dirNode.InnerText = direction.ToString();
			pointNode.AppendChild(dirNode);
			XmlNode directNode = doc.CreateElement("Direct");
			directNode.InnerText = directConnection.ToString();
			pointNode.AppendChild(directNode);
			int y = Position.X;
			XmlNode sideNode = doc.CreateElement("AutoSideSetting");
			// Measures from the nearer end of the edge. With width 200 and Position.X 150, the
			// side is LowerRight and Distance is 200 - 150 = 50; at Position.X 60 it is UpperLeft
			// with Distance 60.
			if (direction == ContactDirection.AZ)
			{
				if (Position.X < shapeSize.Width / 2)
					sideNode.InnerText = "UpperLeft";
				else
				{
					sideNode.InnerText = "LowerRight";
					y = shapeSize.Width - Position.X;
				}
			}
			else if (Position.X < shapeSize.Height / 2)
				sideNode.InnerText = "UpperLeft";
			else
			{
				sideNode.InnerText = "LowerRight";
				y = shapeSize.Height - Position.X;
			}
			pointNode.AppendChild(sideNode);
			XmlNode distanceNode = doc.CreateElement("Distance");
			distanceNode.InnerText = y.ToString();
			pointNode.AppendChild(distanceNode);
		}
		public override void Load(XmlNode node, string dir)
		{
			XmlNode dirNode = node.SelectSingleNode("Dir");
			// Any text other than "AZ" gives ZZ.
			direction = dirNode.InnerText == ContactDirection.AZ.ToString() ? ContactDirection.AZ : ContactDirection.ZZ;
			XmlNode directNode = node.SelectSingleNode("Direct");
			directConnection = bool.Parse(directNode.InnerText);
			// Any side text other than "LowerRight" counts as measured from the upper-left end.
			int setting = node.SelectSingleNode("AutoSideSetting").InnerText == "LowerRight" ? 1 : 0;
			int y = int.Parse(node.SelectSingleNode("Distance").InnerText);
			if (direction == ContactDirection.AZ)
			{
				// Reverses Save: Distance 50 on LowerRight with width 200 gives Position.X 150
				// again.
				if (setting == 1)
					y = shapeSize.Width - y;
			}
			else
				if (setting == 1)
					y = shapeSize.Height - y;
			Position.X = y;
			UpdateOutline();
		}
		public override BaseOleObject Clone()
		{
			ContactPoint cp = new ContactPoint(direction, Position.X, shapeSize);
			cp.directConnect = directConnection;
			CopyTo(cp); return cp;
		}
	}
}
