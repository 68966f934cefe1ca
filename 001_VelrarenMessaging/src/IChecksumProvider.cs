namespace Velraren.Messaging
{
	/// <summary>
	/// Represents a checksum provider.
	/// </summary>
	public interface IChecksumProvider
	{
		/// <summary>
		/// Checks the checksum over the range from startIndex to endIndex, while Calculate always
		/// covers the whole buffer.
		/// </summary>
		bool Verify(byte[] buffer, int startIndex, int endIndex, int checksum);
		int Calculate(byte[] buffer);
	}
}
