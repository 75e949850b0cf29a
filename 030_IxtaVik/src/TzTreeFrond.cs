/*
 * Keeps the leaves of one group in sibling order given by prevID links. A leaf with prevID 0 goes
 * first, and any other leaf goes directly after the leaf whose ID equals its prevID. Leaves whose
 * predecessor has not arrived yet wait in m_LeavesTemp, and IsWrong reports any still waiting.
 */
namespace IxtaVik
{
	using System.Collections;

	public class TzTreeFrond
	{
		public readonly int ID;
		private ArrayList m_Leaves;
		private ArrayList m_LeavesTemp;

		public TzTreeFrond(int ID)
		{
			this.ID = ID;
			this.m_Leaves = new ArrayList();
			this.m_LeavesTemp = new ArrayList();
		}

		public ArrayList Leaves
		{
			get
			{
				return this.m_Leaves;
			}
		}

		public bool IsWrong
		{
			get
			{
				return this.m_LeavesTemp.Count != 0;
			}
		}

		public void AddLeaf(TzTreeLeaf leaf)
		{
			int i = this.GetIndex(leaf, this.m_Leaves);
			if(i == -1)
			{
				i = this.GetIndex(leaf, this.m_LeavesTemp);
				if(i == -1)
					this.m_LeavesTemp.Add(leaf);
				else
					this.m_LeavesTemp.Insert(i, leaf);
			}
			else
			{
				this.m_Leaves.Insert(i, leaf);

				// After each placement the waiting list is rescanned until a pass places nothing.
				// Example: arrivals C(prev B), A(prev 0), B(prev A) give [A], then [A,B], and then
				// C is pulled in to give [A,B,C]. The loop breaks after each Remove because a list
				// cannot change during foreach.
				bool result;
				do
				{
					result = false;
					foreach(object obj in this.m_LeavesTemp)
					{
						TzTreeLeaf leafTemp = obj as TzTreeLeaf;
						i = this.GetIndex(leafTemp, this.m_Leaves);
						if(i != -1)
						{
							this.m_Leaves.Insert(i, leafTemp);
							this.m_LeavesTemp.Remove(leafTemp);
							result = true;
							break;
						}
					}
				}while(result);
			}
		}

		/// <summary>
		/// Returns 0 for prevID 0, the position just after the predecessor, or -1 when the
		/// predecessor is absent. Two leaves with prevID 0 both insert at 0, so the later one ends
		/// up first.
		/// </summary>
		public int GetIndex(TzTreeLeaf leaf, ArrayList list)
		{
			int searchId = leaf.prevID;

			if(searchId == 0)
				return 0;
			
			int index = 0;
			foreach(object obj in list)
			{
				if((obj as TzTreeLeaf).ID == searchId)
					return index + 1;
				index++;
			}
			return -1;
		}
	}
}
