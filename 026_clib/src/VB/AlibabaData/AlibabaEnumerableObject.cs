/*
 * Adds forward reading to the wrappers that derive from it: ReadFirst passes code 0 and ReadNext
 * passes code 3 to LesenRel.
 */
namespace ATM.AlibabaData
{
	internal class AlibabaEnumerableObject : AlibabaObject
	{
		internal AlibabaEnumerableObject(object _obj) : base(_obj) {}

        public override string ObjectName => "EnumerableObject, you havenot to see it";

        internal bool ReadFirst()
		{
			return Read(0);
		}

		internal bool ReadNext()
		{
			return Read(3);
		}

		private bool Read(int code)
		{
			// A result of 0 returns true, a positive result returns false, and a negative result
			// throws AlibabaErrorException, whose message includes ObjectName.
			short result = (short)InvokeMethod("LesenRel", new object[] { code });
			if (result == 0) return true;
			else if (result > 0) return false;
			else throw new AlibabaErrorException("Error reading LesenRel " + ObjectName + ", result = " + result);
		}

	}
}
