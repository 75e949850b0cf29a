/*
 * Represents a user account in the master database and keeps a small license record store.
 * UserAccount keeps no fields of its own: every property reads or writes a cell of the inherited
 * Row, keyed by a filter flag, while the attributes describe the table to Entity Framework.
 * UpdFilter and the two Import overloads decide which cells are copied in from another row.
 * GetWaitLoginTime turns the failed-login count and time into a waiting period. LicenseDataService
 * opens a fresh MasterDBContext for each call and replaces, reads or clears the stored license
 * records.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using IxtaVik;
using System.Data;
namespace JalraRex.MasterDB
{
  #region UserAccount
  /// <summary>
  /// Entity for the UserAccount table; its properties are views over Row cells, so the values live
  /// in the row object that CreateRow supplies.
  /// </summary>
  [Table("UserAccount")]
  public class UserAccount : DBRow
  {
    /// <summary>
    /// Every constructor only forwards to DBRow, which takes an existing DBRow, TzDataRow or
    /// ADO.NET DataRow as its source.
    /// </summary>
    public UserAccount() : base() { }
    public UserAccount(DBRow row) : base(row) { }
    public UserAccount(TzDataRow row) : base(row) { }
    public UserAccount(DataRow row) : base(row) { }
    /// <summary>
    /// Provides the account-specific row type, so the filter keys used by the properties below
    /// index into it.
    /// </summary>
    public override TzDataRow CreateRow() { return new TzUserAccountDataRow(); }
    /// <summary>
    /// Adds the group name, current database, client GUID, sar, client time and login-try columns
    /// to the base set of updatable columns; userID, userGroupFID and syncNeeded are not added
    /// here.
    /// </summary>
    public override TzFilter UpdFilter
    {
      get
      {
        return base.UpdFilter |
          TzUserAccountFrnFilter.userGroupName |
          TzUserAccountFrnFilter.currUseDB |
          TzUserAccountFrnFilter.currClientGUID |
          TzUserAccountFrnFilter.sar |
          TzUserAccountFrnFilter.useClientTime |
          TzUserAccountFrnFilter.loginTryCount |
          TzUserAccountFrnFilter.loginTryTime;
      }
    }
    public override void Import(TzDataRow row, TzFilter filter = null)
    {
      // A caller-supplied filter is used as given; only a null filter falls back to UpdFilter.
      if (filter == null)
        filter = UpdFilter;
      // The test reads this row's own dbID (the currUseDB cell), not the incoming row's, so it
      // depends on what this object already holds before the import.
      if (!string.IsNullOrEmpty(dbID))
        filter = filter ^
          TzUserAccountFilter.userID ^
          TzUserAccountFilter.userGroupFID ^
          TzUserAccountFrnFilter.currUseDB ^
          TzUserAccountFrnFilter.currClientGUID ^
          TzUserAccountFrnFilter.syncNeeded;
      base.Import(row, filter);
    }
    public override void Import(DBRow row, TzFilter filter = null)
    {
      // The base import runs first, so the scalar cells are copied before the navigation property
      // is handled.
      base.Import(row, filter);
      // Only another UserAccount carries a UserGroup; any other DBRow gets the base import alone.
      if (row is UserAccount)
      {
        UserAccount ua = row as UserAccount;
        // A source without a group leaves this object's current UserGroup unchanged rather than
        // clearing it.
        if(ua.UserGroup != null)
          UserGroup = new UserGroup(ua.UserGroup); // не работает InternalContext.ProxyDataContractResolver.IsProxyType(user.UserGroup.GetType().Name) - получается обычный DbSet
      }
    }
    #region Fields
    // не проставляем virtual в Row дочерних классов,
    // необходимо для метода SetBusinnessObject
    [Key]
    [Required]
    [StringLength(30)]
    public string login
    {
      // The getter and setter touch nothing but the Row cell, so setting a property changes the
      // row immediately.
      get { return (Row[TzUserAccountFilter.login].StringValue); }
      set { Row[TzUserAccountFilter.login].Value = value; }
    }
    [Required]
    [StringLength(30)]
    public string name
    {
      get { return (Row[TzUserAccountFilter.name].StringValue); }
      set { Row[TzUserAccountFilter.name].Value = value; }
    }
    public int currLocLanguageFID
    {
      get { return (Row[TzUserAccountFilter.currLocLanguageFID].IntValue); }
      set { Row[TzUserAccountFilter.currLocLanguageFID].Value = value; }
    }
    public bool isMobileUser
    {
      get { return Row[TzUserAccountFilter.isMobileUser].BooleanValue; }
      set { Row[TzUserAccountFilter.isMobileUser].Value = value; }
    }
    public bool sspi
    {
      get { return Row[TzUserAccountFilter.sspi].BooleanValue; }
      set { Row[TzUserAccountFilter.sspi].Value = value; }
    }
    public bool isInactive
    {
      get { return Row[TzUserAccountFilter.isInactive].BooleanValue; }
      set { Row[TzUserAccountFilter.isInactive].Value = value; }
    }
    public bool isAutoAssign
    {
      get { return Row[TzUserAccountFilter.isAutoAssign].BooleanValue; }
      set { Row[TzUserAccountFilter.isAutoAssign].Value = value; }
    }
    public bool useGroupLicense
    {
      get { return Row[TzUserAccountFilter.useGroupLicense].BooleanValue; }
      set { Row[TzUserAccountFilter.useGroupLicense].Value = value; }
    }
    public bool isAPIUser
    {
      get { return Row[TzUserAccountFilter.isAPIUser].BooleanValue; }
      set { Row[TzUserAccountFilter.isAPIUser].Value = value; }
    }
    public bool isWebUser
    {
      get { return Row[TzUserAccountFilter.isWebUser].BooleanValue; }
      set { Row[TzUserAccountFilter.isWebUser].Value = value; }
    }
    public bool isObbenixUser
    {
      get { return Row[TzUserAccountFilter.isObbenixUser].BooleanValue; }
      set { Row[TzUserAccountFilter.isObbenixUser].Value = value; }
    }

    /// <summary>
    /// This cell comes from the Frn filter set, yet it is also the foreign key named by the
    /// ForeignKey attribute on UserGroup.
    /// </summary>
    public string userGroupName
    {
      get { return (Row[TzUserAccountFrnFilter.userGroupName].StringValue); }
      set { Row[TzUserAccountFrnFilter.userGroupName].Value = value; }
    }
    [Required]
    [StringLength(40)]
    public string installCode
    {
      get { return (Row[TzUserAccountFilter.installCode].StringValue); }
      set { Row[TzUserAccountFilter.installCode].Value = value; }
    }
    [Required]
    [StringLength(256)]
    public string computerName
    {
      get { return (Row[TzUserAccountFilter.computerName].StringValue); }
      set { Row[TzUserAccountFilter.computerName].Value = value; }
    }
    [Required]
    [StringLength(60)]
    public string licenseKey
    {
      get { return (Row[TzUserAccountFilter.licenseKey].StringValue); }
      set { Row[TzUserAccountFilter.licenseKey].Value = value; }
    }
    [Required]
    [StringLength(256)]
    public string licenseName
    {
      get { return (Row[TzUserAccountFilter.licenseName].StringValue); }
      set { Row[TzUserAccountFilter.licenseName].Value = value; }
    }
    [Column(TypeName = "ntext")]
    [Required]
    public string certThumbprint
    {
      get { return (Row[TzUserAccountFilter.certThumbprint].StringValue); }
      set { Row[TzUserAccountFilter.certThumbprint].Value = value; }
    }
    [Required]
    [StringLength(36)]
    public string street
    {
      get { return (Row[TzUserAccountFilter.street].StringValue); }
      set { Row[TzUserAccountFilter.street].Value = value; }
    }
    [Required]
    [StringLength(22)]
    public string zipCode
    {
      get { return (Row[TzUserAccountFilter.zipCode].StringValue); }
      set { Row[TzUserAccountFilter.zipCode].Value = value; }
    }
    [Required]
    [StringLength(22)]
    public string city
    {
      get { return (Row[TzUserAccountFilter.city].StringValue); }
      set { Row[TzUserAccountFilter.city].Value = value; }
    }
    [Required]
    [StringLength(30)]
    public string country
    {
      get { return (Row[TzUserAccountFilter.country].StringValue); }
      set { Row[TzUserAccountFilter.country].Value = value; }
    }
    [Required]
    [StringLength(60)]
    public string businessEMail
    {
      get { return (Row[TzUserAccountFilter.businessEMail].StringValue); }
      set { Row[TzUserAccountFilter.businessEMail].Value = value; }
    }
    [Required]
    [StringLength(60)]
    public string businessEMail2
    {
      get { return (Row[TzUserAccountFilter.businessEMail2].StringValue); }
      set { Row[TzUserAccountFilter.businessEMail2].Value = value; }
    }
    [Required]
    [StringLength(60)]
    public string privateEMail
    {
      get { return (Row[TzUserAccountFilter.privateEMail].StringValue); }
      set { Row[TzUserAccountFilter.privateEMail].Value = value; }
    }
    [Required]
    [StringLength(24)]
    public string businessPhone
    {
      get { return (Row[TzUserAccountFilter.businessPhone].StringValue); }
      set { Row[TzUserAccountFilter.businessPhone].Value = value; }
    }
    [Required]
    [StringLength(24)]
    public string mobilePhone
    {
      get { return (Row[TzUserAccountFilter.mobilePhone].StringValue); }
      set { Row[TzUserAccountFilter.mobilePhone].Value = value; }
    }
    [Required]
    [StringLength(64)]
    public string passHash
    {
      get { return (Row[TzUserAccountFilter.passHash].StringValue); }
      set { Row[TzUserAccountFilter.passHash].Value = value; }
    }
    public DateTime loginTime
    {
      get { return (Row[TzUserAccountFilter.loginTime].DateTimeValue); }
      set { Row[TzUserAccountFilter.loginTime].Value = value; }
    }
    public DateTime syncTime
    {
      get { return (Row[TzUserAccountFilter.syncTime].DateTimeValue); }
      set { Row[TzUserAccountFilter.syncTime].Value = value; }
    }
    [Column(TypeName = "ntext")]
    [Required]
    public string customUserSettings
    {
      get { return (Row[TzUserAccountFilter.customUserSettings].StringValue); }
      set { Row[TzUserAccountFilter.customUserSettings].Value = value; }
    }

    [Required]
    [MaxLength(20)]
    public byte[] salt
    {
      get { return (Row[TzUserAccountFilter.salt].BytesValue); }
      set { Row[TzUserAccountFilter.salt].Value = value; }
    }
    [Column(TypeName = "image")]
    public byte[] config
    {
      get { return (Row[TzUserAccountFilter.config].BytesValue); }
      set { Row[TzUserAccountFilter.config].Value = value; }
    }
    /// <summary>
    /// Ties the navigation property to the userGroupName column; IsAdmin reads the name column, not
    /// this object.
    /// </summary>
    [ForeignKey("userGroupName")]
    public virtual UserGroup UserGroup { get; set; }
    #endregion Fields
    #region Frn Fields
    /// <summary>
    /// NotMapped properties still read and write Row cells; they are just left out of the Entity
    /// Framework table mapping.
    /// </summary>
    [NotMapped]
    public int userID
    {
      get { return (Row[TzUserAccountFilter.userID].IntValue); }
      set { Row[TzUserAccountFilter.userID].Value = value; }
    }
    [NotMapped]
    public int userGroupFID
    {
      get { return (Row[TzUserAccountFilter.userGroupFID].IntValue); }
      set { Row[TzUserAccountFilter.userGroupFID].Value = value; }
    }
    [NotMapped]
    public Guid currClientGUID
    {
      get { return (Row[TzUserAccountFrnFilter.currClientGUID].GuidValue); }
      set { Row[TzUserAccountFrnFilter.currClientGUID].Value = value; }
    }
    [NotMapped]
    public DateTime useClientTime
    {
      get { return (Row[TzUserAccountFrnFilter.useClientTime].DateTimeValue); }
      set { Row[TzUserAccountFrnFilter.useClientTime].Value = value; }
    }
    [NotMapped]
    public bool syncNeeded
    {
      get { return (Row[TzUserAccountFrnFilter.syncNeeded].BooleanValue); }
      set { Row[TzUserAccountFrnFilter.syncNeeded].Value = value; }
    }
    [NotMapped]
    public string dbID
    {
      // dbID is backed by the currUseDB column, so IsDB and Import compare against that cell.
      get { return (Row[TzUserAccountFrnFilter.currUseDB].StringValue); }
      set { Row[TzUserAccountFrnFilter.currUseDB].Value = value; }
    }
    [NotMapped]
    public string sar
    {
      get { return (Row[TzUserAccountFrnFilter.sar].StringValue); }
      set { Row[TzUserAccountFrnFilter.sar].Value = value; }
    }

    [NotMapped]
    public int loginTryCount
    {
      get { return (Row[TzUserAccountFrnFilter.loginTryCount].IntValue); }
      set { Row[TzUserAccountFrnFilter.loginTryCount].Value = value; }
    }
    [NotMapped]
    public DateTime loginTryTime
    {
      get { return (Row[TzUserAccountFrnFilter.loginTryTime].DateTimeValue); }
      set { Row[TzUserAccountFrnFilter.loginTryTime].Value = value; }
    }
    #endregion Frn Fields
    #region Methods

    /// <summary>
    /// True when the group name matches "Administrator" under EqualNoCase.
    /// </summary>
    public bool IsAdmin => TzIxtaVikHelper.EqualNoCase(userGroupName, "Administrator", false);

    public bool IsLogin(string value)
    {
      // Compares the stored login with the given value through EqualNoCase.
      return TzIxtaVikHelper.EqualNoCase(login, value);
    }
    public bool IsDB(string value)
    {
      // A null dbID matches only a null or empty value; an empty-string dbID is passed to
      // EqualNoCase instead.
      if (dbID == null)
        return string.IsNullOrEmpty(value);
      else
        return TzIxtaVikHelper.EqualNoCase(dbID, value);
    }
    public int GetWaitLoginTime()
    {
      // With no failed tries there is no wait, and the try time is not read at all.
      if (loginTryCount == 0)
        return 0;
      DateTime dtNow = DateTime.Now;
      // The wait doubles with each failed try: 3 tries give 2^3 + 1 = 9 seconds after
      // loginTryTime.
      double waitSecond = Math.Pow(2, loginTryCount) + 1;
      double maxSecond = TimeSpan.FromDays(366).TotalSeconds;
      // Caps the wait at 366 days (31,622,400 seconds); a very large count makes Math.Pow return a
      // huge value or infinity, and that is capped here too.
      if (waitSecond <= 0 || waitSecond > maxSecond)
        waitSecond = maxSecond;
      // Remaining wait is loginTryTime plus the wait, minus now, cut to whole seconds: 9 seconds
      // of wait with the last try 4 seconds ago gives 5. The cap keeps the value within int range.
      int waitTime = (int)(this.loginTryTime.AddSeconds(waitSecond) - dtNow).TotalSeconds;
      // A zero or negative remainder means the wait is over, so the caller gets 0.
      if (waitTime > 0)
        return waitTime;
      else
        return 0;
    }
    #endregion Methods
  }
  #endregion UserAccount
  #region LicenseData
  public class LicenseDataService : ILicenseDataService
  {
    /// <summary>
    /// The context is disposed when the call returns. SingleOrDefault returns null when no record
    /// exists and throws when more than one does.
    /// </summary>
    public ILicenseData GetLicenseData()
    {
      using (MasterDBContext db = MasterDBContext.Create())
        return db.LicenseData.SingleOrDefault();
    }
    public void SaveLicenseData(ILicenseData licenseData)
    {
      // Any object that is not a LicenseData, null included, throws ArgumentNullException before
      // the database is opened.
      if (!(licenseData is LicenseData))
        throw new ArgumentNullException("licenseData");
      using (MasterDBContext db = MasterDBContext.Create())
      {
        // Existing records are marked for removal and the new one is added, and a single
        // SaveChanges writes both, so the store ends with the given record in place of the old
        // ones.
        db.LicenseData.RemoveRange(db.LicenseData);
        // The caller's own object gets the new modify time, so the caller sees it after the call.
        licenseData.ModifyDate = DateTime.Now;
        db.LicenseData.Add(licenseData as LicenseData);
        // Marks the entity as Added so SaveChanges inserts it.
        db.Entry(licenseData).State = System.Data.Entity.EntityState.Added;
        db.SaveChanges();
      }
    }
    public ILicenseDataFactory GetLicenseDataFactory()
    {
      return new LicenseDataFactory();
    }

    /// <summary>
    /// Clears every license record in one save; it is internal, so only this assembly can call it.
    /// </summary>
    internal void DeleteLicenseData()
    {
      using (MasterDBContext db = MasterDBContext.Create())
      {
        db.LicenseData.RemoveRange(db.LicenseData);
        db.SaveChanges();
      }
    }
  }
  public class LicenseDataFactory : ILicenseDataFactory
  {
    public ILicenseData CreateLicenseData()
    {
      // Gives each new record a fresh Guid id; it is not stored until it is passed to
      // SaveLicenseData.
      return new LicenseData() { Id = Guid.NewGuid() };
    }
  }
  #endregion LicenseData
}
