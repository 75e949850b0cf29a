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
 }
}
