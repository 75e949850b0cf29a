/*
 * Wraps the object handed to the base class and exposes its address fields as string properties,
 * each read by name through GetProperty. LoadByID calls the object's "Lesen" method with an ID and
 * returns its result as a short. EMail and Homepage go through ReadOptionalProperty, which
 * remembers for each instance which names were tried and which threw. A missing property therefore
 * fails only once, and later reads return an empty string.
 */
using System;
using System.Collections.Generic;

namespace ATM.AlibabaData
{
	internal class AlibabaAdresse : AlibabaEnumerableObject
	{
        private readonly HashSet<string> readProperties = new HashSet<string>();
        private readonly HashSet<string> missingProperties = new HashSet<string>();

		internal AlibabaAdresse(object _obj) : base(_obj) {}

        internal string Anrede => (string)this.GetProperty("Anrede");

        public override string ObjectName => "Adresse";

        internal string Briefanrede => (string)this.GetProperty("Briefanrede");

        internal string Code => (string)this.GetProperty("Code");

        internal string EMail => this.ReadOptionalProperty("EMail");

        internal string Homepage => this.ReadOptionalProperty("Homepage");

        internal string ID => (string)this.GetProperty("ID");

        internal string Firma => (string)this.GetProperty("Firma");

        internal string Land => (string)this.GetProperty("Land");

        internal string PLZ => (string)this.GetProperty("PLZ");

        internal string Ort => (string)this.GetProperty("Ort");

        internal string SortID => (string)this.GetProperty("SortID");

        internal string Sprache => (string)this.GetProperty("Sprache");

        internal string Strasse => (string)this.GetProperty("Strasse");

        internal string Telefon1 => (string)this.GetProperty("Telefon1");

        internal string Telefon2 => (string)this.GetProperty("Telefon2");

        internal string Telefon3 => (string)this.GetProperty("Telefon3");

        internal string Telefon4 => (string)this.GetProperty("Telefon4");

        internal string Zusatz1 => (string)this.GetProperty("Zusatz1");

        internal string Zusatz2 => (string)this.GetProperty("Zusatz2");

        internal short LoadByID(string _ID)
        {
            return (short)this.InvokeMethod("Lesen", new object[] { _ID });
        }

        private string ReadOptionalProperty(string _property)
        {
            // A name tried before skips the try/catch. If it is recorded as missing, it returns
            // String.Empty; otherwise it is read again, so the value is not cached.
            if (this.readProperties.Contains(_property))
            {
                return this.missingProperties.Contains(_property) ? String.Empty : (string)this.GetProperty(_property);
            }

            // The name is marked before the read so a failure is handled only once. For example,
            // the first EMail read throws and adds EMail to missingProperties; the second call
            // returns String.Empty without calling GetProperty.
            this.readProperties.Add(_property);
            try
            {
                return (string)this.GetProperty(_property);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // This is rethrown so a thread abort is not recorded as a missing property.
                throw;
            }
            catch
            {
                this.missingProperties.Add(_property);
            }
            return String.Empty;
        }
	}
}
