/*
 * Interest is a minimal record row keyed by an int ID, holding only a name.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [Guid("F3BDAB14-7948-40C8-9C3D-D436CF46FB59")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Map("Interest")]
    public class Interest : TzDataRow<int>, IInterest
    {
        [Map("interestID")]
        public override int ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
        
        [Map("name")]
        public string Name { get; set; }
    }
}
