namespace DradaVel
{
    using System.Runtime.InteropServices;
    using IxtaVik;

    /// <summary>
    ///   Represents a pay type in OBBENIX.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("34864B1C-1491-42E1-B75E-A3D568890F6F")]
    [ComVisible(true)]
    public class PayType : TzDataRow, IPayType
    {
        /// <summary>
        ///   Initializes a new instance of the PayType class.
        /// </summary>
        public PayType()
            : base(TzTable.PayType)
        {
        }

        /// <summary>
        ///   Returns a string representation for this object.
        /// </summary>
        /// <returns>A string view of this object.</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        ///   Gets or sets the person role fid this pay type is for.
        /// </summary>
        public int PersonRoleFID
        {
            get { return this[TzPayTypeFilter.PersonRoleFID].IntValue; }
            set { this[TzPayTypeFilter.PersonRoleFID].Value = value; }
        }

        /// <summary>
        ///   Gets or sets the person role this pay type is for.
        /// </summary>
        public TzPersonRole PersonRole
        {
            get { return (TzPersonRole)this.PersonRoleFID; }
            set { this.PersonRoleFID = (int)value; }
        }

        /// <summary>
        ///   Gets or sets the name of the pay type.
        /// </summary>
        public string Name
        {
            get { return this[TzPayTypeFilter.Name].StringValue; }
            set { this[TzPayTypeFilter.Name].Value = value; }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether the pay type is manual.
        /// </summary>
        public bool IsManual
        {
            get { return this[TzPayTypeFilter.IsManual].BooleanValue; }
            set { this[TzPayTypeFilter.IsManual].Value = value; }
        }

        int IPayType.ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
    }
}
