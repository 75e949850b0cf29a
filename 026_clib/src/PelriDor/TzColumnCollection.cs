using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace PelriDor
{
		public class TzColumnCollection : System.Collections.CollectionBase, IDisposable
		{
			private System.Collections.Hashtable hashName = new System.Collections.Hashtable ();
			private System.Collections.Hashtable hashIndex = new System.Collections.Hashtable ();
			/// <summary>
			/// ’еш таблица чтобы можно было получать колонку по индексу
			/// </summary>
			public TzColumn this[int index]
			{ 
				get { return (TzColumn)(this.List[(int)hashIndex[index]]); }
				set { this.List[index] = value; }
			}
			/// <summary>
			/// ’еш таблица чтобы можно было получать колонку по имени
			/// </summary>
			public TzColumn this[string name]
			{
				get
				{
					if (!this.hashName.Contains(name))
						throw new ArgumentException("There is no column with such name");
					return this[(int)hashName[name]];
				}
			}
			private TzGrid grid;
			/// <summary>
			/// —сылка на грид владельца колонок
			/// </summary>
			internal TzGrid Grid
			{
				get { return grid; }
				set { grid = value; }
			}
			/// <summary>
			/// Ёта функци€ помен€ет местами колонки, нужное место дл€ этого - это список итдексов колонок, она нужна дл€ изменени€ вида грида
			/// </summary>
            public void ChangePlace(int StartPos, int FinishPos)
            {
                if (FinishPos < -1 || StartPos < -1 || FinishPos > this.Count || StartPos > this.Count)
                    return;
                bool plus = (FinishPos - StartPos > 0);
                int count = Math.Abs(StartPos - FinishPos);
                int start = Math.Min(StartPos,FinishPos);
                int finish = Math.Max(StartPos,FinishPos);
                // array list where we will write new positions of columns
                System.Collections.ArrayList dummyA = new System.Collections.ArrayList();

                TzColumn col = this[StartPos];
                if (count != 0)
                {
                    if (plus)
                    {
                        for (int i = 0; i < start;i++)
                        {
                            dummyA.Add(this.hashIndex[i]);
                        }
                        for (int i = 0; i < count - 1; i++)
                        {
                            dummyA.Add((int)this.hashIndex[start + i + 1]);
                        }
                        dummyA.Add(this.hashIndex[start]);
                        for (int i = finish ; i < this.Count; i++)
                        {
                            dummyA.Add(this.hashIndex[i]);
                        }
                        this.hashIndex.Clear();
                        for (int i = 0; i < this.Count; i++)
                        {
                            this.hashIndex.Add(i, dummyA[i]);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < start;i++)
                        {
                            dummyA.Add(this.hashIndex[i]);
                        }
                        dummyA.Add(this.hashIndex[finish]);
                        for (int i = 0; i <= count - 1; i++)
                        {
                            dummyA.Add((int)this.hashIndex[start + i]);
                        }
                        for (int i = finish; i < this.Count ; i++)
                        {
                            dummyA.Add(this.hashIndex[i+1]);
                        }
                        this.hashIndex.Clear();
                        for (int i = 0; i < this.Count; i++)
                        {
                            this.hashIndex.Add(i, dummyA[i]);
                        }
                    }
                    this.ReHashName();
                }
                if(this.Grid!=null)
                    this.Grid.Columns_ChangedPlaces(col);
            }
			private void ReHashName()
			{
				this.hashName.Clear();
				for (int i = 0; i < this.hashIndex.Count; i++)
				{
					this.hashName.Add(this[i].Name,i);
				}
			}

            /// <summary>
            /// getting real index according to position
            /// </summary>
            internal int RealIndex(int index)
            {
                for (int i = 0; i < this.Count; i++)
                    if ((int)this.hashIndex[i] == index)
                        return i;
                return -1;
            }
           	internal int RealIndex(TzColumn value)
			{
				return this.List.IndexOf(value);

			}
            /// <summary>
            /// Transforming real indexes into current. NOT REAL INDEX - STRING POSTION NUMBER
            /// </summary>
            internal int NotRealIndex(int index)
            {
                TzColumn col = ((TzColumn)this.List[index]);
                return this.IndexOf(col);
            }

			/// <summary>
			/// Adding a new column
			/// </summary>
			/// <param name="value">Column</param>
			/// <param name="index">Index where to add</param>
            public void Add(TzColumn value, int index = -1)
            {
                TzColumn col = (TzColumn)value;
                this.List.Add(col);

                if (index != -1)
                {
                    ChangePlace(this.Count - 1, index);
                }
            }
			/// <param name="name">им€ колонки</param>
			/// <param name="caption">описание</param>
			/// <param name="width">ширина в пикселах</param>
			public TzColumn Add(string name, string caption, int width)
			{
				TzColumn column = new TzColumn(name,caption);
				column.Width=width;
				this.List.Add(column);
				return column;
			}
			/// <summary>
			/// добавл€ет массив колонок
			/// </summary>
			/// <param name="values">массив колонок</param>
			public void AddRange(TzColumn[] values)
			{
				// Clear the existing values.
				this.List.Clear();
				if (values != null)
					for (int i = 0; i < values.Length; i++)
						Add(values[i],-1); // call to custom Add(TColumn)
			}
			/// <summary>
			/// вовращает позицию колонки 
			/// </summary>
			/// <param name="value">колонка</param>
			/// <returns></returns>
			public int IndexOf(TzColumn value)
			{
				if (!((System.Collections.Hashtable)hashName).ContainsKey(value.Name))
					return -1;
				return (int)hashName[value.Name];
			}
            /// <summary>
            /// Reordereng columns 
            /// </summary>
            /// <param name="index"></param>
            /// <param name="value"></param>
			public void Reindex(int index, TzColumn value)
			{
				this.List.Remove(value);
				this.List.Insert(index,value);
			}
			/// <summary>
			/// ”дал€ет колонку, если она есть.
			/// </summary>
			/// <param name="value">Column to remove</param>
			public void Remove(TzColumn value)
			{
				this.List.Remove(value);
			}
            private void RemoveAt(int index)
            {
                this.List.RemoveAt((int)hashIndex[index]);
            }
			/// <summary>
			/// ¬озвращает есть ли колонка в колекции.
			/// </summary>
			/// <param name="value">kind of column to check</param>
			/// <returns>True if column is in the collection</returns>
			public bool Contains(TzColumn value)
			{
				return this.List.Contains(value);

			}
            /// <summary>
            /// ¬озвращает есть ли колонка в колекции
            /// </summary>
            /// <param name="columnName">им€ колонки</param>
            /// <returns>True если в колекции</returns>
            public bool Contains(string columnName)
			{
                return this.hashName.ContainsKey(columnName);
			}

			/// <summary>
			///  огда колонка только добавл€етс€- мы еЄ инициализируем
			/// </summary>
			/// <param name="column"></param>
			private void InitColumn (TzColumn column)
			{
				column.Grid = grid;
			}
			/// <summary>
			///  огда колонка уходит- мы еЄ удал€ем
			/// </summary>
			/// <param name="column"></param>
			private void DoneColumn (TzColumn column)
			{
				column.Dispose();

			}
			/// <summary>
			/// ”дал€ет все ссылки на элементы этой коллекции
			/// </summary>
			/// <param name="disposable"></param>
			private void Dispose (bool disposable)
			{
				if (disposable)
				{
					grid = null;
					this.Clear ();
				}
				
			}
			/// <summary>
			///  гда колекци€ будет очищена
			/// </summary>
			protected override void OnClear ()
			{
				foreach (TzColumn value in this)
					DoneColumn (value);

				base.OnClear ();
			}
			/// <summary>
			/// ѕро€вл€етс€ во врем€ вставки в коллекцию
			/// </summary>
			/// <param name="index"></param>
			/// <param name="value"></param>
			protected override void OnInsert (int index, object value)
			{
				if (value.GetType ()!=typeof (TzColumn) && !value.GetType ().IsSubclassOf(typeof (TzColumn)))
					throw new ArgumentException ("value must be of type TColumn.", "value");

				InitColumn ((TzColumn)value);				
			}
			/// <summary>
			/// ѕро€вл€етс€ во врем€ во врем€ удалени€ из коллекции
			/// </summary>
			/// <param name="index"></param>
			/// <param name="value"></param>
			protected override void OnRemove (int index, object value)
			{
				if (value.GetType () != typeof (TzColumn) && !value.GetType ().IsSubclassOf(typeof (TzColumn)))
					throw new ArgumentException ("value must be of type TColumn.", "value");

				DoneColumn ((TzColumn)value);

			}
			/// <summary>
			///  огда коллекци€ очищенна
			/// </summary>
			protected override void OnClearComplete ()
			{
                this.hashIndex.Clear();
				this.ReHashName();
				if(Grid!=null)
					Grid.Grid_ClearColumns();
				base.OnClearComplete();
			}
			/// <summary>
			/// ѕосле вставки в коллекцию
			/// </summary>
			/// <param name="index"></param>
			/// <param name="value"></param>
			protected override void OnInsertComplete (int index, object value)
			{
				TzColumn column = (TzColumn)value;
                this.hashIndex.Add((this.Count-1), (this.Count-1));
				this.ReHashName();
				if(this.Grid!=null)
					Grid.Grid_AddedColumn(column);
				base.OnInsertComplete(index,value);
			}
			/// <summary>
			/// ѕосле удалени€ из коллекции
			/// </summary>
			/// <param name="index"></param>
			/// <param name="value"></param>
			protected override void OnRemoveComplete (int index, object value)
			{
				TzColumn column = value as TzColumn;
                for (int i = 0; i < this.hashIndex.Count; i++)
                {
                    if ((int)this.hashIndex[i] == index)
                    {
                        this.hashIndex.Remove(i);
                        break;
                    }
                }
                System.Collections.ArrayList dummyA = new System.Collections.ArrayList();
                for (int i = 0; i < this.hashIndex.Count + 1; i++)
                {
                    if(this.hashIndex.ContainsKey(i))
                    {
                        if(((int)this.hashIndex[i] > 0 && (int)this.hashIndex[i]>=index) || (int)this.hashIndex[i]>=this.hashIndex.Count)
                            dummyA.Add((int)this.hashIndex[i]-1);
                        else
                            dummyA.Add(this.hashIndex[i]);
                    }
                }
                this.hashIndex.Clear();
                for (int i = 0; i < dummyA.Count; i++)
                {
                    this.hashIndex.Add(i,dummyA[i]);
                }
				this.ReHashName();
				base.OnRemoveComplete(index,value);
				if(Grid!=null)
					Grid.Grid_RemovedColumn(column,index);
			}
			public void Dispose ()
			{
				System.GC.SuppressFinalize (this);
				this.Dispose (true);
			}


		}
}
