using System.IO;

/// <summary>
/// Writes and reads the game's own files (slot screenshots, cached map pictures) as plain bytes.
/// </summary>
public class SaveLoad {

	public static void SaveFile(string FileName, byte[] FileBytes) {
		File.WriteAllBytes(FileName, FileBytes);
	}

	/// <summary>
	/// Returns the file's bytes as an object for the caller to cast to byte[], or null when there is
	/// no such file.
	/// </summary>
	public static object LoadFile(string FileName) {
		if (!File.Exists(FileName)) return null;
		return File.ReadAllBytes(FileName);
	}
}
