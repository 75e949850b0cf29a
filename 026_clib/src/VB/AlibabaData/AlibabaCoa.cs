/*
 * Holds an id and a name, set once in the constructor and exposed read-only; ToString prints both
 * in brackets.
 */
namespace ATM.AlibabaData
{
	internal class AlibabaCoa
	{
		private int id;
		private string name;
		
		internal AlibabaCoa(int _id, string _name)
		{
			this.id = _id;
			this.name = _name;
		}

        internal int Id => this.id;

        internal string Name => this.name;

        public override string ToString()
        {
            return "AlibabaCoa[id=" + this.id + ", name=" + this.name + "]";
        }
	}
}
