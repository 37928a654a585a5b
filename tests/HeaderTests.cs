/*
 * Tests for MessageHeader through the empty Header subclass. The Header method builds header XML
 * from StringTable names, each control's own Save and each guide's own Save. The tests load it
 * from a directory or an archive and check element kinds, order, names, widths and guides. Further
 * tests cover that CopyTo produces separate objects, how ContactPoint draws, moves and saves, and
 * what saving reports for existing and missing files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using Xunit;

namespace A.Tests
{
    public class HeaderTests
    {
        readonly string dir = H.Dir();
        /// <summary>
        /// This size is passed to every guide.
        /// </summary>
        static readonly Size Shape = new Size(100, 60);

        /// <summary>
        /// Builds one control of each of the nine kinds, named c0..c8 with widths 30..38. The
        /// distinct values let a test check each element by its index after loading, so the order
        /// matters.
        /// </summary>
        static ControlObject[] Nine()
        {
            ControlObject[] controls = { new PictureElement(), new TextObject(), new ButtonElement(), new PictureGadget(),
                new ScrollBarObject(), new mProgressBar(), new TabbarObject(), new mCharacter(), new RectangleImageObject() };
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].ControlName = "c" + i;
                controls[i].Width = 30 + i;
            }
            return controls;
        }

        /// <summary>A header's XML: its own values, the controls' own Save, the guides' own Save.</summary>
        XmlNode Header(string image, IEnumerable<BaseOleObject> controls, IEnumerable<ContactPoint> points, SaveReport report)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("Header"));
            XmlHelper.Write(doc, root, StringTable.Get(1), (object)"Main");
            XmlHelper.Write(doc, root, StringTable.Get(10), image, report);
            // Both flags read back true, as AutoSize and UseImage.
            XmlHelper.Write(doc, root, StringTable.Get(41), (object)true);
            XmlHelper.Write(doc, root, StringTable.Get(60), (object)true);
            int[] clip = { 81, 98, 113, 132 };
            for (int i = 0; i < clip.Length; i++)
                XmlHelper.Write(doc, root, StringTable.Get(clip[i]), (object)(i + 1));
            XmlNode elements = root.AppendChild(doc.CreateElement(StringTable.Get(153)));
            foreach (BaseOleObject control in controls)
                control.Save(doc, elements.AppendChild(doc.CreateElement(StringTable.Get(170))), report);
            XmlNode guides = root.AppendChild(doc.CreateElement(StringTable.Get(362)));
            foreach (ContactPoint point in points)
                point.Save(doc, guides, report);
            return root;
        }

        /// <summary>
        /// Two AZ guides at 20 and 70 and two ZZ guides at 10 and 50. A new array is built on every
        /// call, so tests compare values, not references.
        /// </summary>
        ContactPoint[] Guides()
        {
            return new ContactPoint[] { new ContactPoint(ContactDirection.AZ, 20, Shape), new ContactPoint(ContactDirection.AZ, 70, Shape),
                new ContactPoint(ContactDirection.ZZ, 10, Shape), new ContactPoint(ContactDirection.ZZ, 50, Shape) };
        }

        [Fact]
        public void LoadFromDirectoryBuildsTheNineKindsAndTheGuides()
        {
            string image = H.Image(dir, "header.png", Shape.Width, Shape.Height, Color.Gray);
            ControlObject[] controls = Nine();
            XmlNode node = Header(image, controls, Guides(), H.Report());
            // An element of no known kind is skipped.
            XmlNode unknown = node.SelectSingleNode(StringTable.Get(153)).AppendChild(node.OwnerDocument.ImportNode(H.Save(new TextObject()), true));
            unknown.SelectSingleNode(StringTable.Get(185)).InnerText = "None";

            Header header = new Header();
            header.Load(node, dir);
            Assert.Equal("Main", header.Name);
            Assert.True(header.AutoSize);
            Assert.True(header.UseImage);
            Assert.Equal(new Rectangle(1, 2, 3, 4), header.ClipRectangle);
            Assert.Equal(controls.Length, header.Elements.Count);
            for (int i = 0; i < controls.Length; i++)
            {
                ControlObject loaded = (ControlObject)header.Elements[i];
                Assert.IsType(controls[i].GetType(), loaded);
                Assert.Equal("c" + i, loaded.ControlName);
                Assert.Equal(30 + i, loaded.Width);
            }
            ContactPoint[] saved = Guides();
            Assert.Equal(saved.Length, header.ImageContainers.Count);
            for (int i = 0; i < saved.Length; i++)
            {
                ContactPoint loaded = (ContactPoint)header.ImageContainers[i];
                Assert.Equal(saved[i].Dir, loaded.Dir);
                // Guides are compared by Dir and Position.X, in saved order.
                Assert.Equal(saved[i].Position.X, loaded.Position.X);
            }
        }

        [Fact]
        public void LoadFromDirectoryThrowsWhenTheHeaderImageIsMissing()
        {
            XmlNode node = Header("gone.png", Nine(), Guides(), H.Report());
            // "gone.png" does not exist in dir, so loading fails. Any exception type is accepted.
            Assert.ThrowsAny<Exception>(() => new Header().Load(node, dir));
        }

        [Fact]
        public void LoadThroughTheArchiveDrawsTheArchivesImages()
        {
            string image = H.Image(dir, "pic.png", 20, 20, Color.Blue);
            PictureElement picture = new PictureElement();
            picture.Mediathek = image;
            ControlObject[] controls = Nine();
            controls[0] = picture;
            XmlNode node = Header(image, controls, Guides(), H.Report());

            Header header = new Header();
            // Through the archive, the header and the picture keep their short stored names, and
            // the picture still draws blue.
            header.Load(node, new ResourceArchive(H.Zip(dir, image)));
            Assert.Equal("pic.png", header.ImagePath);
            Assert.Equal(controls.Length, header.Elements.Count);
            PictureElement loaded = Assert.IsType<PictureElement>(header.Elements[0]);
            Assert.Equal("pic.png", loaded.Mediathek);
            H.Pixel(Color.Blue, H.Draw(loaded), 105, 105);
        }

        [Fact]
        public void CopyToGivesTheTargetItsOwnCopies()
        {
            string image = H.Image(dir, "header.png", Shape.Width, Shape.Height, Color.Gray);
            Header source = new Header();
            source.Load(Header(image, Nine(), Guides(), H.Report()), dir);
            // Separator is set after Load so the test checks that CopyTo copies it too.
            source.Separator = true;
            Header target = new Header();
            target.Name = "Other";
            target.Elements.Add(new TextObject());

            source.CopyTo(target);
            // The target keeps its own Name, while its earlier TextObject is replaced: its element
            // count ends equal to the source's.
            Assert.Equal("Other", target.Name);
            Assert.True(target.Separator);
            Assert.True(target.AutoSize);
            Assert.True(target.UseImage);
            Assert.Equal(source.ImagePath, target.ImagePath);
            Assert.Equal(source.ClipRectangle, target.ClipRectangle);
            Assert.Equal(source.Elements.Count, target.Elements.Count);
            for (int i = 0; i < source.Elements.Count; i++)
            {
                ControlObject a = (ControlObject)source.Elements[i], b = (ControlObject)target.Elements[i];
                Assert.NotSame(a, b);
                Assert.IsType(a.GetType(), b);
                Assert.Equal(a.ControlName, b.ControlName);
                Assert.Equal(a.Position.X, b.Position.X);
            }
            Assert.Equal(source.ImageContainers.Count, target.ImageContainers.Count);
            for (int i = 0; i < source.ImageContainers.Count; i++)
            {
                ContactPoint a = (ContactPoint)source.ImageContainers[i], b = (ContactPoint)target.ImageContainers[i];
                Assert.NotSame(a, b);
                Assert.Equal(a.Dir, b.Dir);
                Assert.Equal(a.Position.X, b.Position.X);
            }
        }

        [Fact]
        public void ContactPointDrawsItsMarkerMovesAndSavesBothSides()
        {
            // The AZ marker is at x=20 near the top and the ZZ marker at y=20 near the left edge;
            // each shows yellow.
            ContactPoint column = new ContactPoint(ContactDirection.AZ, 20, Shape);
            H.Pixel(Color.Yellow, H.Draw(column), 30, 2);
            ContactPoint row = new ContactPoint(ContactDirection.ZZ, 20, Shape);
            H.Pixel(Color.Yellow, H.Draw(row), 2, 30);
            Assert.True(row.HitTest(new Point(2, 30)));

            column.MoveTo(75, 5);
            row.MoveTo(5, 45);
            Assert.Equal(75, column.Position.X);
            // An AZ guide takes X from MoveTo (75), while a ZZ guide stores the Y argument (45) in
            // Position.X.
            Assert.Equal(45, row.Position.X);
            // At 75, the column marker reaches (85,2), at least 10 pixels to the right of its
            // position.
            Assert.True(column.HitTest(new Point(85, 2)));

            foreach (ContactPoint point in new ContactPoint[] { column, row, new ContactPoint(ContactDirection.AZ, 20, Shape), new ContactPoint(ContactDirection.ZZ, 10, Shape) })
            {
                XmlNode node = H.Save(point);
                // Save writes a child under the given node, so Load reads FirstChild. The target
                // starts as AZ at 0, so Dir and position must come from the XML.
                ContactPoint loaded = new ContactPoint(ContactDirection.AZ, 0, Shape);
                loaded.Load(node.FirstChild, dir);
                Assert.Equal(point.Dir, loaded.Dir);
                Assert.Equal(point.Position.X, loaded.Position.X);
                ContactPoint copy = (ContactPoint)point.Clone();
                Assert.Equal(point.Dir, copy.Dir);
                Assert.Equal(point.Position.X, copy.Position.X);
            }
        }

        [Fact]
        public void SavingReportsEachFileAndWritesAnExistingOneByItsShortName()
        {
            string image = H.Image(dir, "pic.png", 4, 4, Color.Blue);
            string missing = Path.Combine(dir, "gone.png");
            PictureElement picture = new PictureElement();
            picture.Mediathek = image;
            picture.StubImageName = missing;
            List<string> reported = new List<string>();
            SaveReport report = new SaveReport();
            report.FileSaved = delegate (SavedFile file) { reported.Add(file.Name + "=" + file.IsMissing); };

            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.AppendChild(doc.CreateElement(StringTable.Get(170)));
            picture.Save(doc, node, report);
            // Files are reported in order, Mediathek then StubImageName, each as name=IsMissing.
            // The empty value under StringTable.Get(458) is not reported.
            Assert.Equal(new string[] { image + "=False", missing + "=True" }, reported);
            // An existing file is written by its short name, while a missing one keeps its full
            // path.
            Assert.Equal("pic.png", node.SelectSingleNode(StringTable.Get(414)).InnerText);
            Assert.Equal(missing, node.SelectSingleNode(StringTable.Get(483)).InnerText);
            Assert.Equal(string.Empty, node.SelectSingleNode(StringTable.Get(458)).InnerText);

            XmlNode unreported = doc.CreateElement(StringTable.Get(170));
            // A report with no FileSaved handler still gives the same short name.
            picture.Save(doc, unreported, new SaveReport());
            Assert.Equal("pic.png", unreported.SelectSingleNode(StringTable.Get(414)).InnerText);
        }
    }
}
