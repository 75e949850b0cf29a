/*
 * The user-account license item takes restriction values under license headers 9000 and 1900 and
 * adds them on top of a default user count. It also counts active user rows for a license name by
 * kind. A positive 1900 value turns on IsTopalino and lowers the default from 2 to 1 without
 * adding to the total. Each count method takes non-null, active rows whose trimmed license name
 * matches through TzIxtaVikHelper.EqualNoCase.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaVik
{
  public class TzUserAccountLicenseItem : TzLicenseItem
	{
		
    /// <summary>
    /// Also added to the licensed count by TzServerLicenseInstance.GetUserCount; each new item
    /// copies it into m_userDefaultCount.
    /// </summary>
    public static int DefaultUserCount = 2;
    public static string UserLicenseCode = "9000";

    private int m_cumulativeRestrioction = 0;
    private int m_userDefaultCount = DefaultUserCount;

    public TzUserAccountLicenseItem()
      : base(TzLicenseItemType.UserAccount)
    {
      this.IsTopalino = false;      
    }

    public bool IsTopalino { get; private set; } 


    protected override bool OnCheckOnInsertUpdate()
    {
      return false;
    }

    protected override string[] OnGetLicenseHeaders()
    {
      return new string[] { "9000", "1900" };
    }

    protected override bool OnGetIsLicensed(bool liceseValue)
    {
      return true;
    }

    protected override TzLicenseGroupType GroupType
    {
      get
      {
        return TzLicenseGroupType.Misc;
      }
    }

    protected override bool OnGetIsRestriction()
    {
      return true;
    }


		protected override bool OnGetIsStandalonecode()
		{
			return false;
		}

    /// <summary>
    /// Values (9000, 3) and (9000, 2) give a cumulative 5 and a restriction count of 5 + 2 = 7; a
    /// later (1900, 1) lowers the default, giving 6.
    /// </summary>
    protected override int OnSetRestriction(string code, int restValue)
    {
      if (code == "1900" && restValue > 0)
      {
        IsTopalino = true;
        m_userDefaultCount = 1;
        
        return 0;
      }

      m_cumulativeRestrioction += restValue;
      return base.OnSetRestriction(code, restValue);
      
    }

    protected override int OnGetDefaultRestriction()
    {
      return m_userDefaultCount;
    }

    protected override int OnGetRestrictionCount(int licensedRestriction)
    {
      return m_cumulativeRestrioction + m_userDefaultCount;
    }

    protected override bool OnGetCopyMainRestriction()
    {
      return false;
    }

    /// <summary>
    /// Clears only the cumulative sum; IsTopalino and the lowered default stay set.
    /// </summary>
    protected override void OnReset()
    {
      this.m_cumulativeRestrioction = 0;
      base.OnReset();
    }

    public int GetCount(string licenseName, IEnumerable<TzDataRow> users)
    {
      return users.Count(u => u != null 
        && !u[TzUserAccountFilter.isInactive].BooleanValue 
        && u[TzUserAccountFilter.isObbenixUser].BooleanValue 
        && TzIxtaVikHelper.EqualNoCase(u[TzUserAccountFilter.licenseName].StringTrimValue, licenseName, false));
    }

    public int GetWebUsersCount(string licenseName, IEnumerable<TzDataRow> users)
    {
      return users.Count(u => u != null 
        && !u[TzUserAccountFilter.isInactive].BooleanValue 
        && u[TzUserAccountFilter.isWebUser].BooleanValue 
        && TzIxtaVikHelper.EqualNoCase(u[TzUserAccountFilter.licenseName].StringTrimValue, licenseName, false));
    }

    /// <summary>
    /// Rows that are also flagged isObbenixUser are excluded here, so GetCount and this method
    /// never count the same row.
    /// </summary>
    public int GetApiUsersCount(string licenseName, IEnumerable<TzDataRow> users)
    {
      return users.Count(u => u != null 
        && !u[TzUserAccountFilter.isInactive].BooleanValue 
        && u[TzUserAccountFilter.isAPIUser].BooleanValue 
        && !u[TzUserAccountFilter.isObbenixUser].BooleanValue 
        && TzIxtaVikHelper.EqualNoCase(u[TzUserAccountFilter.licenseName].StringTrimValue, licenseName, false));
    }
	}
}
