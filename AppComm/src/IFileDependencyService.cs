namespace Pelrimex.AppComm
{
	/// <summary>
	/// Hands a downloaded file to the platform, which shows it to the user.
	/// </summary>
	public interface IFileDependencyService
	{
		/// <summary>
		/// Returns false when the platform could not open the file.
		/// </summary>
		bool OpenFile(byte[] file, string fileName);
	}
}
