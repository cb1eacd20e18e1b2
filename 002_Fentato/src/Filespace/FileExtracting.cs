/*
 * Interface for unpacking the zip file zipFilename into destinationDirectory.
 */
namespace Fentato.Filespace
{
	public interface FileExtracting
	{
		void ExtractFile(string zipFilename, string destinationDirectory);
	}
}
