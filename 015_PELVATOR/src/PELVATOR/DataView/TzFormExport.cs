using System.Data;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Export von Daten, die der Server für eine Datenansicht zusammenstellt (Export in eine Datei, eigener Export der
	/// Rechnungen): das DataSet als XML-Datei mit Schema, wie der XML-Import es wieder liest.
	/// </summary>
	public class TzFormExport : TzForm
	{
		#region Export

		/// <summary>Schreibt das DataSet nach fileName; showMessage: danach den Dateinamen melden.</summary>
		public void CustomExport(string fileName, DataSet ds, bool showMessage)
		{
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				ds.WriteXml(fileName, XmlWriteMode.WriteSchema);
			}
			finally
			{
				Cursor.Current = cursor;
			}
			if (showMessage)
				MessageBox.Show(Owner, fileName, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		#endregion
	}
}
