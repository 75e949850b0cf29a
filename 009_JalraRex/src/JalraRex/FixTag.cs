namespace JalraRex
{
    public class FixTag
    {
        public int dbID; // Index in DataBase
        public int intData1; // Additional DataElement
        public int intData2; // Additional DataElement
    }
}
