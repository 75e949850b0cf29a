using System;
using System.Collections;
using System.Text;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Matches file names against a wildcard pattern.
	/// </summary>
	public class WildcardFilter
	{
		private String wildcard;
		private String[] wildcardFields;

		private bool ignoreCase = true;

		private bool directoriesAlwaysMatch = true;

		/// <summary>
		/// This works although the const is declared below, because a const is fixed at compile
		/// time, not at type initialization.
		/// </summary>
		private static String ASTERISK = new String(ASTERISK_CHAR, 1);
		private const char ASTERISK_CHAR = '*';

		private static String QUESTION_MARK = new String(QUESTION_MARK_CHAR, 1);
		private const char QUESTION_MARK_CHAR = '?';

		public static char[] WILDCARDS = {ASTERISK_CHAR, QUESTION_MARK_CHAR};

		private WildcardFilter()
		{
			Init(ASTERISK);
		}
		
		public WildcardFilter(String wildcard)
		{
			Init(wildcard);
		}


		public bool Accept(FTPFile file)
		{
			// Directories pass regardless of the pattern while directoriesAlwaysMatch holds.
			return (file.Dir && directoriesAlwaysMatch) || Accept(file.Name);
		}


		public bool Accept(String name)
		{
			if (wildcard == null)
			{
				// I guess you might not want to return anything if
				// you are not initialized yet.
				return false;
			}

			// The fields were upper-cased in Split under the same flag, so both sides compare in
			// one case.
			if ( ignoreCase )
				name = name.ToUpper();

			// Start indexes of each string.
			int fieldIndex = 0;
			int nameIndex = 0;
			bool lastWasStar = false;

			// loop through all the wildcards or the actual name string,
			// whichever is the shortest

			for (; fieldIndex < wildcardFields.Length && nameIndex < name.Length; fieldIndex++)
			{
				if (wildcardFields[fieldIndex].Equals(ASTERISK))
				{
					lastWasStar = true;
				}
				else if(wildcardFields[fieldIndex].Equals(QUESTION_MARK))
				{
					// A question mark consumes exactly one character.
					nameIndex++;
					lastWasStar = false;
				}
				else
				{
					if (!lastWasStar)
					{
						// Without a preceding star, the literal must begin exactly at nameIndex.
						if (!(name.Substring(nameIndex).StartsWith(wildcardFields[fieldIndex])))
							return false;
					}
					else
					{
						int lastStart = name.Length - wildcardFields[fieldIndex].Length;
						// After a star, the final literal field is anchored to the end of the name
						// when it fits there. Otherwise its first occurrence from nameIndex is
						// used. For example, "*.TXT" matches "A.TXT.TXT" at index 5, not 1.
						nameIndex = (fieldIndex == wildcardFields.Length - 1 && lastStart >= nameIndex && name.EndsWith(wildcardFields[fieldIndex]))
							? lastStart : name.IndexOf(wildcardFields[fieldIndex], nameIndex);
						if (nameIndex < 0)
							return false;
					}

					nameIndex += wildcardFields[fieldIndex].Length;
					lastWasStar = false;
				}
			}

			// if the where more wildcards left, then make sure they were all stars

			if(fieldIndex < wildcardFields.Length)
			{
				// if it wasn't the last wildcard, or if the last one wasn't a star,
				// then it doesn't match, otherwise the wildcard DOES match
				if((fieldIndex + 1 != wildcardFields.Length) ||
					(!wildcardFields[fieldIndex].Equals(ASTERISK)))
				{
					return false;
				}
			}


			// if there were more name string left, then
			// make sure the last wildcard was a star.

			if(nameIndex < name.Length && !lastWasStar)
				return false;


			return true;
		}

		private void Init(String wildcard)
		{
			this.wildcard = wildcard;
			wildcardFields = Split(wildcard);
		}

		/// <summary>
		/// Splits into literal runs and one-character wildcard fields. For example, "a*.t?t" gives
		/// "A", "*", ".T", "?", "T" when ignoring case.
		/// </summary>
		private String[] Split(String str)
		{
			ArrayList matchList = new ArrayList();

			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];

				if(c != ASTERISK_CHAR && c != QUESTION_MARK_CHAR)
					builder.Append(c);
				else
				{
					if(builder.Length > 0)
					{
						String part = builder.ToString();
						if (ignoreCase)
							part = part.ToUpper();

						matchList.Add(part);
						builder = new StringBuilder();
					}

					matchList.Add(new String(c, 1));
				}
			}

			if(builder.Length > 0)
			{
				String part = builder.ToString();
				if (ignoreCase)
					part = part.ToUpper();

				matchList.Add(part);
			}

			return matchList.ToArray(typeof(String)) as String[];
		}

		/// <summary>
		/// Gets or sets whether filename comparisons are caseless. Caseless
		/// comparisons are the default.
		/// </summary>
		public bool IgnoreCase
		{
			get { return ignoreCase; }
			set
			{
				this.ignoreCase = value;
				// Re-split so the stored fields follow the new case setting.
				if (wildcard != null)
					wildcardFields = Split(wildcard);
			}
		}
	
		/// <summary>
		/// Returns the wildcard received in the constructor.
		/// </summary>
		public String Wildcard
		{
			get	{ return wildcard; }	
		}

	}
}
