/*
 * Makes two solid-colour images in the folder named by the first argument. It places one control
 * of each kind at fixed centres and renders them, then saves a header XML holding those controls
 * and two contact points, printing every file the save reports. It reads the XML back against the
 * folder, copies the result and renders the copy with its contact points. It then reads the same
 * XML again through a zip of the two images, from an empty working folder. Each load depends on
 * the current directory set just before it, so those assignments must keep their place in the
 * sequence.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Xml;
using A;

// Draws one of each control, saves them as a header, loads it back from the folder and from a zip.
class Header : MessageHeader
{
}

static class Program
{
    static void Main(string[] args)
    {
        // The path is made absolute before the current directory is changed, so a relative
        // argument keeps pointing at the same folder. Running without an argument fails here.
        string dir = Path.GetFullPath(args[0]);
        Directory.CreateDirectory(dir);
        // The larger image `a` serves as backgrounds and the header image, and `b` serves as
        // icons, thumbs and the head model.
        string a = Path.Combine(dir, "a.png"), b = Path.Combine(dir, "b.png");
        MakeImage(a, 40, 20, Color.SteelBlue);
        MakeImage(b, 16, 16, Color.Orange);

        PictureElement picture = new PictureElement(); picture.Mediathek = a;
        ButtonElement button = new ButtonElement(); button.BackgroundImage = a; button.LeftIcon = b; button.RightIcon = b;
        TextObject text = new TextObject(); text.Text = "Text";
        ScrollBarObject scroll = new ScrollBarObject(); scroll.ThumbImage = b;
        TabbarObject tabs = new TabbarObject(); tabs.BackgroundImage = a;
        mCharacter card = new mCharacter(); card.BackgroundImage = a; card.HeadModel = b;
        RectangleImageObject rect = new RectangleImageObject(); rect.ImagePath = a;
        mProgressBar progress = new mProgressBar();
        PictureGadget gadget = new PictureGadget(); gadget.PictureFileName = b;
        ControlObject[] controls = { picture, button, text, scroll, tabs, card, rect, progress, gadget };
        // Row i holds the centre for controls[i], so both arrays must keep the same length and
        // order. There are nine of each now.
        int[,] centres = { { 40, 40 }, { 140, 40 }, { 240, 40 }, { 130, 100 }, { 200, 150 }, { 520, 180 }, { 60, 200 }, { 130, 260 }, { 260, 220 } };
        for (int i = 0; i < controls.Length; i++)
            controls[i].MoveTo(centres[i, 0], centres[i, 1]);
        // This first render shows the controls straight from memory, with no contact points.
        Render(Path.Combine(dir, "controls.png"), controls, new ContactPoint[0]);

        // Save: the header's own values, one Element node per control, two contact points.
        XmlDocument doc = new XmlDocument();
        XmlNode root = doc.AppendChild(doc.CreateElement("Header"));
        SaveReport report = new SaveReport();
        // The handler prints each file the writes below pass to the report, with IsMissing true
        // when that path does not exist.
        report.FileSaved = delegate (SavedFile file) { Console.WriteLine("saved file {0} missing={1}", file.Name, file.IsMissing); };
        // The cast picks the plain-value overload. The next line passes the report, so the header
        // image path is reported and written like a control's file.
        XmlHelper.Write(doc, root, "Name", (object)"Example");
        XmlHelper.Write(doc, root, "ImagePath", a, report);
        XmlNode elements = root.AppendChild(doc.CreateElement("Elements"));
        foreach (ControlObject control in controls)
            control.Save(doc, elements.AppendChild(doc.CreateElement("Element")), report);
        XmlNode points = root.AppendChild(doc.CreateElement("ContactPoints"));
        // The header image's size is passed to both contact points.
        Size size = new Bitmap(a).Size;
        new ContactPoint(ContactDirection.AZ, 10, size).Save(doc, points, report);
        new ContactPoint(ContactDirection.ZZ, 15, size).Save(doc, points, report);
        string xml = Path.Combine(dir, "header.xml");
        doc.Save(xml);

        // Load from the folder. The card reads its image names as stored, so it looks in the
        // current folder.
        Environment.CurrentDirectory = dir;
        XmlDocument loaded = new XmlDocument();
        loaded.Load(xml);
        Header header = new Header();
        // Loading with a directory reads stored file names relative to dir.
        header.Load(loaded.DocumentElement, dir);
        Header copy = new Header();
        // CopyTo gives the copy its own clones of the elements and contact points, so drawing the
        // copy cannot disturb the header.
        header.CopyTo(copy);
        Render(Path.Combine(dir, "header.png"), (ControlObject[])copy.Elements.ToArray(typeof(ControlObject)),
            (ContactPoint[])copy.ImageContainers.ToArray(typeof(ContactPoint)));
        Print(header);

        // Load from a zip, in a folder where the short names are not files.
        string zip = Path.Combine(dir, "images.zip");
        // The archive is rebuilt on every run instead of being appended to.
        File.Delete(zip);
        using (ZipArchive archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
            foreach (string file in new string[] { a, b })
                using (Stream entry = archive.CreateEntry(Path.GetFileName(file)).Open())
                    entry.Write(File.ReadAllBytes(file), 0, (int)new FileInfo(file).Length);
        // A fresh empty folder becomes the current directory, so a short name cannot be found on
        // disk and must be served by the archive.
        Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(dir, "empty")).FullName;
        Header fromZip = new Header();
        // The same loaded document is reused; only the source of the images changes.
        fromZip.Load(loaded.DocumentElement, new ResourceArchive(zip));
        Render(Path.Combine(dir, "archive.png"), (ControlObject[])fromZip.Elements.ToArray(typeof(ControlObject)), new ContactPoint[0]);
        Print(fromZip);
    }

    static void MakeImage(string path, int width, int height, Color color)
    {
        // Fills the whole bitmap with one colour and saves it to the path.
        using (Bitmap bitmap = new Bitmap(width, height))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            bitmap.Save(path);
        }
    }

    static void Render(string path, ControlObject[] controls, ContactPoint[] points)
    {
        // Uses a fixed 640x360 canvas. Each control draws at its own position with a zero offset,
        // and contact points are drawn last, on top.
        using (Bitmap bitmap = new Bitmap(640, 360))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.WhiteSmoke);
                foreach (ControlObject control in controls)
                {
                    // A copy has not measured itself yet (the card's side column, for one).
                    control.UpdateOutline();
                    control.Draw(g, Point.Empty);
                }
                foreach (ContactPoint point in points)
                    point.Draw(g, Point.Empty);
            }
            bitmap.Save(path);
        }
    }

    /// <summary>
    /// Writes the header name, then one line per element with its type name, position and size.
    /// </summary>
    static void Print(MessageHeader header)
    {
        Console.WriteLine("header {0}", header.Name);
        foreach (ControlObject control in header.Elements)
            Console.WriteLine("  {0} at {1},{2} size {3}x{4}", control.GetType().Name, control.Position.X, control.Position.Y, control.Width, control.Height);
    }
}
