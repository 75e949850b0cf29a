/*
 * Writes a grid's visible, non-button columns to a semicolon-separated CSV file picked through a
 * save dialog. Both public ExportGrid overloads call one private method, which shows the dialog
 * and creates a manager with ';'. It then calls the Export overload that matches the grid type.
 * Each Export writes a caption header, then one line per row or per selected row, and saves the
 * file with Encoding.Default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace TzTableDescriptor
{
 /// <summary>
 /// Handling csv export of table descriptor's grid.
 /// </summary>
 public class TzCSVManager
 {
  char m_separatorCharacter;
 
  internal TzCSVManager( char separatorCharacter )
  {
   m_separatorCharacter = separatorCharacter;
  }

  void Export( TzGrid grid, bool onlySelected, string fileName )
  {
   System.Text.StringBuilder sb = new System.Text.StringBuilder();
   string separator = m_separatorCharacter.ToString();


   List<TzColumn> columns = new List<TzColumn>();
   string header = string.Empty;
   for ( int i = 0 ; i < grid.Columns.Count ; i++ )
   {
    TzColumn column = grid.Columns[i];
    // Hidden columns and button or picture-button columns are left out of the header and of every
    // data line.
    if ( column.Visible && ( !(column.EditControl is TzGridButton) && !( column.EditControl is TzGridPictureButton) ))
    { 
     columns.Add( column );
     // caption : if caption contain separator character, use double quote around this caption
     header += column.Caption.Contains( separator ) ? "\"" + column.Caption + "\"": column.Caption  ;
     header += m_separatorCharacter.ToString();
    }
   }
   // A separator follows each caption, so the last one is removed here; with no exported columns
   // the header stays empty and only a blank line is written.
   if ( header.Length > 0 && header[ header.Length - 1 ] == m_separatorCharacter )
   {
    header = header.Remove( header.Length -1 );
   }
   sb.AppendLine( header );

   if ( columns.Count > 0 )
   {
    // The reference comparison with the last column skips the separator after the final cell, so
    // each line holds one separator fewer than it has columns.
    TzColumn lastColumn = columns[ columns.Count - 1 ];
    foreach ( TzRow row in grid.Rows )
    {
     if ( !onlySelected || row.Selected )
     {
      string content = string.Empty;

      foreach ( TzColumn column in columns )
      {
       // content string : replace Environment.NewLine by " " because CSV can't handle more than one line in a cell.
       string cellContent = ( grid.GetCSVExportValue( row, column )?.ToString() ?? string.Empty ).Replace( Environment.NewLine, " " );
       // A cell that holds the separator or a quote is wrapped in quotes with inner quotes
       // doubled: say "hi" becomes "say ""hi""", and a;b becomes "a;b".
       content += cellContent.Contains( separator ) || cellContent.Contains( "\"" ) ? "\"" + cellContent.Replace( "\"", "\"\"" ) + "\"" : cellContent;
       if ( lastColumn != column ) content += m_separatorCharacter.ToString();
      }
      sb.AppendLine( content );
     }
    }
   }
   System.IO.File.WriteAllText( fileName, sb.ToString(), System.Text.Encoding.Default );
  }

  internal void Export( TzGridReadOnly grid, bool onlySelected, string fileName )
  {
   System.Text.StringBuilder sb = new System.Text.StringBuilder();
   string separator = m_separatorCharacter.ToString();
   
   List<TzColumnReadOnly> columns = new List<TzColumnReadOnly>();
   string header = string.Empty;
   for ( int i = 0 ; i < grid.Columns.Count ; i++ )
   {
    TzColumnReadOnly column = grid.Columns[i];
    if ( column.Visible && ( !(column.EditControl is TzGridButton) && !( column.EditControl is TzGridPictureButton) ))
    { 
     columns.Add( column );
     // caption : if caption contain separator character, use double quote around this caption
     header += column.Caption.Contains( separator ) ? "\"" + column.Caption + "\"": column.Caption;
     header += m_separatorCharacter.ToString();
    }
   }
   if ( header.Length > 0 && header[ header.Length - 1 ] == m_separatorCharacter )
   {
    header = header.Remove( header.Length -1 );
   }
   sb.AppendLine( header );

   // Rows are walked by index in the data source, and selection is checked against
   // SelectedRowIndexes instead of a flag on each row.
   if ( columns.Count > 0 && grid.DataSourceRowsCount > 0 )
   {
    TzColumnReadOnly lastColumn = columns[ columns.Count - 1 ];
    for ( int i = 0 ; i < grid.DataSourceRowsCount ; i++ )
    {
     if ( !onlySelected || grid.SelectedRowIndexes.Contains( i ) )
     {
      System.Data.DataRowView row = grid.DataSource[i];
      string content = string.Empty;

      foreach ( TzColumnReadOnly column in columns )
      {
       // Values are read from the DataRowView by column name; null or DBNull becomes empty,
       // otherwise ToString is used for default edit controls and IEditInfo.TextValue for the
       // rest.
       object o = row[ column.Name ];
       // cell content: if type needs conversion, make it
       string contentTmp = o == null || Convert.IsDBNull( o ) ? string.Empty : (column.DefaultEditControl ? o.ToString() :  column.IEditInfo.TextValue( o ));
       // content string : replace Environment.NewLine by " " because CSV can't handle more than one line in a cell.
       contentTmp = contentTmp.Replace( Environment.NewLine, " " );
       content += contentTmp.Contains( separator ) || contentTmp.Contains( "\"" ) ? "\"" + contentTmp.Replace( "\"", "\"\"" ) + "\"" : contentTmp; 
       if ( lastColumn != column ) content += m_separatorCharacter.ToString();

      }
      sb.AppendLine( content );
     }
    }
   }
   System.IO.File.WriteAllText( fileName, sb.ToString(), System.Text.Encoding.Default );
  }

  public static void ExportGrid( TzGrid grid, bool onlySelected )
  {
   ExportGrid( (object) grid, onlySelected );
  }

  public static void ExportGrid( TzGridReadOnly grid, bool onlySelected )
  {
   ExportGrid( (object) grid, onlySelected );
  }

  static void ExportGrid( object grid, bool onlySelected )
  {
   string fileName = string.Empty;
   using ( SaveFileDialog sfd = new SaveFileDialog() )
   {
    sfd.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";                                     
    sfd.FilterIndex = 1;                                                                   
    if ( sfd.ShowDialog() == DialogResult.OK )
    {
     fileName = sfd.FileName;
    }
   }
   // The name stays empty unless the dialog was confirmed with OK, in which case nothing is
   // exported.
   if ( fileName == string.Empty )
   {
    return;
   } 

   try
   {
    Cursor.Current = Cursors.WaitCursor;
    // Only the two public overloads reach this method, so any grid that is not a TzGrid is cast to
    // TzGridReadOnly.
    TzCSVManager csv = new TzCSVManager( ';' );
    if ( grid is TzGrid )
    {
      csv.Export( (TzGrid) grid, onlySelected, fileName );
    }
    else
    {
      csv.Export( (TzGridReadOnly) grid, onlySelected, fileName );
    }
   }
   catch ( Exception exc )
   {
    // Errors are shown in a warning box with their message instead of propagating, and the finally
    // block restores the cursor either way.
    MessageBox.Show( TzLocalization.CreateText( 510149, "Exception CVS exporting" ) + " " + exc.Message, TzLocalization.CreateText( 520072, "Export error" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
   }
   finally
   {
    Cursor.Current = Cursors.Default;
   }
  }
 }
}
