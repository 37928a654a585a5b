/*
 * Test helpers that make a fresh temp directory, write solid-color images into it, pack files into
 * a zip, and save objects to XML and load them back. RoundTrip saves once and loads two new
 * objects from the same node: one reads from the directory, the other from a zip of the given
 * files. Those files must already be in the directory when it is called. Draw renders an object
 * onto a white 400 by 400 bitmap, and Pixel checks one pixel's color.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace A.Tests
{
    /// <summary>MessageHeader is abstract; its caller supplies the class.</summary>
    class Header : MessageHeader
    {
    }

    static class H
    {
        public static string Dir()
        {
            // The "N" format gives 32 hex digits with no dashes, so each call gets its own
            // directory; nothing here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "a-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Image(string dir, string name, int width, int height, Color color)
        {
            string path = Path.Combine(dir, name);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                bitmap.Save(path);
            }
            return path;
        }

        public static string Zip(string dir, params string[] files)
        {
            string zip = Path.Combine(dir, "images.zip");
            // The archive owns the stream from File.Create and closes it on dispose, which
            // finishes the zip before its path is returned.
            using (ZipArchive archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
                foreach (string file in files)
                    using (Stream entry = archive.CreateEntry(Path.GetFileName(file)).Open())
                    {
                        byte[] bytes = File.ReadAllBytes(file);
                        entry.Write(bytes, 0, bytes.Length);
                    }
            return zip;
        }

        public static SaveReport Report()
        {
            SaveReport report = new SaveReport();
            // An empty handler lets tests ignore FileSaved.
            report.FileSaved = delegate (SavedFile file) { };
            return report;
        }

        /// <summary>The object's own Save into an Element node of a new document.</summary>
        public static XmlNode Save(BaseOleObject o)
        {
            XmlDocument doc = new XmlDocument();
            // The root element's name comes from StringTable entry 170.
            XmlNode node = doc.AppendChild(doc.CreateElement(StringTable.Get(170)));
            o.Save(doc, node, Report());
            return node;
        }

        /// <summary>Saves o, then loads it back both ways: from the directory and through a zip of files.</summary>
        public static T[] RoundTrip<T>(T o, string dir, params string[] files) where T : ControlObject, new()
        {
            XmlNode node = Save(o);
            T fromDir = new T();
            fromDir.Load(node, dir);
            T fromZip = new T();
            fromZip.Load(node, new ResourceArchive(Zip(dir, files)));
            return new T[] { fromDir, fromZip };
        }

        public static Bitmap Draw(BaseOleObject o)
        {
            Bitmap bitmap = new Bitmap(400, 400);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                // Drawing starts at the top-left, so anything beyond 400 pixels is cut off.
                o.Draw(g, Point.Empty);
            }
            return bitmap;
        }

        public static void Pixel(Color expected, Bitmap bitmap, int x, int y)
        {
            // Comparing ARGB integers matches channels only, since Color equality also compares
            // names.
            Assert.Equal(expected.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
        }
    }
}
