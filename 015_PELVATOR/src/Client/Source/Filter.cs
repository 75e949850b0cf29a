using System;
using System.Linq;
using System.Collections;
using System.Windows.Forms;

namespace PelvaTor
{
  /// <summary>
  /// Represents a list filter based on string values.
  /// Usage: Initially you add new values to the filter;
	/// the method operator string gives a filter string for the current selection
  /// </summary>
  public class TzStringFilter
  {
    private ArrayList list;
    private CheckState checkState;
    private string name = "Filter";
    private string text = "NONE";

    public string Name { get { return name; } }
    public ArrayList Items { get { return list; } }
    public CheckState CheckState { get { return checkState; } }
    public TzStringFilterItem this[int index]
    {
      get
      {
        if (index >= 0 && index < list.Count)
        {
          return list[index] as TzStringFilterItem;
        }
        return null;
      }
    }

    /// <summary>
    /// Standard constructor
    /// </summary>
    /// <param name="size">expected number of elements</param>
    /// <param name="name">name of filter type</param>
    public TzStringFilter(int size, string name)
    {
      this.name = name;
      list = new ArrayList(size);
    }

    /// <summary>
    /// Clears the current filter
    /// </summary>
    public void Clear()
    {
      list.Clear();
    }

    /// <summary>
    /// Sets all filter items
    /// </summary>
    public void Set()
    {
      foreach (TzStringFilterItem item in list)
      {
        item.state = true;
      }
    }

    /// <summary>
    /// Resets all filter items
    /// </summary>
    public void Reset()
    {
      foreach (TzStringFilterItem item in list)
      {
        item.state = false;
      }
    }

    /// <summary>
    /// Adds a new filter item to the list
    /// </summary>
    /// <param name="item">the new item</param>
    public void Add(TzStringFilterItem item)
    {
      list.Add(item);
    }

    /// <summary>
    /// Refreshes the internal string image
    /// Is called, when the operator string method is used.
    /// </summary>
    public void Refresh()
    {
      string s = string.Empty;
      int count = 0;
      foreach (TzStringFilterItem item in list)
      {
        if (item.state)
        {
          s += item.name.Trim()+"; ";
          count++;
        }
      }

      if (count == list.Count)
      {
        text = "All "+name+"'s";
        checkState = CheckState.Checked;
      }
      else if (count == 0)
      {
        text = "NONE";
        checkState = CheckState.Unchecked;
      }
      else
      {
        text = s;
        checkState = CheckState.Indeterminate;
      }
    }

    /// <summary>
    /// Gives a string representation.
    /// On each call it refreshes the filter string.
    /// </summary>
    /// <returns>description of filter state</returns>
    public override string ToString()
    {
      Refresh();
      return text;
    }
	}

	/// <summary>
	/// Items of a string filter list
	/// </summary>
	public class TzStringFilterItem
	{
		public string name = String.Empty;
		public int id = -1;
		public bool state = true;
			
		/// <summary>
		/// Standard constructor
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="id">id</param>
		public TzStringFilterItem(string name, int id)
		{
			this.name = name;
			this.id = id;
			state = true;
		}

    /// <summary>
    /// Give a string representation
    /// </summary>
    /// <returns>the item name</returns>
    public override string ToString()
    {
      return name;
    }
  }
    /// <summary>
    /// This class simulates a boolean value with a string value according to its state
    /// </summary>
	public class TzBoolItem
  {
    public bool Checked;  
    private IxtaVik.TzLocalizationString loc_value;

    public string Value
    {
      get { return loc_value.Text; }
    }
    public TzBoolItem(string value, bool Checked, int localizationID)
    {
      loc_value = new IxtaVik.TzLocalizationString(value);
      loc_value.LocalizationID = localizationID;
      this.Checked = Checked;
    }

    public override string ToString()
    {
      return ((Checked) ? loc_value.Text : "Not " + loc_value.Text);
    }

 }



}
