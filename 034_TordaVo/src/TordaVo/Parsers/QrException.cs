/*
 * Exception types for rejected QR payment data, each building a message from the offending value
 * and naming what is accepted. All derive from the abstract QrException, so a caller can catch
 * every such rejection with one handler while still telling the cases apart by type.
 */
using System;

namespace TordaVo.Parsers
{
	/// <summary>
	/// Abstract, so only the specific subclasses below can be thrown.
	/// </summary>
	public abstract class QrException : Exception
	{
		public QrException(string message) : base(message)
		{ }
	}

	public class InvalidAddressTypeException : QrException
	{
		public InvalidAddressTypeException(string addressType) : base(
			"Invalid address type. Current type is " + addressType + ", but only S,K  are supported")
		{ }
	}

	public class InvalidQrTypeException : QrException
	{
		public InvalidQrTypeException(string qrType) : base(
			"Invalid qr type. Current type is " + qrType + ", but only SPC is supported")
		{ }
	}

	public class InvalidVersionException : QrException
	{
		public InvalidVersionException(string version) : base(
			"Invalid version. Current version is " + version + ", but only 0200 is supported")
		{ }
	}

	public class InvalidCodingTypeException : QrException
	{
		public InvalidCodingTypeException(string codingType) : base(
			"Invalid coding type. Current coding type is " + codingType + ", but only 1 is supported")
		{ }
	}

	public class InvalidLengthException : QrException
	{
		/// <summary>
		/// Takes the measured length as an int and puts it in the message; the limit of 31 appears
		/// only in the text.
		/// </summary>
		public InvalidLengthException(int length) : base($"Invalid payment length. Current length is {length}, but must be 31 or greater")
		{ }
	}

	public class MissingTrailerException : QrException
	{
		public MissingTrailerException() : base("Trailier EPD is missing")
		{ }
	}
	
	public class InvalidAlternativeSchemesCount : QrException
	{
		public InvalidAlternativeSchemesCount(int count) : base($"Invalid alternaative schemes count, it is {count} but must be not higher than EPD")
		{ }
	}
}
