using System.IO;
using System.IO.Compression;
namespace A
{
	/// <summary>
	/// Model that serves images from a zip archive when a name is not a file on disk.
	/// </summary>
	public class ResourceArchive
	{
		private string archivePath;
		public ResourceArchive(string archivePath)
		{
			this.archivePath = archivePath;
		}
		/// <summary>
		/// Returns the bytes of the entry called name, at position 0.
		/// </summary>
		public MemoryStream OpenRead(string name)
		{
			using (ZipArchive archive = new ZipArchive(File.OpenRead(this.archivePath), ZipArchiveMode.Read))
			{
				ZipArchiveEntry entry = archive.GetEntry(name);
				if (entry == null)
				{
					throw new FileNotFoundException(name, name);
				}
				MemoryStream result = new MemoryStream();
				using (Stream source = entry.Open())
				{
					source.CopyTo(result);
				}
				result.Position = 0;
				return result;
			}
		}
	}
}
