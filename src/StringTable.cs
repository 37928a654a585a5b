/*
 * Holds a byte table loaded once from an embedded resource and returns its entries, looked up by
 * byte offset, as interned strings.
 */
using System;
using System.Text;
using System.IO;
namespace A
{
	/// <summary>
	/// String table read once, in the static constructor, from an embedded resource through EncryptReader.
	/// </summary>
	internal class StringTable
	{
		internal static readonly byte[] data;
		static StringTable()
		{
			EmbeddedAssemblyLoader.Initialize();
			if (StringTable.data == null)
			{
				string buffer = "TW9ycGhTa2luVHlwZXMk";
				byte[] buffer2 = System.Convert.FromBase64String(buffer);
				buffer = Encoding.UTF8.GetString(buffer2, 0, buffer2.Length);
				System.IO.Stream resFile = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(buffer);
				StringTable.data = EncryptReader.Read(97L, resFile);
			}
		}
		
		/// <summary>
		/// index is a byte offset to a length prefix. A top bit of 0 means a one-byte length, top
		/// bits 10 mean a 14-bit length over two bytes, and top bits 11 mean a 30-bit length over
		/// four bytes. For example, the bytes 0x81 0x02 give 258 bytes, read as 129 UTF-16
		/// characters.
		/// </summary>
		internal static string Get(int index)
		{
			int length = 0;
			if ((StringTable.data[index] & 128) == 0)
			{
				length = (int)StringTable.data[index];
				index++;
			}
			else
			{
				if ((StringTable.data[index] & 64) == 0)
				{
					length = (int)((StringTable.data[index] & 127) << 8);
					length |= (int)StringTable.data[index + 1];
					index += 2;
				}
				else
				{
					length = (int)((StringTable.data[index] & 63) << 24);
					length |= (int)StringTable.data[index + 1] << 16;
					length |= (int)StringTable.data[index + 2] << 8;
					length |= (int)StringTable.data[index + 3];
					index += 4;
				}
			}
			// A zero length returns string.Empty without reading any text bytes.
			if (length < 1)
			{
				return (string.Empty);
			}
			string tmp = Encoding.Unicode.GetString(StringTable.data, index, length);
			return (string.Intern(tmp));
		}
	}
}
