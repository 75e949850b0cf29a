//////////////////////////////////////////////////////////////////////////
namespace IxtaVik {
	public class Titles {
		public Titles() {}

    /// <summary>
    /// Holds the German and English lists, then the first two French entries; "Prof." appears
    /// twice.
    /// </summary>
    public static  string[] Default = { "Frau", "Herr", "Prof.", "Dr.",
																		 "Ms", "Mr.", "Prof.", "PhD",
																		 "Mme", "M." };
		public static string[] English = { "Ms", "Mr.", "Prof.", "PhD" };
		public static string[] German	= { "Frau", "Herr", "Prof.", "Dr." };
		public static string[] French	= { "Mme", "M.", "Prof.", "Dr." };
  }
}
