/*
 * One number range in a chain of ranges that share the numbers recorded by their base
 * TzNumberArray.
 */
namespace IxtaVik
{
    public class TzTransactionNumberArray : TzNumberArray
	{
		public int NumRangeID { get; private set; }	
		public int StartNum { get; private set; }	
		public int StopNum { get; private set; }

		public TzTransactionNumberArray( int numRangeID, int startNum, int currNum, TzTransactionNumberArray prev )
            : base( startNum )
		{
			this.NumRangeID = numRangeID;
			this.StartNum = startNum;
			this.StopNum = int.MaxValue;
			this.currNum = currNum;
			// Creating the next range closes the previous one at startNum - 1, so a start of 1000
			// makes prev.StopNum 999. The new range also reuses the previous range's dict and list
			// objects, so both see the same recorded numbers.
			if( prev != null )
			{
				prev.StopNum = startNum - 1;
				this.dict = prev.dict;
				this.list = prev.list;
			}
		}
	}
}
