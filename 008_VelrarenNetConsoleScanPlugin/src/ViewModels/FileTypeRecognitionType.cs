namespace Velraren.Net.Console.ScanPlugin.ViewModels
{
	/// <summary>
	/// Specifies how file type should be determined
	/// </summary>
	public enum FileTypeRecognitionType
	{
		/// <summary>
		/// By file content
		/// </summary>
		Content,

		/// <summary>
		/// By file extension
		/// </summary>
		Extensions
	};
}
