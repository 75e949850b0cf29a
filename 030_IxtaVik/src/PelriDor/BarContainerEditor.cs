/*
 * Supplies a drop-down property editor for the bar containers of a UIBarManager. When the edited
 * property is null, EditValue builds a new UIBarContainer and picks its position, name and dock
 * side from the property's display name. An existing value is reused instead. Either way the
 * container is added to the manager's site container, and to the manager's parent controls when a
 * parent exists, before it is returned as the new property value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;


namespace PelriDor
{    
	/// <summary>
	/// UIBarContainerEditor
	/// </summary>
	public class UIBarContainerEditor : UITypeEditor 
	{   
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{ 
			return UITypeEditorEditStyle.DropDown; 
		} 
      
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, 
												object value) 
		{ 
			IWindowsFormsEditorService editorService =  (IWindowsFormsEditorService)(provider.GetService(typeof(IWindowsFormsEditorService)));

			UIBarContainer tbItem;
			// The edited property must belong to a sited UIBarManager, since Manager.Site is read
			// below.
			UIBarManager Manager = context.Instance as UIBarManager;

			if (value == null)
			{
				// For example, "LeftContainer" yields a Left-positioned container named
				// m_leftContainer, docked left and tied to this manager.
				switch(context.PropertyDescriptor.DisplayName)
				{
					case "TopContainer":
						tbItem = new UIBarContainer(UIBarPosition.Top);
						tbItem.Name = "m_topContainer";
						tbItem.Dock = DockStyle.Top;					
						tbItem.BarManager = Manager;
						break;
					case "LeftContainer":
						tbItem = new UIBarContainer(UIBarPosition.Left);
						tbItem.Name = "m_leftContainer";
						tbItem.Dock = DockStyle.Left;
						tbItem.BarManager = Manager;
						break;
					case "RightContainer":
						tbItem = new UIBarContainer(UIBarPosition.Right);
						tbItem.Name = "m_rightContainer";
						tbItem.Dock = DockStyle.Right;
						tbItem.BarManager = Manager;
						break;
					case "BottomContainer":
						tbItem = new UIBarContainer(UIBarPosition.Bottom);
						tbItem.Name = "m_bottomContainer";
						tbItem.Dock = DockStyle.Bottom;
						tbItem.BarManager = Manager;
						break;
					// An unrecognized property name gets a plain container with no name, dock or
					// manager set.
					default:
						tbItem = new UIBarContainer();
						break;

				}

			}
			else
			{
				tbItem = value as UIBarContainer;
			}
            
			//Don't forget to get handle to a Site & Container

			Manager.Site.Container.Add(tbItem);
			// Adding it to the parent's controls makes the container appear on the design surface,
			// not just in the component tray.
			if (Manager.Parent != null) Manager.Parent.Controls.Add(tbItem);

			return tbItem;
        

		} 
	}
}
