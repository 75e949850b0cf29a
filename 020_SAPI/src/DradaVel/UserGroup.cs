/*
 * Wraps a UserGroup table row for COM clients, exposing its ID, name, remarks and system flag as
 * properties that read and write row columns through filter constants.
 */
namespace DradaVel;

using System.Runtime.InteropServices;
using IxtaVik;

[Guid("13E39485-D2EA-4567-A157-BB1D9136D749")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
public class UserGroup : TzDataRow, IUserGroup
{
    public UserGroup() : base(TzTable.UserGroup)
    {
    }

    int IUserGroup.ID
    {
        get { return this[TzUserGroupFilter.ID].IntValue; }
        set { this[TzUserGroupFilter.ID].Value = value; }
    }

    public string Name
    {
        get { return this[TzUserGroupFilter.Name].StringTrimValue; }
        set { this[TzUserGroupFilter.Name].Value = value; }
    }

    public string Description
    {
        // Description is stored in the Remarks column, and the getter returns it trimmed.
        get { return this[TzUserGroupFilter.Remarks].StringTrimValue; }
        set { this[TzUserGroupFilter.Remarks].Value = value; }
    }

    public bool IsSystem
    {
        get { return this[TzUserGroupFilter.IsSystem].BooleanValue; }
        set { this[TzUserGroupFilter.IsSystem].Value = value; }
    }
}
