//------------------------------------------------------------------------------
// Stark typisierte Ressourcenklasse des PelvaTor (Resources.resx daneben).
// Die Bilder sind leere Platzhalter (blank.png, blank.ico): die Originalgrafiken fehlen.
//------------------------------------------------------------------------------

namespace PelvaTor.Properties
{
	using System;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelvaTor.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static System.Drawing.Icon attachment
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("attachment", resourceCulture); }
		}

		internal static System.Drawing.Bitmap automationDone
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("automationDone", resourceCulture); }
		}

		internal static System.Drawing.Bitmap automationExecuting
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("automationExecuting", resourceCulture); }
		}

		internal static System.Drawing.Bitmap automationRun
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("automationRun", resourceCulture); }
		}

		internal static System.Drawing.Bitmap automationStop
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("automationStop", resourceCulture); }
		}

		internal static System.Drawing.Bitmap automationWarning
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("automationWarning", resourceCulture); }
		}

		internal static System.Drawing.Bitmap DE_Cert_Win_Vista_rgb
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DE_Cert_Win_Vista_rgb", resourceCulture); }
		}

		internal static System.Drawing.Bitmap DE_w7_comp_rgb_S
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DE_w7_comp_rgb_S", resourceCulture); }
		}

		internal static System.Drawing.Icon DocuWare
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("DocuWare", resourceCulture); }
		}

		internal static System.Drawing.Bitmap EN_Cert_Win_Vista_rgb
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("EN_Cert_Win_Vista_rgb", resourceCulture); }
		}

		internal static System.Drawing.Bitmap EN_w7_comp_rgb_S
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("EN_w7_comp_rgb_S", resourceCulture); }
		}

		internal static System.Drawing.Icon error
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("error", resourceCulture); }
		}

		internal static System.Drawing.Bitmap error1
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("error1", resourceCulture); }
		}

		internal static System.Drawing.Bitmap FR_Cert_Win_Vista_rgb
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FR_Cert_Win_Vista_rgb", resourceCulture); }
		}

		internal static System.Drawing.Bitmap FR_w7_comp_rgb_S
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FR_w7_comp_rgb_S", resourceCulture); }
		}

		internal static System.Drawing.Bitmap iconfinder_Open_1493293
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("iconfinder_Open_1493293", resourceCulture); }
		}

		internal static System.Drawing.Icon info1
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("info1", resourceCulture); }
		}

		internal static System.Drawing.Bitmap invoiceWarning
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("invoiceWarning", resourceCulture); }
		}

		internal static System.Drawing.Bitmap invoiceError
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("invoiceError", resourceCulture); }
		}

		internal static System.Drawing.Bitmap invoiceRecognized
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("invoiceRecognized", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavBudget
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavBudget", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavClient
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavClient", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavCOA
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavCOA", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavConsolidation
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavConsolidation", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavGeneralLedger
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavGeneralLedger", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavMasterData
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavMasterData", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavPartyAddress
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavPartyAddress", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavPayables
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavPayables", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavReceivables
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavReceivables", resourceCulture); }
		}

		internal static System.Drawing.Bitmap NavSystemReporting
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NavSystemReporting", resourceCulture); }
		}

		internal static System.Drawing.Bitmap New
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("New", resourceCulture); }
		}

		internal static System.Drawing.Bitmap notification
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("notification", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ObbenixLogo
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ObbenixLogo", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ObbenixLogoAbout
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ObbenixLogoAbout", resourceCulture); }
		}

		internal static System.Drawing.Icon offline
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("offline", resourceCulture); }
		}

		internal static System.Drawing.Icon ok
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ok", resourceCulture); }
		}

		internal static System.Drawing.Icon online
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("online", resourceCulture); }
		}

		internal static System.Drawing.Icon ReportFilter
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ReportFilter", resourceCulture); }
		}

		internal static System.Drawing.Icon ReportFrames
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("ReportFrames", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ReportLarge
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ReportLarge", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ReportLargeChecked
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ReportLargeChecked", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ReportLargeError
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ReportLargeError", resourceCulture); }
		}

		internal static System.Drawing.Bitmap ReportLargeProcess
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ReportLargeProcess", resourceCulture); }
		}

		internal static System.Drawing.Bitmap Save
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Save", resourceCulture); }
		}

		internal static System.Drawing.Bitmap settings
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("settings", resourceCulture); }
		}

		internal static System.Drawing.Bitmap smallInfo
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("smallInfo", resourceCulture); }
		}

		internal static System.Drawing.Bitmap stop
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("stop", resourceCulture); }
		}

		internal static System.Drawing.Icon unknown
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("unknown", resourceCulture); }
		}

		internal static System.Drawing.Icon warning
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("warning", resourceCulture); }
		}
	}
}
