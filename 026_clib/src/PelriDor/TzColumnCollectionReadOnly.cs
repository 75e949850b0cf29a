// TzColumnCollectionReadOnly.cs
using System;
using System.Collections;

namespace PelriDor
{
	/// <summary>
	/// EColumnCollection contains all EColumns that belong to a specific  grid.
	/// </summary>
	public class TzColumnCollectionReadOnly : System.Collections.CollectionBase, IDisposable
	{
		/// <summary>
		/// This hash table maps the columns names to their internal index.
		/// </summary>
		private Hashtable					hashName	= new Hashtable();
		/// <summary>
		/// This hash table maps the columns visual index to thier internal static
		/// index.
		/// </summary>
		private Hashtable					hashIndex	= new Hashtable();
		/// <summary>
		/// This is a reference to the TzGrid object that uses this EColumnCollection.
		/// </summary>
		private TzGridReadOnly				grid		= null;

		/// <summary>
		/// EColumnCollection object's indexer with int type returns the column that has the specified visual index. 
		/// </summary>
		public TzColumnReadOnly this[int index]
		{
			get {return ((TzColumnReadOnly)List[(int)hashIndex[index]]);}
			set 
			{
				List[index] = value;
			}
		}
		/// <summary>
		/// EColumnCollection object's indexer with string type returns the column that has the specified name. 
		/// </summary>
		public TzColumnReadOnly this[string name]
		{
			get
			{
				if (!hashName.Contains(name))
					throw new System.ArgumentException("There is no column with such name");
				return this[(int)hashName[name]];
			}
		}
		/// <summary>
		/// Represents a reference to the TzGrid object that uses this EColumnCollection.
		/// </summary>
		internal TzGridReadOnly			Grid {get {return grid;} set {grid = value;}}

		#region constructors and mapping
		public TzColumnCollectionReadOnly(){}
		/// <summary>
		/// Changes columns positions within the columns collection.
		/// </summary>
		/// <param name="StartPos">The column index to be moved.</param>
		/// <param name="FinishPos">The column index where to move.</param>
		public void ChangePlace(int StartPos, int FinishPos)
		{
			bool Forward;
			int hLocalCount, hSwapStart, hSwapFinish;
			ArrayList NewHashMap = new ArrayList();
			TzColumnReadOnly MovedCol;

			// Bad coordinates
			if ((FinishPos < -1) || (StartPos < -1) || (FinishPos > Count) || (StartPos > Count))
				return;

			// Set Direction
			Forward = (((FinishPos - StartPos) > 0)? true: false);


			// Count of sweap blocks (counts of columns will changed their location)
			hLocalCount = Math.Abs(StartPos - FinishPos);
			hSwapStart = Math.Min(StartPos, FinishPos);
			hSwapFinish = Math.Max(StartPos, FinishPos);
			
			MovedCol = (TzColumnReadOnly)this[(int)StartPos];

			// No change;
			if (hLocalCount == 0)
			{
				if (Grid != null)
					Grid.Columns_ChangedPlaces(MovedCol);
				return;
			}

			// Extrude columns
			if (Forward)
			{
				// Map them
				for (int fI=0; fI < hSwapStart; fI ++)
					NewHashMap.Add(hashIndex[fI]);

				// Map swap items
				for (int fI=0; fI < hLocalCount-1; fI ++)
					NewHashMap.Add((int)hashIndex[hSwapStart+fI+1]);

				// Map first element
				NewHashMap.Add(hashIndex[hSwapStart]);

				// Bound of the new array
				for (int fI=hSwapFinish; fI < Count; fI ++)
					NewHashMap.Add(hashIndex[fI]);

				// Rebuild hash
				hashIndex.Clear();
				for (int fI=0; fI < Count; fI ++)
					hashIndex.Add(fI, NewHashMap[fI]);
			}
			// Compress columns
			else
			{
				// Map them
				for (int fI=0; fI < hSwapStart; fI ++)
					NewHashMap.Add(hashIndex[fI]);

				// Map first element
				NewHashMap.Add(hashIndex[hSwapFinish]);

				// Map swap items
				for (int fI=0; fI <= hLocalCount-1; fI ++)
					NewHashMap.Add((int)hashIndex[hSwapStart+fI]);

				// Bound of the new array
				for (int fI=hSwapFinish; fI < Count; fI ++)
					NewHashMap.Add(hashIndex[fI+1]);

				// Rebuild hash
				hashIndex.Clear();
				for (int fI=0; fI < Count; fI ++)
					hashIndex.Add(fI, NewHashMap[fI]);
			}
			ReHashName();

			if (Grid != null)
				Grid.Columns_ChangedPlaces(MovedCol);
		}

		/// <summary>
		/// This function rebuilds the hash table between the name of the field and
		/// it's index.
		/// Should be called after changing the visual index for the fields.
		/// </summary>
		private void ReHashName()
		{
			hashName.Clear();
			for (int fI=0; fI < hashIndex.Count; fI ++)
				hashName.Add(this[fI].Name, fI);
		}
		/// <summary>
		/// Returns the static index for the given visual index.
		/// </summary>
		internal int RealIndex(int index)
		{
			for (int fI=0; fI < Count; fI ++)
				if ((int)hashIndex[fI] == index)
					return fI;
			return -1;
		}
		/// <summary>
		/// Return the real index of the given column.
		/// </summary>
		internal int RealIndex(TzColumnReadOnly value)
		{
			return List.IndexOf(value);
		}
		/// <summary>
		/// Returns the visual index for the given static index of the field.
		/// </summary>
		/// <param name="index"> A zero-based index speci fying the static index of the field.</param>
		internal int NotRealIndex(int index)
		{
			TzColumnReadOnly tmpCol = (TzColumnReadOnly)List[index];
			return IndexOf(tmpCol);
		}

		/// <summary>
		/// Adds a new column to the collection.
		/// </summary>
		public void Add(TzColumnReadOnly value)
		{	
			TzColumnReadOnly tmpCol = value;
			List.Add(tmpCol);
		}
		/// <summary>
		/// Adds a new column to the collection.
		/// </summary>
		public TzColumnReadOnly Add(string name, string caption, int width)
		{
			TzColumnReadOnly tmpCol = new TzColumnReadOnly(name, caption);
			tmpCol.Width = width;
			List.Add(tmpCol);
			return tmpCol;
		}
		/// <summary>
		/// Adds an aray of columns to the table.
		/// </summary>
		/// <param name="values">
		/// An array of columns to be addedd to the table
		/// </param>
		public void AddRange(TzColumnReadOnly[] values)
		{
			List.Clear();
			if (values != null)
				for (int fI=0; fI < values.Length; fI ++)
					Add(values[fI]);
		}
		// Returns the position of the specified column in the collection.
		public int IndexOf(TzColumnReadOnly value)
		{
			return (int)hashName[value.Name];
		}
		/// <summary>
		/// Removes a specified column from the collection.
		/// </summary>
		public void Remove(TzColumnReadOnly value)
		{
		    List.Remove(value);
		}
		private void RemoveAt(int index)
		{
			List.RemoveAt((int)hashIndex[index]);
		}
		public bool Contains(TzColumnReadOnly value)
		{
			return List.Contains(value);
		}
	    public bool Contains(string columnName)
	    {
	        return hashName.ContainsKey(columnName);
	    }

	    #endregion

		#region helper_functions
		/// <summary>
		/// This function is called when a new column is added to the collection. 
		/// The function sets the EColumns' grid property and puts the column in the hash
		/// creating the needed mapping.
		/// </summary>
		/// <param name="column"></param>
		private void InitColumn(TzColumnReadOnly column)
		{
			column.Grid 	= grid;
		}
		/// <summary>
		/// Destructor that disposes the connection between the EColumn and the TzGrid of this
		/// collection.
		/// </summary>
		/// <param name="column">IN The EColumn object.</param>
		private void DoneColumn(TzColumnReadOnly column)
		{
			column.Dispose();
		}
		/// <summary>
		/// Dispose method that disconnects the TzGrid object with this and clears the columns.
		/// </summary>
		/// <param name="disposable">True if dispose called explicitly by user code.</param>
		private void	Dispose(bool disposable)
		{
			if (disposable)
			{
				grid		= null;
				Clear();
			}
		}
		#endregion
		#region overriden functions
		/// <summary>
		/// Overriden version of Clear method for the collection.
		/// <see cref="DoneColumn"/>
		/// </summary>
		protected override void OnClear()
		{
			foreach (TzColumnReadOnly item in this)
				DoneColumn(item);
			base.OnClear ();
		}

		/// <summary>
		/// Overriden version of OnInsert method for the collection. This function
		/// is called before the new object is added to the collection. This function
		/// allows to control the object that will be added - to make sure that it is an instance
		/// of the EColumn class.
		/// <see cref="InitColumn"/>
		/// <exception cref="System.ArgumentException">
		/// The exception thrown when try to add non EColumn object.
		/// </exception>
		/// </summary>
		/// <param name="index">The suggested index where object will be added.</param>
		/// <param name="value">The object that will be inserted.</param>
		protected override void OnInsert(int index, Object value)
		{
			if (value.GetType() != typeof(TzColumnReadOnly) && 
				!value.GetType().IsSubclassOf(typeof(TzColumnReadOnly)))
				throw new System.ArgumentException("value must be of type TColumn.", "value");
			InitColumn(value as TzColumnReadOnly);
		}
		/// <summary>
		/// Overriden version of OnRemove method for the collection. This function
		/// is called before the object is physically removed from the collection. 
		/// This function can make some actions before the object is deleted.
		/// The function checks that the oblect to be removed is an instance of the EColumn class.
		/// <see cref="DoneColumn"/>
		/// <exception cref="System.ArgumentException">
		/// The exception thrown when try to remove non EColumn object.
		/// </exception>
		/// </summary>
		/// <param name="index">The index where object will be removed from.</param>
		/// <param name="value">The object that will be removed.</param>
		protected override void OnRemove(int index, object value)
		{
			if (value.GetType() != typeof(TzColumnReadOnly) && 
				!value.GetType().IsSubclassOf(typeof(TzColumnReadOnly)))
				throw new System.ArgumentException("value must be of type TColumn.", "value");
			DoneColumn(value as TzColumnReadOnly);
		}
		/// <summary>
		/// Overriden version of OnClearComplete method for the collection. This function
		/// is called when all objects are removed from the collection.
		/// The function performs actions that are needed for the collection
		/// just after clearing its columns.
		/// </summary>
		protected override void OnClearComplete()
		{
			hashIndex.Clear();
			ReHashName();
			if (Grid != null)
				Grid.Grid_ClearColumns();
			base.OnClearComplete ();
		}
		/// <summary>
		/// Overriden version of OnInsert method for the collection. 
		/// This function is called after the object was added to the collection.
		/// The function performs actions that are need just after the column was added
		/// to the collection.
		/// </summary>
		/// <param name="index">The suggested index where object will be added.</param>
		/// <param name="value">The object that will be inserted.</param>
		protected override void OnInsertComplete(int index, object value)
		{
			TzColumnReadOnly column = value as TzColumnReadOnly;
			// hash the new column
			hashIndex.Add(Count-1, Count-1);
			ReHashName();
			if (Grid != null)
				Grid.Grid_AddedColumn(column);



			base.OnInsertComplete (index, value);
		}
		/// <summary>
		/// Overriden version of OnRemove method for the collection. This function
		/// is called after the object is removed from the collection.
		/// This function can perform some actions after the object is deleted.
		/// The class rehashes the indexes of the columns that where after 
		/// the removed column.
		/// </summary>
		/// <param name="index">The index for the removed object.</param>
		/// <param name="value">The object that was removed.</param>
		protected override void OnRemoveComplete(int index, object value)
		{
			TzColumnReadOnly column = value as TzColumnReadOnly;
			int trueIndex = index;
			int visualIndex = -1;
			for (int fI=0; fI < hashIndex.Count; fI ++)
				if ((int)hashIndex[fI] == trueIndex)
				{
					visualIndex = fI;
					break;
				}
			hashIndex.Remove(visualIndex);
			ArrayList toFixIndex = new ArrayList();
			for (int fI=0; fI < hashIndex.Count+1; fI ++)
				if (hashIndex.ContainsKey(fI))
					if((int)hashIndex[fI] > trueIndex)
						toFixIndex.Add((int)hashIndex[fI]-1);
					else
						toFixIndex.Add(hashIndex[fI]);
			hashIndex.Clear();
			for (int fI=0; fI < toFixIndex.Count; fI ++)
				hashIndex.Add(fI, toFixIndex[fI]);
			ReHashName();
			base.OnRemoveComplete (index, value);
			if (Grid != null)
				Grid.Grid_RemovedColumn(column, visualIndex);
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Dispose(true);
		}

		#endregion
	}
}
