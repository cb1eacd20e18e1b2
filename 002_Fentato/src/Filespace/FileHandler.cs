/*
 * Moves data between memory and disk: saves a stream to a file, reads one file or each matching
 * top-level file of a folder, and empties a folder.
 */
using System.Collections.Generic;
using System.IO;

namespace Fentato.Filespace
{
	public class FileHandler : FileHandling
	{
		public void SaveToFile(string filename, Stream stream)
		{
			// File.Create replaces any existing file, and copying starts at the stream's current
			// position.
			using (var fileStream = File.Create(filename))
			{
				stream.CopyTo(fileStream);
			}
		}

		public string LoadTextFromFile(string filename)
		{
			string result = null;

			using (var reader = File.OpenText(filename))
			{
				result = reader.ReadToEnd();
			}

			return result;
		}

		public Dictionary<string,string> LoadTextsFromPath(string folderPath, string searchPattern)
		{
			var dictionary = new Dictionary<string, string>();

			var directory = new DirectoryInfo(folderPath);

			var files = directory.GetFiles(searchPattern, SearchOption.TopDirectoryOnly);

			foreach (var file in files)
			{
				string value = LoadTextFromFile(file.FullName);

				if (value != null)
				{
					// Keyed by bare file name, which is unique because only one folder level is
					// searched.
					dictionary.Add(file.Name, value);
				}
			}

			return dictionary;
		}

		public void DeleteFilesInPath(string folderPath)
		{
			var directory = new DirectoryInfo(folderPath);

			foreach (var file in directory.GetFiles())
			{
				file.Delete();
			}

			foreach (var directory2 in directory.GetDirectories())
			{
				// Subfolders are removed with their contents; the folder itself stays.
				directory2.Delete(true);
			}
		}
	}
}
