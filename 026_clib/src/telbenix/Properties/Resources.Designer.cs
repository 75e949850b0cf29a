namespace TelbeNix.Properties
{
	/// <summary>
	/// Ressourcen von TelbeNix (Symbole der Gitter-Baumansicht); Einträge: Resources.resx daneben.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("TelbeNix.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static global::System.Drawing.Icon GroupClosed
		{
			get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("GroupClosed", resourceCulture))); }
		}

		internal static global::System.Drawing.Icon Report
		{
			get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("Report", resourceCulture))); }
		}

		internal static global::System.Drawing.Icon SortUp
		{
			get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("SortUp", resourceCulture))); }
		}

		internal static global::System.Drawing.Icon SortDown
		{
			get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("SortDown", resourceCulture))); }
		}

		internal static global::System.Drawing.Icon Choose
		{
			get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("Choose", resourceCulture))); }
		}

		internal static global::System.Drawing.Icon Delete
		{
			get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("Delete", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Stopped
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Stopped", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap Running
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Running", resourceCulture))); }
		}

		internal static global::System.Drawing.Icon Xls
		{
			get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("Xls", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap automationRun
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("automationRun", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap automationStop
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("automationStop", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap automationExecuting
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("automationExecuting", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap automationError
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("automationError", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap automationDone
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("automationDone", resourceCulture))); }
		}
	
		// Bilder der DMS-Anbieter (026 DMSEditorProviderItem)
		internal static global::System.Drawing.Bitmap elo
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("elo", resourceCulture))); }
		}

		internal static global::System.Drawing.Bitmap therefore_32
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("therefore_32", resourceCulture))); }
		}

		internal static global::System.Drawing.Icon MFiles
		{
			get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("MFiles", resourceCulture))); }
		}

		// Fragezeichen der Meldung (026 IxtaVik.TzFormMbox)
		internal static global::System.Drawing.Bitmap Question
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Question", resourceCulture))); }
		}
	}
}
