/*
 * Steps one enumerable object through its records. After construction or Reset, MoveNext calls
 * ReadFirst and later calls ReadNext. Current returns that same object, holding the latest record.
 */
namespace ATM.AlibabaData
{
	internal class AlibabaObjectEnumerator
	{
		internal AlibabaObjectEnumerator(AlibabaEnumerableObject _obj)
		{
			this.Obj = _obj;
			this.Reset();
		}

		internal void Reset()
		{
			this.reset = true;
		}
		
		internal bool MoveFirst()
		{
			this.reset = false;
			return this.Obj.ReadFirst();
		}

		internal bool MoveNext()
		{
			if (this.reset)
			{
				this.reset = false;
				return this.Obj.ReadFirst();
			}
			else
			{
				return this.Obj.ReadNext();
			}
		}

        internal AlibabaEnumerableObject Current => this.Obj;

        private AlibabaEnumerableObject Obj;
		private bool reset;
	}
}
