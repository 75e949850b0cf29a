using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PelriDor
{
	#region UIStatusBarItemBorderStyle

	/// <summary>
	/// Rahmen eines Statusleisten-Eintrags (TzUIDrawManager.DrawStatusBarItem).
	/// </summary>
	public enum UIStatusBarItemBorderStyle
	{
		None,
		Raised,
		Sunken,
		Line,
		Flat
	}

	#endregion
	#region ITzUIDrawMenuBarItem

	/// <summary>
	/// Zeichnet und misst einen Eintrag eines Kontextmenüs.
	/// </summary>
	internal interface ITzUIDrawMenuBarItem
	{
		void MeasureContextMenuItem(UIMenuItem menuItem);
		Rectangle MeasureCheckImageBounds(UIMenuItem menuItem, Graphics g);
		void DrawItemText(UIMenuItem menuItem, Graphics g, Font font, Brush brush, Rectangle rect);
	}

	#endregion
	#region UIUtils

	internal static class UIUtils
	{
		/// <summary>Grösse eines einzeiligen Texts in der Schrift.</summary>
		public static Size TextSize(string text, Font font)
		{
			return TextRenderer.MeasureText(text ?? String.Empty, font, Size.Empty, TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
		}
	}

	#endregion
	#region Designer: UIToolBarConverter, UIStatusBarConverter, UIComboBoxItemColectionEditor

	/// <summary>Zeigt die Eigenschaften einer Werkzeugleiste aufklappbar im Eigenschaftenfenster.</summary>
	public class UIToolBarConverter : ExpandableObjectConverter
	{
	}

	/// <summary>Zeigt die Eigenschaften einer Statusleiste aufklappbar im Eigenschaftenfenster.</summary>
	public class UIStatusBarConverter : ExpandableObjectConverter
	{
	}

	/// <summary>Bearbeitet die Einträge einer UIToolComboBox im Editor frmComboBoxItemCollectionEditor.</summary>
	public class UIComboBoxItemColectionEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			UIComboBoxItemsCollection items = value as UIComboBoxItemsCollection;
			if (items == null)
				return value;
			IWindowsFormsEditorService service = provider == null ? null
				: (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			using (frmComboBoxItemCollectionEditor form = new frmComboBoxItemCollectionEditor(items))
			{
				if (service != null)
					service.ShowDialog(form);
				else
					form.ShowDialog();
			}
			return items;
		}
	}

	#endregion
}
