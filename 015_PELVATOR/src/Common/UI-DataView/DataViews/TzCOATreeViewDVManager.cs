using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  #region DATAVIEW METHODS

  public class TzCOATreeViewDVManager: TzDataViewManager
  {
    #region CONSTRUCTORS

    public TzCOATreeViewDVManager() : base(null, TzDataViewEnum.COATreeViewDataView, TzDataViewMode.dvmView, TzDVStateEnum.dvsNonCashflow, false, true, false)
    {
    }

    #endregion

    #region IMPLEMENTATION

    /// <summary>Returns the filled query to get the data for the data view</summary>
    /// <returns>result query</returns>
    public override TzQuery GetQuery()
    {
      return new TzQuery(TzCommand.cmdDV_COATreeView);
    }

    #endregion
  }

  #endregion
}
