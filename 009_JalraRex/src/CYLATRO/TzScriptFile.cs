using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Vergleich über das IComparable-Interface
	/// </summary>
	internal class TzScriptComparer<T> : Comparer<T>
	{
		/// <summary>
		/// Alphabetischer Sort
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public override int Compare(T x, T y)
		{
			if (x is IComparable && y is IComparable)
			{
				var primary = x as IComparable;
				var secondary = y as IComparable;

				if (primary != null && secondary != null)
					return primary.CompareTo(secondary);
			}

			return 0;
		}

	}

	/// <summary>
	/// Beinhaltet die Versionsnummer des SQL-Skriptes und einen String mit dem SQL-Skript
	/// Implementiert das IComparable-Interface, womit beim Einlesen der SQL-Skript-Files, 
	/// diese automatisch nach der füher bestimmten Versionsnummer aufsteigend sortiert werden.
	/// </summary>
	public class TzScriptFile : IComparable
	{
		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="scriptName"></param>
		public TzScriptFile(string scriptName)
		{
			Version = new TzVersion(Path.GetFileNameWithoutExtension(scriptName.Replace("JalraRex.Resources.SQLScripts.", string.Empty)));

			using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(scriptName)))
			{
				SqlScript = sr.ReadToEnd();
			}
		}


		/// <summary>
		/// Vergleichsmethode
		/// </summary>
		public int CompareTo(object obj) 
		{
			return Version.CompareTo((obj as TzScriptFile).Version);
		}


		/// <summary>
		/// ToString-Methode
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return SqlScript.ToString();
		}


		/// <summary>
		/// Gets the Version.
		/// </summary>
		public TzVersion Version { get; }

		/// <summary>
		/// Gets the SqlScript
		/// </summary>
		public string SqlScript { get; }
	}
}
