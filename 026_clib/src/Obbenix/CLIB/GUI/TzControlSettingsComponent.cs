/*
 * Keeps per-control visibility, tab-stop and tab-order settings for a form, saves them as a config
 * string and applies them to Windows Forms controls. Items are registered with AddItem. LoadConfig
 * then lays any stored values over the items by name, renumbers their tab order, records defaults,
 * applies them and hooks Enter events on a control list built in tab order. That list drives
 * FindControl and ResetFocus, which move through focusable controls starting from the last entered
 * one. ShowForm opens a settings dialog; when it closes, Cancel restores the recorded defaults and
 * any other result keeps the new values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IxtaVik;

using Control = System.Windows.Forms.Control;

namespace PelriDor
{
  /// <summary>
  /// Class component for setting Control object.
  /// </summary>
  [TzCustomConfigClass]
  public class TzControlSettingsComponent:Component
  { 
    private TzForm parentForm;
    private TzFormControlSettings form;    
    private List<TzControlSettingsItem> items = new List<TzControlSettingsItem>();    
    private List<Control> controls = new List<Control>();
    private string name = "ControlSettingsComponent";
    public Control focusedControl { get; set; }
    [TzConfigItem] 
    public List<TzControlSettingsCfgItem> CfgItems { get; set; } = new List<TzControlSettingsCfgItem>();
    [TzConfigItem]
    public bool UseTabing { get; set; } = true;
    public bool AllowUseTabing { get; set; } = true;
    [TzConfigItem]
    public bool SimpleCCApproach { get; set; }
    public bool AllowSimpleCCApproach { get; set; } = true;
    [TzConfigItem]
    public bool SplitTextDifference { get; set; } = true;
    public string Name
    {
      get
      {
        return name;
      }
      set
      {
        // Null or empty values are ignored, so the name is never empty.
        if (!string.IsNullOrEmpty(value))
          name = value;
      }
    }   
    protected TzControlSettingsComponent()
    {
    } 

    public TzControlSettingsComponent(TzForm parentForm) : this()
    {
      this.parentForm = parentForm;
    }

    public void ClearItems()
    {
      items.Clear();
    }

    public void AddItem(TzControlSettingsItem item)
    {
      // Tab order follows insertion order: the first item gets 1 and the third gets 3. Check boxes
      // are flagged with withTabStop so that FindControl can pick them.
      item.tabOrder = items.Count + 1;
      items.Add(item);
      if (item.control is TzCheckBox)
        (item.control as TzCheckBox).withTabStop = true;
    }

    public void Sort()
    {
      items.Sort(new ItemComparer());
    }

    public void LoadConfig(string strValue)
    {
      // When strValue is empty, CfgItems still ends up holding the items' current values.
      CfgItems.Clear();
      foreach (TzControlSettingsItem i in items)
      {
        TzControlSettingsCfgItem ci = new TzControlSettingsCfgItem(i.name, i.tabOrder, i.visible, i.tabStop);
        CfgItems.Add(ci);
      }    

      if (!string.IsNullOrEmpty(strValue))
      {
        try
        {
          TzConfigManager.Deserialize(this, strValue);
          foreach(TzControlSettingsCfgItem ci in CfgItems)
          {            
            foreach (TzControlSettingsItem i in items)
            {
              // Names are matched one to one. Config entries with no matching item are ignored,
              // and items missing from the config keep their current values.
              if (i.name == ci.Name)
              {
                i.visible = ci.visible;                
                i.tabStop = ci.tabStop;
                i.tabOrder = ci.tabOrder;
                break;
              }
            }
          }
          Sort();
        }
        catch (Exception)
        {
        }
        // After a non-empty string is loaded, these two flags are never both true;
        // SimpleCCApproach wins.
        if (SimpleCCApproach && SplitTextDifference)
          SplitTextDifference = false;
      }
      // Tab orders are renumbered to 1..n, so loaded orders 2, 5 and 9 become 1, 2 and 3. The
      // values are then recorded as defaults for Reset and pushed to the controls.
      int num = 0;
      foreach(TzControlSettingsItem i in items)
      {
        i.tabOrder = ++num;
        i.SetDefault();
        i.Apply();
      }

      SubscribeFocusEvents();
      // An open dialog is refilled with the reloaded items.
      if (form != null)
        ShowForm();
    }

    public string SaveConfig()
    {
      // Focus tracking stays off after saving until LoadConfig runs or the dialog closes with a
      // result other than Cancel.
      UnsubscribeFocusEvents();
      Sort();
      CfgItems.Clear();
      foreach (TzControlSettingsItem i in items)
      {
        TzControlSettingsCfgItem ci = new TzControlSettingsCfgItem(i.name, i.tabOrder, i.visible, i.tabStop);
        CfgItems.Add(ci);
      }
      return TzConfigManager.Serialize(this);
    }

    public void ShowForm()
    {
      // With no items registered, no dialog is shown.
      if (items.Count == 0)
        return;
      // Only one dialog exists at a time. Calling again refreshes and activates the existing one,
      // and the Disposed handler clears the field.
      if (form == null)
      {
        form = new TzFormControlSettings();
        form.Name = "FormControlSettings";        
        form.Owner = parentForm;
        form.AllowUseTabing = AllowUseTabing;
        form.AllowSimpleCCApproach = AllowSimpleCCApproach;
        form.Disposed += (sender, args) =>
        {
          if (controls != null)
          {
            // Cancel restores each item from its recorded defaults and reapplies it. Any other
            // result adopts the dialog's flags, records the current values as defaults, and
            // rebuilds the control list in the new tab order.
            if (form.DialogResult == DialogResult.Cancel)
            {
              foreach (TzControlSettingsItem i in items)
                i.Reset();
            }
            else
            {
              UseTabing = form.UseTabing;
              SimpleCCApproach = form.SimpleCCApproach;
              SplitTextDifference = form.SplitTextDifference;
              foreach (TzControlSettingsItem i in items)
                i.SetDefault();

              UnsubscribeFocusEvents();
              SubscribeFocusEvents();
            }
          }          
          form = null;
        };
      }
      form.UseTabing = UseTabing;
      form.SimpleCCApproach = SimpleCCApproach;
      form.SplitTextDifference = SplitTextDifference;      
      form.FillItems(items);
      form.Show();
      form.Activate();
    }

    public Control FindControl(bool forward)
    {
      Control result = null;
      if (controls.Count > 0)
      {
        // IndexOf gives -1 when nothing has been focused yet or the control is not in the list, so
        // the forward search then starts at index 0.
        int controlIndex = controls.IndexOf(focusedControl);
        if (forward)
          result = FindControl(true, controlIndex);
        else
          result = FindControl(false, controlIndex);        
      }

      return result;
    }

    public void FocusNext(Control control)
    {
      // For each child, items are scanned in tab order. The first item with tabStop at or after
      // the child's own item gets focus, and items ordered before it are never considered.
      foreach (Control c in control.Controls)
      {
        bool found = false;
        foreach (TzControlSettingsItem i in items)
        {
          if (i.control == c)
            found = true;
          if (found && i.tabStop)
          {
            i.control.Focus();
            return;
          }
        }
      }
    }

    public bool IsControlVisible(Control control)
    {
      foreach (TzControlSettingsItem i in items)
      {
        // Returns the stored setting, not Control.Visible. Unregistered controls give false.
        if (control == i.control)
          return i.visible;
      }
      return false;
    }

    public bool ResetFocus()
    {
      // Clearing first makes the search start from index -1, which selects the first eligible
      // control in tab order.
      focusedControl = null;
      focusedControl = FindControl(true);
      if (focusedControl != null)
      {
        focusedControl.Focus();

        if (focusedControl is TextBoxBase)
          (focusedControl as TextBoxBase).SelectAll();
        return true;
      }
      return false;
    }

    /// <summary>
    /// This is a search with wraparound. With five controls and index 3, a forward search tries 4
    /// and then 0 to 3. A backward search tries 2, 1 and 0, then 4, 3 and 2. When index is -1,
    /// forward covers 0 to 4 and backward covers 4 to 0.
    /// </summary>
    private Control FindControl(bool forward, int index)
    {
      int maxIndex = controls.Count;
      int addition = forward ? 1 : -1;

      int cur = forward ? index + 1 : index - 1;
      int i = cur;

      while (forward ? i < maxIndex : i >= 0)
      {
        Control control = controls[i];        
        // Up-down controls, check boxes without withTabStop, link labels and read-only TzTextBox
        // controls are skipped. A control must also be visible, enabled, a tab stop and
        // selectable.
        if (!(control is TzUpDownControl) && !(control is TzCheckBox && !(control as TzCheckBox).withTabStop) && !(control is LinkLabel) && !(control is TzTextBox && (control as TzTextBox).ReadOnly) && control.Visible && control.Enabled && control.TabStop && control.CanSelect)
          return control;

        i += addition;
      }

      i = forward ? 0 : maxIndex - 1;
      while (forward ? i < cur : i >= cur && i >= 0)
      {
        Control control = controls[i];        
        if (!(control is TzUpDownControl) && !(control is TzCheckBox && !(control as TzCheckBox).withTabStop) && !(control is LinkLabel) && !(control is TzTextBox && (control as TzTextBox).ReadOnly) && control.Visible && control.Enabled && control.TabStop && control.CanSelect)
          return control;

        i += addition;
      }
      
      // If no control qualifies, the current control is returned again. If there is no current
      // control, the result is null.
      if (index >= 0 && index < maxIndex)
        return controls[index];

      return null;
    }

    private void SubscribeFocusEvents()
    {
      Sort();
      // The list follows item tab order, and each item's subControls come directly after its main
      // control.
      controls.Clear();
      foreach(TzControlSettingsItem i in items)
      {
        controls.Add(i.control);
        if (i.subControls != null)
        {
          foreach (Control c in i.subControls)
            controls.Add(c);
        }
      }
      foreach (Control c in controls)
        c.Enter += ctrl_Enter;      
    }

    private void UnsubscribeFocusEvents()
    {      
      // This walks the current list, so it must run before SubscribeFocusEvents rebuilds the list.
      // Otherwise the old controls keep their handler.
      foreach (Control c in controls)
        c.Enter -= ctrl_Enter;      
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      // Closes an open dialog and drops the lists and the parent reference.
      if (form != null)
      {
        form.Close();
        form = null;
      }
      parentForm = null;
      if (controls != null)
      {
        controls.Clear();
        controls = null;
      }
      if (items != null)
      {
        items.Clear();
        items = null;
      }
      if (CfgItems != null)
      {
        CfgItems.Clear();
        CfgItems = null;
      }
    }

    private void ctrl_Enter(object sender, EventArgs e)
    {
      // The last entered control becomes the starting point for FindControl.
      focusedControl = (sender as Control);
    }

    internal class ItemComparer : IComparer<TzControlSettingsItem>
    {
      public int Compare(TzControlSettingsItem x, TzControlSettingsItem y)
      {
        // List.Sort is not stable, so items with equal tab order may swap places.
        return x.tabOrder.CompareTo(y.tabOrder);
      }
    }
  }
  
  /// <summary>
  /// Class control setting's wrapper 
  /// </summary>
  public class TzControlSettingsItem
  {
    public readonly int textID;
    public readonly string text;
    public readonly string name;
    public readonly Control control;
    public readonly List<Control> subControls;
    public readonly bool mandatory;
    public int tabOrder = -1;
    public bool tabStop = true;
    public bool visible = true;
    /// <summary>
    /// These def fields hold the snapshot taken by SetDefault, which Reset restores.
    /// </summary>
    private int defTabOrder = -1;
    private bool defTabStop = true;
    private bool defVisible = true;    

    public TzControlSettingsItem(int textID, string name, Control control, bool visible, bool tabStop, bool mandatory, params Control[] subControls)
    {
      this.textID = textID;
      // Ampersands are removed from the localized text.
      this.text = TzLocalization.CreateText(textID, name).Replace("&", "");
      this.name = name;
      this.control = control;
      this.visible = visible;
      this.tabStop = tabStop;
      this.mandatory = mandatory;
      // A params call with no extra controls passes an empty array, so subControls stays null only
      // when null is passed explicitly.
      if (subControls != null)
        this.subControls = new List<Control>(subControls);
    }

    public void ApplyTabStop()
    {
      control.TabStop = tabStop;
      if (subControls != null)
      {
        foreach (Control c in subControls)
          c.TabStop = tabStop;
      }
    }

    public void ApplyVisible()
    {
      // Visibility is never changed for mandatory items, but their tab stop is still applied by
      // Apply.
      if (mandatory)
        return;

      control.Visible = visible;
      if (subControls != null)
      {
        foreach (Control c in subControls)
          c.Visible = visible;
      }
    }

    public void Apply()
    {
      ApplyVisible();
      ApplyTabStop();
    }

    public void SetDefault()
    {
      this.defVisible = this.visible;
      this.defTabStop = this.tabStop;
      this.defTabOrder = this.tabOrder;
    }

    public void Reset()
    {
      // The tab order is restored without sorting; sorting happens on the next Sort or subscribe.
      this.visible = this.defVisible;
      this.tabStop = this.defTabStop;
      this.tabOrder = this.defTabOrder;
      Apply();
    }
  }
  /// <summary>
  /// Class configuration item of 'TzControlSettingsComponent'
  /// </summary>
  [TzConfigClass]
  public class TzControlSettingsCfgItem
  {
    public String Name;
    /// <summary>
    /// -1 is the default tab order when an entry carries no value.
    /// </summary>
    public int tabOrder = -1;
    public bool visible = true;
    public bool tabStop = true;

    public TzControlSettingsCfgItem()
    {
    }

    public TzControlSettingsCfgItem(String Name, int tabOrder, bool visible, bool tabStop)
    {
      this.Name = Name;
      this.tabOrder = tabOrder;
      this.visible = visible;
      this.tabStop = tabStop;
    }
  }
}
