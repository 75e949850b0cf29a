namespace IxtaVik
{
	using System;
	using System.Collections.Generic;
	using System.Text;

	/// <summary>
	/// Teilt ein SQL-Skript an den Zeilen "GO" in einzelne Batches; GO in Zeichenketten und Kommentaren zählt nicht.
	/// </summary>
	public static class SqlBatchSplitter
	{
		public static List<string> SplitOnGoOutsideStrings(string script)
		{
			List<string> batches = new List<string>();
			StringBuilder current = new StringBuilder();
			bool inString = false, inBlockComment = false;
			string[] lines = (script ?? string.Empty).Replace("\r\n", "\n").Split('\n');

			foreach (string line in lines)
			{
				if (!inString && !inBlockComment && line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
				{
					AddBatch(batches, current);
					continue;
				}

				for (int i = 0; i < line.Length; i++)
				{
					char c = line[i];
					char next = i + 1 < line.Length ? line[i + 1] : '\0';
					if (inBlockComment)
					{
						if (c == '*' && next == '/') { inBlockComment = false; i++; }
					}
					else if (inString)
					{
						if (c == '\'') { if (next == '\'') i++; else inString = false; }
					}
					else if (c == '\'')
						inString = true;
					else if (c == '/' && next == '*')
					{ inBlockComment = true; i++; }
					else if (c == '-' && next == '-')
						break;
				}
				current.Append(line).Append(Environment.NewLine);
			}
			AddBatch(batches, current);
			return batches;
		}

		private static void AddBatch(List<string> batches, StringBuilder current)
		{
			string batch = current.ToString();
			if (batch.Trim().Length > 0)
				batches.Add(batch);
			current.Clear();
		}
	}
}
