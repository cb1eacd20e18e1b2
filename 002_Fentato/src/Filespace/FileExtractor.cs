/*
 * Unpacks a zip archive's entries into a destination directory using ZipFile.ExtractToDirectory.
 */
using System.IO.Compression;

namespace Fentato.Filespace
{
	public class FileExtractor : FileExtracting
	{
		public void ExtractFile(string zipFilename, string destinationDirectory)
		{
			ZipFile.ExtractToDirectory(zipFilename, destinationDirectory);
		}
	}
}
