/*
 * Maps the UserGroup table onto a TzUserGroupDataRow, and each property reads or writes one field
 * of that shared row. Import starts from the base key-only filter widened with the foreign dbID
 * field. Once this record already holds a dbID, Import flips the group ID, dbID and syncNeeded in
 * that filter before importing. IsAdmin is worked out from the name and is not stored.
 */
using IxtaVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalraRex.MasterDB
{
    [Table("UserGroup")]
    public class UserGroup : DBRow
    {
        #region construction

        public UserGroup() : base()
        { }

        public UserGroup(DBRow row) : base(row)
        { }

        public UserGroup(TzDataRow row) : base(row)
        { }

        public override TzDataRow CreateRow ()
        {
            return new TzUserGroupDataRow();
        }
        #endregion

        #region properties

        public override TzFilter UpdFilter
        {
            get
            {
                return base.UpdFilter | TzUserGroupFrnFilter.dbID;
            }
        }
        
        public override void Import(TzDataRow row, TzFilter filter = null)
        { 
            if (filter == null)
                filter = UpdFilter;
            // XOR flips each of the three fields in the filter. With the default filter, which
            // already holds dbID, dbID is dropped, so this record keeps its own dbID. Any of the
            // three fields that is absent from the filter is added instead.
            if(!string.IsNullOrEmpty(dbID))
                filter = filter ^ TzUserGroupFilter.userGroupID ^ TzUserGroupFrnFilter.dbID ^ TzUserGroupFrnFilter.syncNeeded;
            base.Import(row, filter);
        }

        [Key]
        [Required]
        [StringLength(20)]
        public string name
        {
            // Unlike description and sar, the key is read with StringValue, so its whitespace is
            // not trimmed.
            get { return Row[TzUserGroupFilter.name].StringValue; }
            set { Row[TzUserGroupFilter.name].Value = value; }
        }

        public bool isSystem
        {
            get { return Row[TzUserGroupFilter.isSystem].BooleanValue; }
            set { Row[TzUserGroupFilter.isSystem].Value = value; }
        }

        [Required]
        [StringLength(128)]
        public string description
        {
            get { return Row[TzUserGroupFilter.description].StringTrimValue; }
            set { Row[TzUserGroupFilter.description].Value = value; }
        }

        [Column(TypeName = "ntext")]
        [Required]
        public string sar
        {
            get { return Row[TzUserGroupFilter.sar].StringTrimValue; }
            set { Row[TzUserGroupFilter.sar].Value = value; }
        }

        /// <summary>
        /// когда pipline обновляет sar, но не успевает сделать запрос на сервер про время обновления, 
        /// то или он вручную обновил sar или desktop обновил при импорте с сервером, в общем syncTime = UtcNow()>syncTime в sql
        /// далее мы просто обнуляем sar и desktop сам перезгрузит sar с сервера
        /// </summary>
        public DateTime syncTime
        {
            get { return Row[TzUserGroupFilter.syncTime].DateTimeValue; }
            set { Row[TzUserGroupFilter.syncTime].Value = value; }
        }

        #region extended fields

        [NotMapped]
        public int userGroupID
        {
            // This property is backed by the row's own ID, not by a column accessor, and NotMapped
            // keeps it out of the table mapping.
            get { return Row.ID; }
            set { Row.ID = value; }
        }

        [NotMapped]
        public string dbID
        {
            // The value comes from the foreign-field filter and, like the name, is read untrimmed.
            get { return Row[TzUserGroupFrnFilter.dbID].StringValue; }
            set { Row[TzUserGroupFrnFilter.dbID].Value = value; }
        }

        [NotMapped]
        public bool syncNeeded
        {
            get { return Row[TzUserGroupFrnFilter.syncNeeded].BooleanValue; }
            set { Row[TzUserGroupFrnFilter.syncNeeded].Value = value; }
        }

        #endregion

        #region calculacted fields

        public bool IsAdmin
        {
            get
            {
                // Admin status depends on the group name alone, compared with "Administrator"
                // through EqualNoCase; isSystem plays no part.
                return TzIxtaVikHelper.EqualNoCase(name, "Administrator", false);
            }
        }

        #endregion

        #endregion
    }
}
