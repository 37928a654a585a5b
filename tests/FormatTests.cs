/*
 * Tests for the lower-level pieces. They check that StringTable holds the YF member names at fixed
 * offsets and that EncryptReader decodes a resource according to its flag byte. They also check
 * that XmlHelper values written under one culture read back under another, and that reads of
 * absent values give defaults. Local helpers build the flagged, deflated and encrypted resources
 * that EncryptReader is handed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using Xunit;

namespace A.Tests
{
    public class FormatTests
    {
        [Fact]
        public void TheStringTableNamesTheElementKindsMessageHeaderCreates()
        {
            Assert.Equal(string.Empty, StringTable.Get(0));
            // offsets[i] pairs with kinds[i], so both arrays must keep the same length and order.
            // Renaming a YF member or shifting the table breaks this test.
            int[] offsets = { 208, 221, 243, 254, 265, 276, 304, 321, 336 };
            YF[] kinds = { YF.AZ, YF.WZ, YF.FZ, YF.OZ, YF.RZ, YF.HZ, YF.LZ, YF.SZ, YF.GZ };
            for (int i = 0; i < offsets.Length; i++)
                Assert.Equal(kinds[i].ToString(), StringTable.Get(offsets[i]));
        }

        /// <summary>
        /// Builds a four-byte prefix in which only byte 3 is set, to the flag, followed by the
        /// content. Ten content bytes give a 14-byte resource.
        /// </summary>
        static byte[] Resource(byte flag, byte[] content)
        {
            byte[] resource = new byte[4 + content.Length];
            resource[3] = flag;
            content.CopyTo(resource, 4);
            return resource;
        }

        /// <summary>
        /// ToArray is called after the using block, because the compressed data is complete only
        /// once the DeflateStream is disposed. MemoryStream.ToArray still works on the closed
        /// stream.
        /// </summary>
        static byte[] Deflate(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress))
                deflate.Write(data, 0, data.Length);
            return output.ToArray();
        }

        /// <summary>IV and key, then the DES-CBC cipher text.</summary>
        static byte[] Encrypt(byte[] data)
        {
            // The IV and key are fixed so the output is the same on every run. DES in .NET
            // defaults to CBC with PKCS7 padding, so the 58-byte text below pads to 64 bytes, and
            // the result is 8 + 8 + 64 = 80 bytes.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.IV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            des.Key = new byte[] { 11, 22, 33, 44, 55, 66, 77, 88 };
            byte[] cipher = des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            MemoryStream output = new MemoryStream();
            output.Write(des.IV, 0, 8);
            output.Write(des.Key, 0, 8);
            output.Write(cipher, 0, cipher.Length);
            return output.ToArray();
        }

        [Fact]
        public void EncryptReaderReadsPlainDeflatedAndEncryptedResources()
        {
            byte[] data = Encoding.UTF8.GetBytes("a table of strings, long enough to span several DES blocks");
            // The same first argument is passed in every case; only the flag and the content
            // change. The test pairs 0xFF with plain data and 0xF7 with deflated data.
            Assert.Equal(data, EncryptReader.Read(97L, new MemoryStream(Resource(0xFF, data))));
            Assert.Equal(data, EncryptReader.Read(97L, new MemoryStream(Resource(0xF7, Deflate(data)))));
            Assert.Equal(data, EncryptReader.Read(97L, new MemoryStream(Resource(0xFD, Encrypt(data)))));
            // The test pairs 0xFD with encrypted data. With 0xF5 the data was deflated and then
            // encrypted, so the reader has to decrypt first and inflate second.
            Assert.Equal(data, EncryptReader.Read(97L, new MemoryStream(Resource(0xF5, Encrypt(Deflate(data))))));
            // The flag byte alone decides: a plain flag hands deflated bytes back as they are.
            byte[] deflated = Deflate(data);
            Assert.Equal(deflated, EncryptReader.Read(97L, new MemoryStream(Resource(0xFF, deflated))));
        }

        [Fact]
        public void OxValuesComeBackUnderAnotherCulture()
        {
            // The thread's culture is restored in finally, so later tests on the same thread are
            // not affected.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode node = doc.AppendChild(doc.CreateElement("Values"));
                Font font = new Font(SystemFonts.DefaultFont.FontFamily, 9.5f, FontStyle.Bold | FontStyle.Italic);
                // The values are written under a culture that uses a decimal point and read under
                // one that uses a comma, so 9.5 has to survive the switch.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                XmlHelper.Write(doc, node, "Font", font);
                XmlHelper.Write(doc, node, "Color", Color.FromArgb(10, 20, 30, 40));
                // The position has its own overload, which takes no name; ReadPosition reads it
                // back, keeping the negative X.
                XmlHelper.Write(doc, node, new ObjectPosition(-5, 6, 7));
                XmlHelper.Write(doc, node, "Plain", (object)42);

                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Font read = XmlHelper.ReadFont(node, "Font");
                Assert.Equal(9.5f, read.Size);
                Assert.True(read.Bold && read.Italic);
                Assert.Equal(font.Name, read.Name);
                Assert.Equal(Color.FromArgb(10, 20, 30, 40), XmlHelper.ReadColor(node, "Color"));
                ObjectPosition position = XmlHelper.ReadPosition(node);
                Assert.Equal(new int[] { -5, 6, 7 }, new int[] { position.X, position.Y, position.Z });
                // Read returns the raw stored text, so the int comes back as "42".
                Assert.Equal("42", XmlHelper.Read(node, "Plain"));
                // A font written under a comma culture reads back under a point culture.
                XmlHelper.Write(doc, node, "Comma", font);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal(9.5f, XmlHelper.ReadFont(node, "Comma").Size);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void OxReadsOfMissingValuesGiveTheirDefaults()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.AppendChild(doc.CreateElement("Values"));
            XmlHelper.Write(doc, node, "File", (object)"pic.png");
            XmlHelper.Write(doc, node, "Empty", (object)string.Empty);
            // With a base directory, ReadPath joins the directory, StringTable.Get(359) and the
            // stored name. With an empty base, the name is returned alone.
            Assert.Equal("dir" + StringTable.Get(359) + "pic.png", XmlHelper.ReadPath(node, "File", "dir"));
            Assert.Equal("pic.png", XmlHelper.ReadPath(node, "File", string.Empty));
            // An empty stored value and an absent node both give the empty string, even when a
            // directory is given.
            Assert.Equal(string.Empty, XmlHelper.ReadPath(node, "Empty", "dir"));
            Assert.Equal(string.Empty, XmlHelper.ReadPath(node, "None", "dir"));
            // Read and ReadFont return null for an absent node, while ReadColor falls back to
            // Color.Black.
            Assert.Null(XmlHelper.Read(node, "None"));
            Assert.Null(XmlHelper.ReadFont(node, "None"));
            Assert.Equal(Color.Black, XmlHelper.ReadColor(node, "None"));
        }
    }
}
