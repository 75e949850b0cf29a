namespace IxtaVik.Archive.Checksums {
	/// <summary>
	/// Interface to compute a data checksum used by checked input/output streams.
	/// A data checksum can be updated one byte at a time or with a byte array
	/// and after the checksum has been computed the Value property can be read
	/// to get the current checksum value.
	/// </summary>
	public interface IChecksum {

		/// <summary>
		/// Returns the data checksum computed so far.
		/// </summary>
		long Value {
			get;
		}

		/// <summary>
		/// Resets the data checksum as if no update was ever called.
		/// </summary>
		void Reset();

		/// <summary>
		/// Updates the current checksum with the specified byte.
		/// </summary>
		/// <param name="value">The byte is taken as the lower 8 bits of value</param>
		void Update(int value);

		/// <summary>
		/// Updates the current checksum with the specified array of bytes.
		/// </summary>
		/// <param name="buffer">The buffer to update the checksum with</param>
		void Update(byte[] buffer);

		/// <summary>
		/// Adds the byte array to the data checksum.
		/// </summary>
		/// <param name="buffer">The buffer to update the checksum with</param>
		/// <param name="offset">The offset into the buffer to start at</param>
		/// <param name="count">The number of bytes to update the checksum with</param>
		void Update(byte[] buffer, int offset, int count);
	}
}
