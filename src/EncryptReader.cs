/*
 * Reads a payload from a stream that starts with a short header. After three skipped bytes, a flag
 * byte decides whether the rest is DES-decrypted, deflate-decompressed, both, or returned as is.
 * The two static MemoryStreams are shared scratch buffers reused on every call, which is why the
 * public Read takes the lock before ReadCore.
 */
using System;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.IO;

namespace A
{
	internal class EncryptReader
	{
		private static readonly object syncRoot;
		private static readonly int decryptCapacity;
		private static readonly int inflateCapacity;
		private static readonly MemoryStream decryptBuffer;
		private static readonly MemoryStream inflateBuffer;

		static EncryptReader()
		{
			decryptBuffer = null;
			inflateBuffer = null;
			decryptCapacity = int.MaxValue;
			inflateCapacity = int.MinValue;
			decryptBuffer = new MemoryStream(0);
			inflateBuffer = new MemoryStream(0);
			syncRoot = new object();
		}

		public EncryptReader(){}

		/// <summary>
		/// Parses the 16 hex digits after "PublicKeyToken=" in the assembly name and returns them
		/// as 8 bytes in text order (on a little-endian machine); returns null when there is no
		/// token, when it is "null", or when parsing fails.
		/// </summary>
		private static byte[] GetPublicKeyToken(Assembly assembly)
		{
			try
			{
				string fullName = assembly.FullName;
				int index = fullName.IndexOf("PublicKeyToken=");
				if (index < 0)
				{
					index = fullName.IndexOf("publickeytoken=");
				}
				if (index < 0)
				{
					return null;
				}
				index = index + 15;
				if (fullName[index] == 'n' || fullName[index] == 'N')
				{
					return null;
				}
				string tokenText = fullName.Substring(index, 16);
				long token = long.Parse(tokenText, System.Globalization.NumberStyles.HexNumber);
				byte[] tokenBytes = BitConverter.GetBytes(token);
				Array.Reverse(tokenBytes);
				return tokenBytes;
			}
			catch{}
			return null;
		}

		internal static byte[] Read(Stream stream)
		{
			byte[] result;
			lock (syncRoot)
			{
				result = ReadCore(0x61L, stream);
			}
			return result;
		}
		/// <summary>
		/// The mode argument is not used; when taking the lock raises HostProtectionException, it
		/// calls ReadCore directly without the lock.
		/// </summary>
		internal static byte[] Read(long mode, Stream stream)
		{
			try
			{
				return Read(stream);
			}
			catch (HostProtectionException)
			{
				return ReadCore(0x61L, stream);
			}
		}
		internal static byte[] ReadCore(long mode, Stream stream)
		{
			Stream source = stream;
			MemoryStream output = null;

			int i;
			// Runs three times, discarding header bytes 1–3; the fourth byte is the flag byte.
			for (i = 1; i < 0x4; i = i + 1)
			{
				stream.ReadByte();
			}
			ushort flags = (ushort)stream.ReadByte();
			// Flags are stored inverted, so a flag is active when its bit is clear in the stored
			// byte.
			flags = (ushort)~flags;
			if ((flags & 0x0002) != 0)
			{
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				byte[] iv = new byte[0x08];
				// The header continues with an 8-byte IV and then an 8-byte key.
				stream.Read(iv, 0, 0x08);
				des.IV = iv;
				byte[] key = new byte[0x08];
				stream.Read(key, 0, 0x08);

				bool emptyKey = true;
				foreach (byte b in key)
				{
					if (b != 0)
					{
						emptyKey = false;
						break;
					}
				}
				// An all-zero key field means the key comes from the executing assembly's public
				// key token.
				if (emptyKey)
				{
					key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
				}
				des.Key = key;

				if (decryptBuffer == null)
				{
					if (decryptCapacity == int.MaxValue)
					{
						decryptBuffer.Capacity = (int)stream.Length;
					}
					else
					{
						decryptBuffer.Capacity = decryptCapacity;
					}
				}
				decryptBuffer.SetLength(0L);
				decryptBuffer.Position = 0L;

				ICryptoTransform transform = des.CreateDecryptor();
				int inputBlockSize = transform.InputBlockSize;
				byte[] outputBlock = new byte[transform.OutputBlockSize];
				byte[] inputBlock = new byte[transform.InputBlockSize];

				int position = (int)stream.Position;
				int written;
				// Full blocks are transformed while more than one block remains, leaving the last
				// 1 to 8 bytes for TransformFinalBlock, which removes padding. With data starting
				// at 20 and length 44, blocks at 20 and 28 go through the loop and 36–43 is the
				// final block.
				while (position + inputBlockSize < stream.Length)
				{
					stream.Read(inputBlock, 0, inputBlockSize);
					written = transform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
					decryptBuffer.Write(outputBlock, 0, written);
					position = position + inputBlockSize;
				}
				stream.Read(inputBlock, 0, (int)(stream.Length - position));
				byte[] finalBlock = transform.TransformFinalBlock(inputBlock, 0, (int)(stream.Length - position));
				decryptBuffer.Write(finalBlock, 0, finalBlock.Length);

				// Decompression, if flagged, then reads the decrypted bytes from the start instead
				// of the raw stream.
				source = decryptBuffer;
				source.Position = 0L;
				output = decryptBuffer;

			}
			if ((flags & 0x0008) != 0)
			{
				if (inflateBuffer == null)
				{
					if (inflateCapacity == int.MinValue)
					{
						inflateBuffer.Capacity = (int)source.Length * 2;
					}
					else
					{
						inflateBuffer.Capacity = inflateCapacity;
					}
				}

				inflateBuffer.SetLength(0L);
				inflateBuffer.Position = 0L;
				// Without decryption, this inflates directly from the caller's stream at its
				// current position.
				DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);
				int bufferSize = 1000;
				byte[] buffer = new byte[bufferSize];

				int read;
				do
				{
					read = inflater.Read(buffer, 0, bufferSize);
					if (read > 0)
					{
						inflateBuffer.Write(buffer, 0, read);
					}
				} while (read > 0);
				output = inflateBuffer;

			}
			if (output != null)
			{
				return output.ToArray();
			}
			else
			{
				// With neither flag set, the remaining bytes after the header are returned
				// unchanged.
				byte[] rest = new byte[stream.Length - stream.Position];
				stream.Read(rest, 0, rest.Length);
				return rest;
			}
		}
	}
}
