using System;
using System.Linq;
using IxtaVik;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.PelriDor
{
	public class TzAccessTests
	{
		[Fact]
		public void TabControlLeavesOutAPageWhoseAreaTheUserMayNotSee()
		{
			bool updated = false;
			NullEventHandler onUpdate = () => updated = true;
			TzAccessManager.Instance.AccessUpdated += onUpdate;
			try
			{
				// Recht auf EXPORT ohne Lesen (SELECT)
				TzSarInfo export = new TzSarInfo(TzGroupAccessArea.FILE, TzAccessArea.EXPORT, TzAccessModule.BASIC_PACK, TzSarKind.UserRights);
				export.access = TzAccessMethod.INSERT;
				TzAccessManager.Instance.UpdateAccess(new[] { export });
				Assert.True(updated);

				using (TzTabControl tabs = new TzTabControl())
				{
					TzTabPage general = new TzTabPage { Text = "General" };
					TzTabPage exportPage = new TzTabPage { Text = "Export", AccessArea = TzAccessArea.EXPORT };
					tabs.TabPages.Add(general);
					tabs.TabPages.Add(exportPage);
					Assert.Equal(new[] { general }, tabs.TabPages.Cast<object>());
				}
				// die Gruppe FILE ist nur zugänglich, wenn einer ihrer Bereiche es ist
				Assert.False(TzAccessManager.Accessed(new TzSarGroup(TzGroupAccessArea.FILE, TzGroupAccessArea.MENU)));
			}
			finally
			{
				TzAccessManager.Instance.AccessUpdated -= onUpdate;
				TzAccessManager.Instance.UpdateAccess(new TzSarInfo[0]);
			}
		}
	}
}
