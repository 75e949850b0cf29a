/*
 * Contract for a control that edits report properties: it loads them for a report ID and a filter
 * ID, fills from and saves to a DataSet, reports whether anything changed, and offers its own
 * toolbar.
 */
namespace PelvaTor
{
  using System;
  using System.Data;

  using IxtaVik;

  using System.Drawing;
  using System.Windows.Forms;

  public interface IReportPropertyControl
  {
    Boolean Changed { get; }
    Size Size { get; set; }

    Guid ReportID { get; }
    int ReportFilterID { get; }
    TzReportSettingsType ReportSettings { get; set; }    

    Boolean GetProperties( Guid reportID, int reportFilterID );
    DataSet Save();
    void Fill( DataSet ds );

    void Localization();

    void BeforeSave();
    void OnShown();

    ToolStrip GetToolBar();
  }
}
