/*
 * Orders and aggregates a hierarchy of rows. Each row becomes a TzTreeLeaf filed into a
 * TzTreeFrond by groupID, and a leaf's children are the frond whose key equals the leaf's ID.
 * Build walks depth-first from frond 0 and sets level, visibility, emptiness, summed amounts and a
 * shared account type on each leaf. It then imports the rows in visit order into an empty copy of
 * the source table.
 */
namespace IxtaVik
{
	using System;
	using System.Data;
	using System.Collections;

	public class TzTreeBuilder
	{
		private DataTable dt_Tree;

		private Hashtable m_Fronds;
		private ArrayList m_Leaves;

		public static DataTable Sort(DataTable dt)
		{
			TzTreeBuilder builder = new TzTreeBuilder(dt);
			return builder.Build();
		}

		public TzTreeBuilder(DataTable dt)
		{
			// Clone copies the schema only. Missing columns give IDs of -1, amounts of 0,
			// isInvisible and state of false, and isEmpty of true.
			dt_Tree = dt.Clone();
			this.m_Fronds = new Hashtable();

			foreach(DataRow row in dt.Rows)
			{
				this.AddLeaf(new TzTreeLeaf(
					Convert.ToInt32(row.Table.Columns.Contains("coaTreeViewID") ? row["coaTreeViewID"] : -1),
					Convert.ToInt32(row.Table.Columns.Contains("groupID") ? row["groupID"] : -1),
					Convert.ToInt32(row.Table.Columns.Contains("parentID") ? row["parentID"] : -1),
					Convert.ToDecimal(row.Table.Columns.Contains("balance") ? row["balance"] : 0.00m),
					Convert.ToDecimal(row.Table.Columns.Contains("prevBalance") ? row["prevBalance"] : 0.00m),
					Convert.ToDecimal(row.Table.Columns.Contains("debitAmount") ? row["debitAmount"] : 0.00m),
					Convert.ToDecimal(row.Table.Columns.Contains("creditAmount") ? row["creditAmount"] : 0.00m),
					Convert.ToDecimal(row.Table.Columns.Contains("balanceCF") ? row["balanceCF"] : 0.00m),
					Convert.ToBoolean(row.Table.Columns.Contains("isInvisible") ? row["isInvisible"] : 0),
					Convert.ToBoolean(row.Table.Columns.Contains("state") ? row["state"] : false),
					Convert.ToBoolean(row.Table.Columns.Contains("isEmpty") ? row["isEmpty"] : true),
					row));
			}
		}

		private void AddLeaf(TzTreeLeaf leaf)
		{
			if(!this.m_Fronds.ContainsKey(leaf.groupID))
			{
				TzTreeFrond frond = new TzTreeFrond(leaf.groupID);
				m_Fronds.Add(leaf.groupID, frond);
			}
			(m_Fronds[leaf.groupID] as TzTreeFrond).AddLeaf(leaf);
		}

		/// <summary>
		/// Values are written into the source DataRow objects before ImportRow copies them, so the
		/// source table changes too. Process removes fronds as it visits them, so Build works once
		/// per builder, and rows in fronds never reached from frond 0 are left out.
		/// </summary>
		public DataTable Build()
		{
			this.m_Leaves = new ArrayList();

			if(this.m_Fronds.Count > 0)
			{       
				// Throws when there are rows but none has groupID 0.
				if(!this.m_Fronds.ContainsKey(0))
					throw new Exception( "Error: Root frond" );

				decimal balance = 0.00m;
				decimal prevBalance = 0.00m;
                decimal debitAmount = 0.00m;
                decimal creditAmount = 0.00m;
				decimal balanceCF = 0.00m;
				bool isEmpty = true;
				int accType = 0;

				// The root totals collected in these locals are not used afterwards.
				this.Process(0, 1, ref balance, ref prevBalance, ref debitAmount, ref creditAmount, ref balanceCF, false, ref isEmpty, ref accType);
			}

			foreach(TzTreeLeaf leaf in this.m_Leaves)
			{
				DataRow row = leaf.tag as DataRow;
				if(dt_Tree.Columns.Contains("level")) 
					row["level"] = leaf.level;
				if(dt_Tree.Columns.Contains("balance")) 
					row["balance"] = leaf.balance;
				if(dt_Tree.Columns.Contains("balanceCF")) 
					row["balanceCF"] = leaf.balanceCF;
				if(dt_Tree.Columns.Contains("prevBalance")) 
					row["prevBalance"] = leaf.prevBalance;
				if(dt_Tree.Columns.Contains("isInvisible")) 
					row["isInvisible"] = leaf.isInvisible;
				if(dt_Tree.Columns.Contains("isEmpty")) 
					row["isEmpty"] = leaf.isEmpty;
				dt_Tree.ImportRow(row);
			}
			return dt_Tree;
		}

		private void Process(int key, int level, ref decimal balance, ref decimal prevBalance, ref decimal debitAmount, ref decimal creditAmount, ref decimal balanceCF, bool isInvisible, ref bool isEmpty, ref int accType )
		{
			TzTreeFrond frond = this.m_Fronds[key] as TzTreeFrond;
			// Removing the frond means it is visited only once, even if several leaves share its
			// ID.
			this.m_Fronds.Remove(key);

			// Aborts when the frond still has leaves whose prevID could not be placed.
			if(frond.IsWrong)
				throw new Exception( "Error: frond wrong" );

			foreach(TzTreeLeaf leaf in frond.Leaves)
			{
				leaf.level = level;
				bool newState = leaf.state;
				// Once a parent is hidden, every descendant is hidden. Otherwise a leaf with state
				// false hides its children: a visible leaf with state false sends true down, so
				// its children get isInvisible true.
				if(isInvisible) 
				{
					leaf.isInvisible = isInvisible;
					newState = isInvisible;
				}
				else
				{
					newState = !leaf.state;
				}
 
				// At level 1, accType is reset for each leaf, so top-level leaves do not share one
				// value.
				if( level == 1)
				{
					accType = 0;
				}

				this.m_Leaves.Add(leaf);
				int nextAccType = 0;

				if(this.m_Fronds.Contains(leaf.ID))
				{
					// The leaf's own fields are passed by ref, so child totals are added onto the
					// leaf's values, and its isEmpty becomes false if any child is non-empty.
					this.Process( leaf.ID, level + 1, ref leaf.balance, ref leaf.prevBalance, ref leaf.debitAmount, ref leaf.creditAmount, ref leaf.balanceCF, newState, 
						ref leaf.isEmpty, ref nextAccType );

					// nextAccType ends as 0 when no child had a counted type, as the shared
					// accountType when all counted children agree, or as -1 when they differ. For
					// example, children with 3 and 3 give 3, and 3 and 4 give -1.
					if( ( ( ( DataRow ) ( leaf.tag ) ).Table.Columns.Contains( "accountType" ) ) )
					{
						( ( DataRow ) ( leaf.tag ) )[ "accountType" ] = nextAccType;
					}
				}

				// Only rows of type 1, 2, 4 or 5 count toward the account type. These casts
				// succeed only when "type" holds a byte and accountType an Int32.
				if( ( byte )( ( DataRow )leaf.tag )[ "type" ] == 1 ||
					( byte )( ( DataRow )leaf.tag )[ "type" ] == 5 ||
					( byte )( ( DataRow )leaf.tag )[ "type" ] == 4 ||
					( byte )( ( DataRow )leaf.tag )[ "type" ] == 2 )
				{
					if( ( byte )( ( DataRow )leaf.tag )[ "type" ] != 0 )
					{
						if( ( ( ( DataRow ) ( leaf.tag ) ).Table.Columns.Contains( "accountType" ) ) )
						{
							if( accType == 0 )
							{
								accType = ( int )( ( DataRow )leaf.tag )[ "accountType" ];
							}

							if( accType != -1 && accType != ( int )( ( DataRow )leaf.tag )[ "accountType" ] )
							{
								accType = -1;
							}
						}
				    }
				}
			 
				// These refs are the parent leaf's fields, so each leaf's amounts roll up into its
				// parent.
				debitAmount += leaf.debitAmount;
				creditAmount += leaf.creditAmount;

				// isEmpty can only change from true to false here.
				if( !leaf.isEmpty ) isEmpty = leaf.isEmpty;
				balance += leaf.balance; prevBalance += leaf.prevBalance; balanceCF += leaf.balanceCF;

				// A type 2 leaf is added a second time after its subtree, so its row is imported
				// once before and once after its children.
				if( ( byte )( ( DataRow )leaf.tag )[ "type" ] == 2 )
				{
					if (((((DataRow)(leaf.tag)).Table.Columns.Contains( "accountType" ) ) && (level == 0)))
					{
						( ( DataRow ) ( leaf.tag ) )[ "accountType" ] = accType;
					}
					this.m_Leaves.Add(leaf);
				}
			}
		}
	}
}
