using System.Collections.Generic;
using System.IO;

namespace Fentato.Filespace
{
	/// <summary>
	/// File reads and writes, so tests can replace the file system.
	/// </summary>
	public interface FileHandling
	{
		void SaveToFile(string filename, Stream stream);

		string LoadTextFromFile(string filename);

		/// <summary>
		/// Texts of the files in folderPath (not its subfolders) that match searchPattern, keyed by
		/// file name.
		/// </summary>
		Dictionary<string, string> LoadTextsFromPath(string folderPath, string searchPattern);

		void DeleteFilesInPath(string folderPath);
	}
}
