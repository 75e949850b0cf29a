using System;
using System.Text;

namespace TordaVo.Parsers
{
	public class Token
	{
		public Token(string key, string value)
		{
			Key = key;
			Value = value;
		}

		public string Key { get; }
		public string Value { get; }
	}

	public class TokenReaderException : Exception
	{
		public TokenReaderException(string message) : base(message)
		{ }
	}

	/// <summary>
	/// Liest strukturierte Rechnungsinformationen "//S1/10/4711/11/200701...":
	/// zuerst das Format (Key leer), dann Paare /Key/Wert; "\/" und "\\" sind maskierte Zeichen
	/// </summary>
	public class TokenReader
	{
		private readonly string _input;
		private int _position;

		public TokenReader(string input)
		{
			_input = input ?? string.Empty;
		}

		public Token Read()
		{
			if (_position == 0)
			{
				if (!_input.StartsWith("//")) throw new TokenReaderException("Structured information must start with '//'");
				_position = 2;
				return new Token(string.Empty, ReadPart());
			}
			if (_position >= _input.Length) return null;

			var key = ReadPart();
			return new Token(key, ReadPart());
		}

		// bis zum nächsten nicht maskierten '/', der übersprungen wird
		private string ReadPart()
		{
			var part = new StringBuilder();
			while (_position < _input.Length)
			{
				var c = _input[_position++];
				if (c == '\\' && _position < _input.Length)
				{
					part.Append(_input[_position++]);
					continue;
				}
				if (c == '/') break;
				part.Append(c);
			}
			return part.ToString();
		}
	}
}
