/*
 * Design-time support for the bar controls. BarManagerDisigner creates four positioned bar
 * containers when a UIBarManager is first dropped on a form. It parents the manager to that form
 * and wraps the changes in change notifications. When the designer is disposed, it destroys those
 * containers through the host. UIBarDesigner adds designer verbs that append new tool items to a
 * bar and register them with the designer container. UIContextMenuDesigner overrides adornment
 * painting with an empty body.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;

namespace PelriDor
{
	#region Designers
	/// <summary>
	/// Custom class to allow integration of the control with 
	/// the C# designer. Will be used by VS .Net to provide design-time
	/// functionality.
	/// </summary>
	public class BarManagerDisigner : ComponentDesigner
	{
		/// <summary>
		/// Manager this designer is attached to, set in Initialize and read by
		/// OnSetComponentDefaults and Dispose.
		/// </summary>
		UIBarManager m_Manager;
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			m_Manager = component as UIBarManager; 
		}
		[Obsolete]
		public override void OnSetComponentDefaults() 
		{ 
			base.OnSetComponentDefaults(); 

			IDesignerHost Host = (IDesignerHost)GetService(
				typeof(IDesignerHost));

			IComponentChangeService ChangeSvc = 
				(IComponentChangeService)GetService(
				typeof(IComponentChangeService));

			// The root component is cast to Form, so the manager must be placed on a Form being
			// designed.
			Form Owner = (Form)(Host.RootComponent);
			// Bracketing the edits between OnComponentChanging and OnComponentChanged makes the
			// host's change tracking treat them as a change to the form.
			ChangeSvc.OnComponentChanging(Owner, null);
			m_Manager.Parent = Owner;
			// Each call returns a container already registered with the host, so the four
			// assignments store sited components.
			m_Manager.TopContainer = this.CreateContainer(Host, Owner, "TopContainer");
			m_Manager.BottomContainer = this.CreateContainer(Host, Owner, "BottomContainer");
			m_Manager.LeftContainer=this.CreateContainer(Host, Owner, "LeftContainer");
			m_Manager.RightContainer=this.CreateContainer(Host, Owner, "RightContainer");

			ChangeSvc.OnComponentChanged(Owner, null, null, null);
		}

		/// <summary>
		/// Destroying each non-null container through the host removes it from the designer
		/// container together with the manager.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			IDesignerHost  Host = (IDesignerHost)(GetService(typeof(IDesignerHost )));

			if (m_Manager.TopContainer != null) Host.DestroyComponent(m_Manager.TopContainer);
			if (m_Manager.BottomContainer != null) Host.DestroyComponent(m_Manager.BottomContainer);
			if (m_Manager.LeftContainer != null) Host.DestroyComponent(m_Manager.LeftContainer);
			if (m_Manager.RightContainer != null) Host.DestroyComponent(m_Manager.RightContainer);

			base.Dispose (disposing);
		}

		/// <summary>
		/// The name selects both the bar position and the control name. A name matching no case
		/// keeps the default-constructed container from the first line, with no Name set. Unlike
		/// the drop-down editor, no Dock value is set here.
		/// </summary>
		private UIBarContainer CreateContainer(IDesignerHost Host, Form Owner, string name) 
		{ 
			UIBarContainer pnl = new UIBarContainer(); 
			switch(name)
			{
				case "TopContainer":
					pnl = new UIBarContainer(UIBarPosition.Top);
					pnl.Name = "m_topContainer";
					break;
				case "BottomContainer":
					pnl = new UIBarContainer(UIBarPosition.Bottom);
					pnl.Name = "m_bottomContainer";
					break;
				case "LeftContainer":
					pnl = new UIBarContainer(UIBarPosition.Left);
					pnl.Name = "m_leftContainer";
					break;
				case "RightContainer":
					pnl = new UIBarContainer(UIBarPosition.Right);
					pnl.Name = "m_rightContainer";
					break;
			}
			// The container is sited under the property name, e.g. "TopContainer", so the host can
			// serialize it with the form.
			Host.Container.Add(pnl, name);
			pnl.SendToBack(); 
			return pnl; 
		} 
	}

	public class UIBarDesigner : ControlDesigner
	{	
		public UIBarDesigner()
		{
		}

		#region Methods

		/// <summary>
		/// A new verb collection is built on every read. Each verb adds one kind of item to the
		/// bar.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get 
			{
				return new DesignerVerbCollection(
					new DesignerVerb[]{
										  new DesignerVerb("Add ToolButton", new EventHandler(OnAddToolButtonClicked)),
										  new DesignerVerb("Add DropDownButton",new EventHandler(OnAddDropDownButtonClicked)),
										  new DesignerVerb("Add ToolComboBox", new EventHandler(OnAddToolComboBoxClicked)),											  
										  new DesignerVerb("Add Separator",new EventHandler(OnAddSeparator))
									  });
			}
		}

		#endregion



		#region Event Handlers

		/// <summary>
		/// The item is added to the bar's Items first, then to the bar's site container so the
		/// designer sites it.
		/// </summary>
		private void OnAddToolButtonClicked(object sender, EventArgs e)
		{
			UIToolButton but = new UIToolButton();
			(this.Component as UIBarBase).Items.Add(but);
			(this.Component as UIBarBase).Site.Container.Add(but);
		}

		private void OnAddDropDownButtonClicked(object sender, EventArgs e)
		{
			// Same pattern as the tool button, with a drop-down button.
			UIDropDownButton but = new UIDropDownButton("drp");
			(this.Component as UIBarBase).Items.Add(but);
			(this.Component as UIBarBase).Site.Container.Add(but);
		}

		/// <summary>
		/// Same pattern, adding a combo box item.
		/// </summary>
		private void OnAddToolComboBoxClicked(object sender, EventArgs e)
		{
			UIToolComboBox but = new UIToolComboBox();
			(this.Component as UIBarBase).Items.Add(but);
			(this.Component as UIBarBase).Site.Container.Add(but);
		}

		private void OnAddSeparator(object sender, EventArgs e)
		{
			// Same pattern, adding a separator.
			UIToolSeparator sep = new UIToolSeparator();
			(this.Component as UIBarBase).Items.Add(sep);
			(this.Component as UIBarBase).Site.Container.Add(sep);
		}

		#endregion

		
	}

	public class UIContextMenuDesigner : ControlDesigner
	{
		public UIContextMenuDesigner()
		{
		}

		#region Methods

		/// <summary>
		/// The empty body replaces the base adornment drawing, so nothing extra is painted over the
		/// control at design time.
		/// </summary>
		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
		}

		#endregion
	}

	#endregion
}
