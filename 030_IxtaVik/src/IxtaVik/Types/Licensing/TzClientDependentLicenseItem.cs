/*
 * Restriction item in the Misc group whose limit is built up per code. It keeps up to four codes,
 * parent, client-dependent and their inherited counterparts, and reports them as license headers.
 * It also keeps a table of restriction values per code, and their sum becomes the stored count
 * through the base SetRestriction. The item is not standalone and is driven by its parent code.
 * The parent code also goes to the base as Code, so the item starts unlicensed.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik
{
    public class TzClientDependentLicenseItem : TzLicenseItem
    {
        TzUserClientFilter _fieldEnum;
        string _parentCode;
        string _clientDependentCode;

        string _inheritedParentCode;
        string _inheritedClientDependentCode;

        /// <summary>
        /// Display name localized from the item's enum Type.
        /// </summary>
        public string LicenseName 
        { 
            get 
            {
                return TzLocalization.GetEnumText(Type, false);
            } 
        }

        public TzUserClientFilter FieldEnum
        {
            get { return _fieldEnum; }
            set { _fieldEnum = value; }
        }
        
        /// <summary>
        /// Restriction value per code, read back only as a sum by OnSetRestriction.
        /// </summary>
        Dictionary<string, int> _codeHash = new Dictionary<string, int>();

        public TzClientDependentLicenseItem(TzUserClientFilter fieldEnum, string code, TzLicenseItemType type)
            :base(code, type)
        {
            _parentCode = code;
            _fieldEnum = fieldEnum;
        }

        public TzClientDependentLicenseItem(TzUserClientFilter fieldEnum, string parentCode, string clientDependentCode, TzLicenseItemType type)
            : base(parentCode, type)
        {
            _parentCode = parentCode;
            _clientDependentCode = clientDependentCode;
            _fieldEnum = fieldEnum;
        }

        public TzClientDependentLicenseItem(TzUserClientFilter fieldEnum, string parentCode, string clientDependentCode, TzLicenseItemType type, string inheritedParentCode, string inheritedClientDependentCode)
            : base(parentCode, type)
        {
            _parentCode = parentCode;
            _clientDependentCode = clientDependentCode;
            _fieldEnum = fieldEnum;

            _inheritedParentCode = inheritedParentCode;
            _inheritedClientDependentCode = inheritedClientDependentCode;
        }

        protected override TzLicenseGroupType GroupType
        {
            get { return TzLicenseGroupType.Misc; }
        }

        /// <summary>
        /// Adds only non-blank codes, in the fixed order parent, client-dependent, inherited
        /// parent, inherited client-dependent; an item built with the three-argument constructor
        /// yields just the parent code.
        /// </summary>
        protected override string[] OnGetLicenseHeaders()
        {
            var headers = new  List<string>();

            if (!string.IsNullOrWhiteSpace(_parentCode))
                headers.Add(_parentCode);

            if (!string.IsNullOrWhiteSpace(_clientDependentCode))
                headers.Add(_clientDependentCode);


            if (!string.IsNullOrWhiteSpace(_inheritedParentCode))
                headers.Add(_inheritedParentCode);

            if (!string.IsNullOrWhiteSpace(_inheritedClientDependentCode))
                headers.Add(_inheritedClientDependentCode);

            return headers.ToArray();
        }

        protected override bool OnGetIsRestriction()
        {
            return true;
        }

        protected override bool OnGetIsLicensed(bool licenseValue)
        {
            return base.OnGetIsLicensed(licenseValue);
        }

        protected override int OnGetRestrictionCount(int licensedRestriction)
        {
            return base.OnGetRestrictionCount(licensedRestriction);
        }

        /// <summary>
        /// Stores the value for this code, replacing an earlier one, and returns the sum over every
        /// code seen: A=3 then B=2 gives 5, and a later A=1 gives 3. Entries are never removed, not
        /// even by Reset.
        /// </summary>
        protected override int OnSetRestriction(string code, int restValue)
        {
            if (!_codeHash.ContainsKey(code))
                _codeHash.Add(code, restValue);
            else
                _codeHash[code] = restValue;

            int restCount = 0;

            foreach (int rest in _codeHash.Values)
                restCount += rest;

            return restCount;
        }

        protected override bool OnGetIsStandalonecode()
        {
            return false;
        }

        protected override bool OnGetIsParentCodeDriven()
        {
            return true;
        }
    }
}
