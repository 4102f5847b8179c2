
namespace WorkAround.IO {
	/// <summary>
	/// File access used by the social screenshot upload.
	/// </summary>
	public static class File {
		public static byte[] ReadAllBytes(string path) {
			return System.IO.File.ReadAllBytes(path);
		}
	}
}
