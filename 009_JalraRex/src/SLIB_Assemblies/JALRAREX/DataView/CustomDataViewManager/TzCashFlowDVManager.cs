/*
 * Reuses the tree-view manager unchanged, always sending the schema, but selects the dvCashFlow
 * view.
 */
namespace JalraRex
{
	internal class TzCashFlowDVManager : TzFRTreeViewDVManager
	{
		internal TzCashFlowDVManager(TzNetClient TZ_CI) : base(TZ_CI)
		{
		}

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get
			{
				return IxtaVik.TzDataViewEnum.dvCashFlow;
			}
		}
	}
}
