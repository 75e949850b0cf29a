/*
 * Gives typed access to the assembly's embedded resources. A ResourceManager for
 * "WelbeDex.Properties.Resources" is created on first access and cached in a static field.
 * notifyIcon loads the "notifyIcon" object through that manager, using the Culture override.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;
namespace WelbeDex.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// The check is not locked, so two threads arriving first may each create a
				// manager; either result serves the same resources.
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("WelbeDex.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				// Left null, lookups fall back to the current UI culture.
				resourceCulture = value;
			}
		}

		/// <summary>
		/// The reference cast throws InvalidCastException if the stored object is not an Icon.
		/// </summary>
		internal static Icon notifyIcon => (Icon)global::WelbeDex.Properties.Resources.ResourceManager.GetObject("notifyIcon", resourceCulture);
	}
}
