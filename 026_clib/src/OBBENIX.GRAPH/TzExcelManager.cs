using System;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace TzTableDescriptor
{
 /// <summary>
 /// Excel export of a grid: a tab separated file that Excel opens (no Excel automation on this machine).
 /// </summary>
 public class TzExcelManager
 {
  public static void ExportGrid( TzGridReadOnly grid, bool onlySelected, string templateName )
  {
   string fileName = string.Empty;
   using ( SaveFileDialog sfd = new SaveFileDialog() )
   {
    sfd.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
    if ( sfd.ShowDialog() == DialogResult.OK )
     fileName = sfd.FileName;
   }
   if ( fileName == string.Empty )
    return;
   try
   {
    new TzCSVManager( '\t' ).Export( grid, onlySelected, fileName );
   }
   catch ( Exception exc )
   {
    MessageBox.Show( exc.Message, TzLocalization.CreateText( 520072, "Export error" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
   }
  }

  /// <summary>
  /// Export von Tabellen je Blatt (Budget je Kostenstelle, 015 TzBudgetNavPane): eine tabulatorgetrennte Datei, die
  /// Excel öffnet; je Blatt eine Zeile mit dem Blattnamen, die Spaltenköpfe und die Zeilen, danach eine Leerzeile.
  /// </summary>
  public static void Export( System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.List<object>>> sheets,
   System.Collections.Generic.List<string> columns, string templateName )
  {
   string fileName = string.Empty;
   using ( SaveFileDialog sfd = new SaveFileDialog() )
   {
    sfd.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
    if ( !string.IsNullOrEmpty( templateName ) )
     sfd.FileName = templateName;
    if ( sfd.ShowDialog() == DialogResult.OK )
     fileName = sfd.FileName;
   }
   if ( fileName == string.Empty )
    return;
   try
   {
    using ( System.IO.StreamWriter writer = new System.IO.StreamWriter( fileName, false, System.Text.Encoding.UTF8 ) )
    {
     foreach ( var sheet in sheets )
     {
      writer.WriteLine( ExcelCell( sheet.Key ) );
      writer.WriteLine( string.Join( "\t", columns.ConvertAll( c => ExcelCell( c ) ) ) );
      foreach ( var row in sheet.Value )
       writer.WriteLine( string.Join( "\t", row.ConvertAll( v => ExcelCell( v ) ) ) );
      writer.WriteLine();
     }
    }
   }
   catch ( Exception exc )
   {
    MessageBox.Show( exc.Message, TzLocalization.CreateText( 520072, "Export error" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
   }
  }

  /// <summary>Ein Wert als Zelle: ohne Tabulatoren und Zeilenumbrüche, Zahlen in der Schreibweise der Kultur</summary>
  private static string ExcelCell( object value )
  {
   if ( value == null || value is DBNull )
    return string.Empty;
   string text = Convert.ToString( value, System.Globalization.CultureInfo.CurrentCulture );
   return text.Replace( '\t', ' ' ).Replace( '\r', ' ' ).Replace( '\n', ' ' );
  }
 }
}
