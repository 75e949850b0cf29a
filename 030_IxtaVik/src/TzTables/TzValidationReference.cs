/*
 * Describes one validate field and the reference field its value maps to. The constructor resolves
 * a redirect attribute, which may replace the reference field and set UseDefault and Validatable.
 * A settings attribute may set UseInValidation. The constructor then caches both field names,
 * whether the reference field is selectable, and whether the validate field counts as an identity
 * reference. CompareTo orders instances by their reference enum.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    ///  Informationklasse für die Validierung einer Referenz-Relation.
    /// </summary>
    public class TzValidationReference : IComparable
    {
        private TzReferenceAttribute m_reference;
        private Enum m_refEnum;
        private Enum m_validateEnum;
        private string m_referenceEnumName;
        private string m_validateEnumName;
        
        private bool m_isSelectable;
        public readonly bool UseDefault;
        public readonly bool Validatable;
        private bool m_isIdentityReference;
        /// <summary>
        /// Starts true and is replaced only by a TzValidationSettingsAttribute on the validate
        /// enum.
        /// </summary>
        public readonly bool UseInValidation = true;

        public TzValidationReference(Enum validateEnum, 
            TzReferenceAttribute reference)
        {
            m_validateEnum = validateEnum;
            m_reference = reference;
            m_refEnum = reference.ReferenceEnum;
            // Identity is decided from the validate enum, before any redirect is applied.
            m_isIdentityReference = GetIsIdentity(m_validateEnum);
            UseDefault = false;            
            Validatable = true;
            // look for redirect atribute
            TzValidationRedirectFieldAttribute redirect = TzAttributProvider.GetValidationRedirectFieldAttribute(reference.ReferenceEnum);
            // Without a redirect, UseDefault stays false and Validatable stays true.
            if (redirect != null)
            {
                if (redirect.ValidateField != null)
                {
                    m_refEnum = redirect.ValidateField;
                }
                UseDefault = redirect.UseDefault;
                Validatable = redirect.Validatable;
            }

            TzValidationSettingsAttribute setting = TzAttributProvider.GetAttribute(m_validateEnum, typeof(TzValidationSettingsAttribute)) as TzValidationSettingsAttribute;
            if (setting != null)
            {
                UseInValidation = setting.UseInValidation;
            }
            
            // Names and selectability are computed after the redirect, so they describe the
            // redirected reference field.
            m_referenceEnumName = TzAttributProvider.GetName(m_refEnum);
            m_validateEnumName = TzAttributProvider.GetName(m_validateEnum);           
            m_isSelectable = IsSelectable(m_refEnum);
        }

        public Enum ValidateEnum
        {
            get { return m_validateEnum; }
        }
        public bool Selectable
        {
            get { return m_isSelectable; }
        }
        public Enum ReferenceEnum
        {
            get { return m_refEnum; }
        }
        public string ReferenceEnumName
        {
            get { return m_referenceEnumName; }
        }
        public string ValidateEnumName
        {
            get { return m_validateEnumName; }
        }
        public Enum JoinEnum
        {
            get { return m_reference.JoinEnum; }
      
        }
        public bool IsIdentityReference
        {
            get { return m_isIdentityReference; }
        }

        private bool IsSelectable(Enum refEnum)
        {
            return TzPreValidator.IsSelectable(refEnum);
        }

        /// <summary>
        /// Follows reference attributes recursively until a field has none. If that field has a
        /// join attribute, only the first referenced table is checked: it counts as identity unless
        /// it is marked IsSystem. No join attribute, or no referenced tables, gives false.
        /// </summary>
        private bool GetIsIdentity(Enum referenceField)
        {
            TzReferenceAttribute refAtt = TzAttributProvider.GetReferenceAttribute(referenceField);
            if (refAtt == null)
            {
                TzJoinAttribute joinAtt = TzAttributProvider.GetJoinAttribute(referenceField);
                if (null == joinAtt)
                {
                    // Feld ist nicht validierbar
                    return false;
                }
                // joinAtt is validierbar
                // ist nur dann ok wenn Referenztabelle nicht IsSystem
                // wenn System true, dann ist dieses nicht identity                                               
                foreach (Enum refEnum in joinAtt.GetReferenceTables())
                {
                    TzSystemTableAttribute systemAtt = TzAttributProvider.GetAttribute(refEnum, typeof(TzSystemTableAttribute)) as TzSystemTableAttribute;
                    if (systemAtt == null)
                    {                        
                        return true;
                    }
                    return !systemAtt.IsSystem;
                }
            }            
            else
            {
                return GetIsIdentity(refAtt.ReferenceEnum);    
            }
            return false;
        }

        #region IComparable Members
        /// <summary>
        /// Orders by ReferenceEnum, so the argument must also be a TzValidationReference.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.ReferenceEnum.CompareTo((obj as TzValidationReference).ReferenceEnum);
        }

        #endregion
    }


}
