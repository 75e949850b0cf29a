/*
 * Common base for license groups and items. Public properties forward to protected virtual hooks,
 * whose defaults are: licensed equals the stored flag, no restriction, default restriction 1, null
 * headers, checked on insert or update, standalone, not parent-code driven, main restriction
 * copied. Subclasses change behaviour only by overriding these hooks.
 */
using System;

namespace IxtaVik
{
    [TzCustomConfigClass]
    public class TzLicenseItemBase : Attribute, ITzServerLicenseItem, ITzLicenseItem, ITzAccessItem
    {
        bool m_isLicensed;
        string m_ProtectCode;
        string m_code = string.Empty;
        Enum m_type;
        int m_restrctionCount;
        TzLicenseInstance m_licenseInstance;
        Enum[] m_enums;

        /// <summary>
        /// Flag constructor used by groups, and by items built from a type alone, which pass true.
        /// </summary>
        public TzLicenseItemBase(bool isLicensed, Enum type)
        {
            m_isLicensed = isLicensed;
            m_type = type;
            m_enums = new Enum[] { type };
        }

        /// <summary>
        /// Code constructor: starts unlicensed until Licensed is set.
        /// </summary>
        public TzLicenseItemBase(string code, Enum type)
        {
            m_isLicensed = false;
            m_type = type;
            m_code = code;
            m_enums = new Enum[]{ type };
        }

        public Enum Type
        {
            get { return m_type; }
        }

        public string Code
        {
            get { return m_code; }
        }

        public string[] LicenseHeaders
        {
            get { return OnGetLicenseHeaders(); }
        }

        [TzConfigItem]
        public bool Licensed
        {
            // The setter stores the raw flag, but the getter filters it through OnGetIsLicensed,
            // so a read can differ from what was written; for the currency item it is always true.
            get
            {
                return OnGetIsLicensed(m_isLicensed);
            } 
            set { m_isLicensed = value; }
        }

        [TzConfigItem]
        public string ProtectCode
        {
            get { return m_ProtectCode; }
            set { m_ProtectCode = value; }
        }

        public bool IsRestrictionLicense
        {
            get { return OnGetIsRestriction(); }
        }

        public void SetRestriction(string code, int restValue)
        {
            // Stores the hook's result rather than restValue itself; the client-dependent item
            // returns a running sum here.
            m_restrctionCount = OnSetRestriction(code, restValue);
        }

        public void Reset()
        {
            OnReset();
        }

        /// <summary>
        /// Needs LicenseInstance assigned. Status OK returns the hook default and ignores the
        /// stored count, while any other status passes the stored count through
        /// OnGetRestrictionCount; for the party item that is 100 versus -1.
        /// </summary>
        public int RestrictionCount
        {
            get
            {
                if (LicenseInstance.Status != TzLicenseStatus.OK)
                    return OnGetRestrictionCount(m_restrctionCount);
                else
                    return OnGetDefaultRestriction();
            }
        }

        public bool CheckOnInsertUpdate
        {
            get { return OnCheckOnInsertUpdate(); }
        }

        public bool CopyMainRestriction
        {
            get { return OnGetCopyMainRestriction(); }
        }
        
        public bool IsStandaloneCode
        {
            get { return OnGetIsStandalonecode(); }
        }

        public bool IsParentCodeDriven
        {
            get { return OnGetIsParentCodeDriven(); }
        }

        protected virtual bool OnCheckOnInsertUpdate()
        {
            return true;
        }

        protected virtual bool OnGetIsStandalonecode()
        {
            return true;
        }

        protected virtual bool OnGetIsParentCodeDriven()
        {
            return false;
        }

        protected virtual void OnReset()
        {
        }

        protected virtual bool OnGetCopyMainRestriction()
        {
            return true;
        }

        protected virtual bool OnGetIsRestriction()
        {
            return false;
        }

        protected virtual int OnGetDefaultRestriction()
        {
            return 1;
        }

        protected virtual bool OnGetIsLicensed(bool licenseValue)
        {
            return licenseValue;
        }

        protected virtual int OnSetRestriction(string code, int restValue)
        {
            return restValue;
        }

        protected virtual string[] OnGetLicenseHeaders()
        {
            return null;
        }               

        protected virtual int OnGetRestrictionCount(int licensedRestriction)
        {
            return licensedRestriction;
        }

        public TzLicenseInstance LicenseInstance
        {
            get { return m_licenseInstance; }
            set { m_licenseInstance = value; }
        }

        public override string ToString()
        {
            return Type.ToString();
        }

        public Enum[] ItemEnums
        {
            get { return m_enums; }
        }

        /// <summary>
        /// Goes through the instance, so it is true whenever the status is OK, even if Licensed is
        /// false.
        /// </summary>
        public bool Accessed => LicenseInstance.IsLicensed(m_type);
    }    
}
