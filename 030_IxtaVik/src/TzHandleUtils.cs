using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IxtaVik
{
	public static class TzHandleUtils
	{
		static HashSet<IntPtr> allowedHandleList = new HashSet<IntPtr>();
		static HashSet<IntPtr> allowedFormList = new HashSet<IntPtr>();

		/// <summary>
		/// checks handle
		/// </summary>
		/// <param name="handle">handle</param>
		public static bool ContainsHandle(IntPtr handle)
		{
			return allowedHandleList.Contains(handle);
		}

		/// <summary>
		/// clears allowed handle list
		/// </summary>
		public static void ClearAllowHandles()
		{
			allowedHandleList.Clear();
		}

		/// <summary>
		/// adds form handle
		/// </summary>
		/// <param name="form">form</param>
		public static void AllowHandle(Form form)
		{
			AllowHandle(form, false);
		}

		/// <summary>
		/// adds form handle
		/// </summary>
		/// <param name="form">form</param>
		/// <param name="allowClose">is form close allowed</param>
		public static void AllowHandle(Form form, bool allowClose)
		{
			if (allowClose)
			{
				IntPtr handle = IntPtr.Zero;
				try
				{
					handle = form.Handle;
					if (!allowedFormList.Contains(handle))
					{
						allowedFormList.Add(handle);
					}
				}
				catch (Exception)
				{
					return;
				}
			}
			foreach (Control control in form.Controls)
				AllowHandle(control);
		}

		/// <summary>
		/// adds control handle
		/// </summary>
		/// <param name="control">control</param>
		public static void AllowHandle(Control control)
		{
			IntPtr handle = IntPtr.Zero;
			try
			{
				handle = control.Handle;
			}
			catch (Exception)
			{
				return;
			}
			if (!allowedHandleList.Contains(handle))
			{
				allowedHandleList.Add(handle);
				foreach (Control childControl in control.Controls)
					AllowHandle(childControl);
			}
		}

		/// <summary>
		/// removes form handle
		/// </summary>
		/// <param name="form">form</param>
		public static void DeniedHandle(Form form)
		{
			IntPtr handle = IntPtr.Zero;
			try
			{
				handle = form.Handle;
				if (allowedFormList.Contains(handle))
				{
					allowedFormList.Remove(handle);
				}
			}
			catch (Exception)
			{
				return;
			}
			foreach (Control control in form.Controls)
				DeniedHandle(control);
		}

		/// <summary>
		/// Удаляет указатель контрола
		/// </summary>
		/// <param name="control">контрол</param>
		public static void DeniedHandle(Control control)
		{
			IntPtr handle = IntPtr.Zero;
			try
			{
				handle = control.Handle;
			}
			catch (Exception)
			{
				return;
			}
			if (allowedHandleList.Contains(handle))
			{
				allowedHandleList.Remove(handle);
				foreach (Control childControl in control.Controls)
					DeniedHandle(childControl);
			}
		}
	}
}
