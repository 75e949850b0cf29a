/*
 * Turns parsed TAF records into database rows: each TAFObject holds its own copies of its table's
 * field descriptors and, when the table exists, a TzDataRow. InitFields splits "name=value" text
 * into pairs and AddField converts each value to the field's type and writes it into the row. The
 * assigned Parser supplies new IDs and GUIDs, shared lookup tables and links to other imported
 * objects. The account, address and bank account subclasses override Init, PreProcessing and
 * ProcessItem to map TAF codes onto row columns. Field values must be loaded and Parser assigned
 * before Init, because the subclass Init methods read fields and call Parser.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;


namespace ATM
{
    public class TAFObject
    {
        /// <summary>
        /// Shared description of the TAF table; its field order defines the indexes used to look up
        /// entries in fields.
        /// </summary>
        public readonly TAFTableInfo tafTableInfo;
        /// <summary>
        /// Per-object copies of the table's field descriptors, kept in the same order as
        /// tafTableInfo.fields so that an index from GetIndex points at the matching copy.
        /// </summary>
        public readonly List<TAFFieldInfo> fields;
        public readonly List<TAFObject> childObjects = new List<TAFObject>();
        public TAFObject parentObject = null;
        /// <summary>
        /// Stays null when the table does not exist, and subclasses set it to null to drop a
        /// record; IsValid and the row writes in AddField depend on it.
        /// </summary>
        public TzDataRow row = null;
        public bool imported = false;
        /// <summary>
        /// Stays -1 until Init draws a new ID from the parser.
        /// </summary>
        public int ID = -1;
        public Guid GUID = Guid.Empty;
        /// <summary>
        /// Set to false by AddField when a conversion fails with anything other than a
        /// FormatException.
        /// </summary>
        public bool success = true;
        //-------------------------------------------------------------------------------
        private TAFParser parser;
        //-------------------------------------------------------------------------------
        public TAFObject(TAFTableInfo tafTableInfo)
        {
            // Only tables marked as existing get a row, so for other tables the field values are
            // parsed but never written anywhere.
            this.tafTableInfo = tafTableInfo;
            if (tafTableInfo.existTable)
                row = new TzDataRow(tafTableInfo.table);

            // Each descriptor is cloned so that values set on one object do not change the shared
            // table info or any other object of the same table.
            fields = new List<TAFFieldInfo>(this.tafTableInfo.fields.Count);
            foreach (TAFFieldInfo fieldInfo in this.tafTableInfo.fields)
            {
                TAFFieldInfo newFieldInfo = (TAFFieldInfo)fieldInfo.Clone();
                fields.Add(newFieldInfo);
            }
        }

        /// <summary>
        /// Looks up a field by name through the table info's index; because fields copies the
        /// table's order, that index is valid here as well. An unknown name gives null rather than
        /// an exception.
        /// </summary>
        public TAFFieldInfo this[string fieldName]
        {
            get
            {
                int index = this.tafTableInfo.GetIndex(fieldName);
                if (index != -1)
                    return this.fields[index];
                return null;
            }
        }

        public TAFFieldInfo this[Enum enumValue]
        {
            // The enum member name is lower-cased before lookup, so TAFAccEnum.AccId looks up
            // "accid"; field names in the table info must therefore be stored in lower case.
            get { return this[enumValue.ToString().ToLower()]; }
        }

        public bool Contains(string fieldName)
        {
            return this.tafTableInfo.GetIndex(fieldName) != -1;
        }

        public TAFFieldInfo GetFieldInfo(string fieldName)
        {
            return this[fieldName];
        }

        public bool IsValid
        {
            get { return this.row != null; }
        }

        //-------------------------------------------------------------------------------
        public TAFParser Parser
        {
            get { return this.parser; }
            set { this.parser = value; }
        }
        //-------------------------------------------------------------------------------        
        public void InitFields(string strValues)
        {
            // Scans for each '=', walks back over spaces and tabs and then over letters and digits
            // to find the name in front of it, and treats the text between the previous name's '='
            // and this name as the previous field's value. A name that is not a known field does
            // not split the text, so it stays inside the current value. Text before the first
            // known name is dropped. Example "A=1 B="x"": at '=' index 5 the name is "b", so "a"
            // gets "1"; at the last character the rest gives "b" the value x.
            int i = 0, lastFieldStart = 0, len = strValues.Length;
            string lastField = null;
            for (; i < len; ++i)
            {
                bool isField = false;
                int lastFieldEnd = i;
                string strField = null;
                if (strValues[i] == '=')
                {
                    int firstFieldEnd = i;
                    // Skips whitespace in front of the '='; firstFieldEnd ends up on the first
                    // blank after the name, so "a =1" yields the name "a".
                    while (--lastFieldEnd > lastFieldStart)
                    {
                        if (strValues[lastFieldEnd] != ' ' && strValues[lastFieldEnd] != '\t')
                            break;
                        firstFieldEnd = lastFieldEnd;
                    }

                    // Walks back over the name's letters and digits and stops one position after
                    // the first other character, which becomes the name's start.
                    while (lastFieldEnd > lastFieldStart)
                    {
                        if (!char.IsLetterOrDigit(strValues[lastFieldEnd]))
                        {
                            ++lastFieldEnd;
                            break;
                        }
                        else
                            --lastFieldEnd;
                    }

                    strField = strValues.Substring(lastFieldEnd, firstFieldEnd - lastFieldEnd).ToLower();
                    isField = Contains(strField);
                }

                // The last character closes the final value: lastFieldEnd moves to the end of the
                // string and the pending field is flushed even if no '=' follows.
                if ((i + 1) == len)
                {
                    lastFieldEnd = len;
                    isField = true;
                }

                if (isField)
                {
                    if (lastField != null)
                    {
                        // A value runs up to the start of the next field's name, so the blank
                        // before that name is removed here by Trim.
                        string strValue = strValues.Substring(lastFieldStart, lastFieldEnd - lastFieldStart).Trim();
                        int valLen = strValue.Length;
                        // Values of a single character are left alone, so a lone quote is kept as
                        // it is.
                        if (valLen > 1)
                        {
                            // A quote at either end is stripped even when the other end has none,
                            // so "abc and abc" both become abc.
                            bool isStart = strValue.StartsWith("\"");
                            bool isEnd = strValue.EndsWith("\"");

                            if (isStart & isEnd)
                                strValue = strValue.Substring(1, valLen - 2);
                            else if (isStart)
                                strValue = strValue.Substring(1, valLen - 1);
                            else if (isEnd)
                                strValue = strValue.Substring(0, valLen - 1);

                            valLen = strValue.Length;

                            // Doubled quotes inside the value collapse to one, so a""b becomes
                            // a"b.
                            if (valLen > 1 && strValue.Contains("\"\""))
                                strValue = strValue.Replace("\"\"", "\"");
                        }
                        // No source line is known while splitting inline text, so -1 is passed for
                        // any error message.
                        this.AddField(lastField, strValue, -1);
                    }

                    // Becomes null when the name is unknown only at the end of the text; otherwise
                    // this holds the name whose value starts after this '='.
                    lastField = strField;
                    lastFieldStart = i + 1;
                }
            }
        }


        public void AddField(string strField, string strValue, int currentLine)
        {
            // Names are lower-cased to match the lower-case keys used by Contains and the indexer.
            strField = strField.Trim().ToLower();
            strValue = strValue.Trim();

            if (Contains(strField))
            {
                TAFFieldInfo fieldInfo = GetFieldInfo(strField);
                try
                {
                    // String fields take the value as it is, even an empty one; other types keep
                    // their previous Value when the text is empty.
                    if (fieldInfo.tafFieldType == typeof(string))
                    {
                        fieldInfo.Value = strValue;
                    }
                    else if (!string.IsNullOrEmpty(strValue))
                    {
                        bool convert = true;

                        // Bool fields also accept "0" and "S" as false and "1" and "H" as true;
                        // any other text goes through Convert.ChangeType, so "True" also works.
                        if (fieldInfo.tafFieldType == typeof(bool))
                        {
                            switch (strValue)
                            {
                                case "0":
                                case "S":
                                    convert = false;
                                    fieldInfo.Value = false;
                                    break;
                                case "1":
                                case "H":
                                    convert = false;
                                    fieldInfo.Value = true;
                                    break;
                            }
                        }
                        else if (fieldInfo.tafFieldType == typeof(decimal))
                        {
                            // The decimal separator is turned into the current culture's one
                            // before conversion, so with a "," culture the text "12.50" becomes
                            // "12,50".
                            switch (System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)
                            {
                                case ".":
                                    strValue = strValue.Replace(",", ".");
                                    break;
                                case ",":
                                    strValue = strValue.Replace(".", ",");
                                    break;
                            }
                        }
                                                
                        if(convert)
                            fieldInfo.Value = System.Convert.ChangeType(strValue, fieldInfo.tafFieldType);                        
                    }
                    // Even on this return the finally block still runs and copies the value into
                    // the row.
                    return;
                }
                catch (FormatException e)
                {
                    // Format errors in the BlgNr field are passed over without asking the user.
                    // For other fields OK goes on parsing and Cancel aborts it with an exception.
                    if (!fieldInfo.tafField.Equals(TAFBlgEnum.BlgNr))
                    {
                        var result = MessageBox.Show(e.Message + Environment.NewLine +
                            TzLocalization.CreateText(156508, "Line:") + currentLine + Environment.NewLine +
                            "TAF Table: " + this.tafTableInfo.tafTableName + Environment.NewLine +
                            "TAF Field: " + fieldInfo.tafField + Environment.NewLine +
                            "TAF Field Value: " + strValue + Environment.NewLine +
                            TzLocalization.CreateText(156501, "Continue parsing or break ?"),
                            TzLocalization.CreateText(156502, "Parsing error"),
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Cancel)
                        {
                            throw new Exception(TzLocalization.CreateText(156502, "Parsing cancelled by user"));
                        }
                    }
                    return;
                }
                catch (Exception)
                {
                    // Any other failure only clears success; the field keeps its previous value,
                    // and that value is still written to the row below.
                    success = false;
                }
                finally
                {
                    // Runs on every exit path, including the Cancel exception, and copies the
                    // field's current value into the row column bound to it.
                    object value = fieldInfo.Value;
                    if (this.row != null && fieldInfo.field != null)
                    {
                        // A null value or a value equal to the column default does not overwrite a
                        // column that was already assigned, so a later empty field cannot wipe an
                        // earlier value.
                        bool isDefVal = (value == null || value.Equals(this.row[fieldInfo.field].DefValue));
                        if (!(this.row[fieldInfo.field].Assigned && isDefVal))
                        {
                            this.row[fieldInfo.field].Value = value;
                        }
                    }
                }
            }
            else
            {
                // Unknown fields are ignored silently when the parser allows unknown objects;
                // otherwise the user chooses, and Cancel throws TzParserUserException. Parser must
                // be set before this branch is reached.
                if (!parser.AllowUnknownObjects)
                {
                    var result = MessageBox.Show(
                        TzLocalization.CreateText(156508, "Line:") + currentLine +
                        " Unknown field: '" + strField + "'" + Environment.NewLine +
                        TzLocalization.CreateText(156501, "Continue parsing or break ?"),
                        TzLocalization.CreateText(156502, "Parsing error"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel)
                        throw new TzParserUserException();
                }
            }
        }


        //-------------------------------------------------------------------------------        
        public virtual void Init()
        {
            // Draws a new ID and GUID from the parser and copies whichever one matches the row's
            // key type into the row.
            this.ID = Parser.NewID();
            this.GUID = Parser.NewGuid();
            if (this.row != null)
            {
                if (this.row.IsInt)
                    this.row.ID = this.ID;
                if (this.row.IsGuid)
                    this.row.Guid = this.GUID;
            }
        }
        //-------------------------------------------------------------------------------
        public virtual void PreProcessing()
        {
        }
        //-------------------------------------------------------------------------------
        public virtual void ProcessItem()
        {
        }
    }

    public class TAFAccObject : TAFObject
    {
        /// <summary>
        /// Default currency ID read in PreProcessing; it stays -1 when the currency table has no
        /// rows.
        /// </summary>
        int defCurrencyID = -1;
        //-------------------------------------------------------------------------------
        public TAFAccObject(TAFTableInfo tafTableInfo)
            : base(tafTableInfo)
        {
        }

        public bool IsAccount
        {
            get
            {
                if (row == null)
                    return false;
                return row.TableEnum.Equals(TzTable.Account);
            }
        }

        public bool IsCostCenter
        {
            get
            {
                if (row == null)
                    return false;
                return row.TableEnum.Equals(TzTable.CostCenter);
            }
        }

        public override void Init()
        {
            base.Init();

            // Maps the TAF account type onto Type codes 1 to 4. Any other type replaces the row
            // with a new CostCenter row, which drops the column values AddField wrote into the
            // account row.
            switch ((TAFAccType)this[TAFAccEnum.Type].IntValue)
            {
                case TAFAccType.Active:
                    row[TzAccountFilter.Type].Value = 1;
                    break;
                case TAFAccType.Passive:
                    row[TzAccountFilter.Type].Value = 2;
                    break;
                case TAFAccType.Revenue:
                    row[TzAccountFilter.Type].Value = 3;
                    break;
                case TAFAccType.Expense:
                    row[TzAccountFilter.Type].Value = 4;
                    break;
                default:
                    this.row = new TzDataRow(TzTable.CostCenter);
                    break;
            }

            if (row.TableEnum.Equals(TzTable.Account))
            {
                row[TzAccountFilter.AccId].Value = ID;
                string catalog = row[TzAccountFrnFilter.Catalog].StringTrimValue;
                // The bounds are compared as strings, not as numbers, so "1050" and also "10500"
                // fall inside the range and set BSRelevance.
                if (catalog.CompareTo("1000") >= 0 && catalog.CompareTo("1080") <= 0)
                {
                    //___ Standard TAF ___
                    row[TzAccountFilter.BSRelevance].Value = true;
                }
            }
            else if (row.TableEnum.Equals(TzTable.CostCenter))
            {
                // A cost center row is filled from the TAF fields: the account id becomes its
                // catalog and the text becomes its name.
                row[TzCostCenterFilter.CcntId].Value = ID;
                row[TzCostCenterFilter.Catalog].Value = this[TAFAccEnum.AccId].StrValue;
                row[TzCostCenterFilter.Name].Value = this[TAFAccEnum.Text].StrValue;
            }
        }

        //-------------------------------------------------------------------------------
        public override void PreProcessing()
        {
            // The first row of the currency add-on table is used as the default currency.
            TzDataTable currencyTable = Parser.AddonTable(TzTable.Currency);
            if (currencyTable.Rows.Count > 0)
            {
                defCurrencyID = currencyTable.Rows[0][TzIsDefaultFilter.CurId].IntValue;
            }
            base.PreProcessing();
        }

        //-------------------------------------------------------------------------------
        public override void ProcessItem()
        {
            base.ProcessItem();
            // The following links apply only to account rows, not to rows that Init turned into
            // cost centers.
            if (IsAccount)
            {
                // An empty national code falls back to "CHF".
                if (string.IsNullOrEmpty(row[TzAccountFrnFilter.NationalCode].StringValue))
                {
                    row[TzAccountFrnFilter.NationalCode].Value = "CHF";
                }

                string taxId = this[TAFAccEnum.TaxId].StrValue;
                if (!string.IsNullOrEmpty(taxId))
                {
                    // When the tax id names a known tax object, the account links to that object's
                    // ID; when it does not, VatId stays unchanged.
                    TAFTaxObject tafTax = Parser.FindTax(taxId);
                    if (tafTax != null)
                    {
                        row[TzAccountFilter.VatId].Value = tafTax.ID;
                    }

                    // The VAT value is converted as of RevolveFrom in the first VatDialog row, or
                    // as of DateTime.MinValue when that table is empty.
                    var validFrom = DateTime.MinValue;
                    var vatDates = Parser.AddonTable(TzTable.VatDialog);
                    if (vatDates.Rows.Count > 0)
                        validFrom = vatDates.Rows[0][TzVATPeriodFilter.RevolveFrom].DateValue;

                    row[TzAccountFrnFilter.RecentVat].Value = Parser.GetVATConverted(taxId, validFrom);
                }

                string curId = this[TAFAccEnum.CurId].StrValue;
                // Without a currency id the default from PreProcessing is used, so PreProcessing
                // has to run first; an unknown currency id leaves the column unchanged.
                if (string.IsNullOrEmpty(curId))
                {
                    row[TzAccountFilter.CurId].Value = defCurrencyID;
                }
                else
                {
                    TAFFCurObject tafFCur = Parser.FindFCur(curId);
                    if (tafFCur != null)
                    {
                        row[TzAccountFilter.CurId].Value = tafFCur.ID;
                    }
                }

                string accId = this[TAFAccEnum.AccId].StrValue;
                if (!string.IsNullOrEmpty(accId))
                {
                    // The account id is looked up as a plan, and the plan's ID becomes the
                    // account's AreaId.
                    TAFPlanObject tafPlan = Parser.FindPlan(accId);
                    if (tafPlan != null)
                    {
                        row[TzAccountFilter.AreaId].Value = tafPlan.ID;
                    }
                }
            }
        }
    }

    public class TAFAdrObject : TAFObject
    {
        //-------------------------------------------------------------------------------
        public TAFAdrObject(TAFTableInfo tafTableInfo)
            : base(tafTableInfo)
        {
        }


        public override void Init()
        {
            base.Init();

            // A non-empty AdrId that was already seen drops this record by clearing row, which
            // makes IsValid false. The ID drawn by base.Init is used up all the same. An empty id
            // is never treated as a duplicate.
            string adrId = this[TAFAdrEnum.AdrId].StrValue;
            if (!string.IsNullOrEmpty(adrId) && Parser.AdrIds.Contains(adrId))
            {
                row = null;
                return;
            }

            Parser.AdrIds.Add(adrId);

            string cCode = this[TAFAdrEnum.CCode].StrValue;
            if (!string.IsNullOrEmpty(cCode))
            {
                // Country codes are matched exactly against the catalog column. A code that is not
                // found gets a new country row with a fresh ID, stored as both id and catalog, so
                // later addresses with the same code reuse it.
                TzDataTable countryTable = Parser.AddonTable(TzTable.Country);
                int id = -1;
                foreach (TzDataRow curRow in countryTable.Rows)
                {
                    if (curRow[TzCountryFilter.Catalog].StringValue == cCode)
                    {
                        id = curRow.ID;
                        break;
                    }
                }
                if (id == -1)
                {
                    TzDataRow newRow = new TzDataRow(TzTable.Country);
                    newRow.ID = id = Parser.NewID();
                    newRow[TzCountryFilter.CtryId].Value = cCode;
                    newRow[TzCountryFilter.Catalog].Value = cCode;
                    countryTable.Rows.Add(newRow);
                }
                row[TzPartyFilter.CountryId].Value = id;
            }

            string lang = this[TAFAdrEnum.Lang].StrValue;
            if (!string.IsNullOrEmpty(lang))
            {
                // Languages are resolved the same way as countries: exact catalog match, otherwise
                // a new language row is added and its fresh ID is used.
                TzDataTable langTable = Parser.AddonTable(TzTable.Language);
                int id = -1;
                foreach (TzDataRow curRow in langTable.Rows)
                {
                    if (curRow[TzLanguageFilter.Catalog].StringValue == lang)
                    {
                        id = curRow.ID;
                        break;
                    }
                }
                if (id == -1)
                {
                    TzDataRow newRow = new TzDataRow(TzTable.Language);
                    newRow.ID = id = Parser.NewID();
                    newRow[TzLanguageFilter.LangId].Value = lang;
                    newRow[TzLanguageFilter.Catalog].Value = lang;
                    langTable.Rows.Add(newRow);
                }
                row[TzPartyFilter.LanguageId].Value = id;
            }
        }

        //-------------------------------------------------------------------------------				
        public override void ProcessItem()
        {
            base.ProcessItem();

            // Each address gets a person row. A party already recorded for this AdrId in
            // dictAdrPerson is reused; only when none exists is a new row created and linked
            // through PartyID to this object's ID.
            TzDataTable tablePerson = Parser.AddonTable(TzTable.Person);

            string adrId = this[TAFAdrEnum.AdrId].StrValue;
            TzDataRow partyRow = null;
            if (Parser.dictAdrPerson.ContainsKey(adrId))
                partyRow = Parser.dictAdrPerson[adrId].personParty;

            if (partyRow == null)
            {
                partyRow = tablePerson.NewRow();
                partyRow.ID = Parser.NewID();
                partyRow[TzPersonFilter.PartyID].Value = ID;
                partyRow[TzPersonFilter.Type].Value = 1; // 1 = adresse, 2 = mitarbeiter
                // The new person row copies the address's name, first name and title from the
                // party row.
                partyRow[TzPersonFrnFilter.MarriedName].Value = row[TzPartyFilter.Name].Value;
                partyRow[TzPersonFrnFilter.BirthName].Value = row[TzPartyFilter.FirstName].Value;
                partyRow[TzPersonFilter.Title].Value = row[TzPartyFrnFilter.Title].Value;
                tablePerson.Rows.Add(partyRow);
            }

            // Geburtsort, Geburtsdatum und Nationalität der Person: Obbenix hat dafür keine Spalten
        }
    }

    public class TAFBAccObject : TAFObject
    {
        public TAFBAccObject(TAFTableInfo tafTableInfo)
            : base(tafTableInfo)
        {
        }


        public override void Init()
        {
            base.Init();
            // Maps the TAF bank account type onto IsPostGiro codes 1 to 3; any other type leaves
            // the column unchanged.
            switch ((TAFBAccType)this[TAFBAccEnum.Type].IntValue)
            {
                case TAFBAccType.Literal:
                    row[TzBankAccountFilter.IsPostGiro].Value = 3;
                    break;
                case TAFBAccType.Normal:
                    row[TzBankAccountFilter.IsPostGiro].Value = 1;
                    break;
                case TAFBAccType.PostCheck:
                    row[TzBankAccountFilter.IsPostGiro].Value = 2;
                    break;
            }
        }

        public override void ProcessItem()
        {
            base.ProcessItem();
            // Records without a row are skipped.
            if (this.row != null)
            {
                string accId = this[TAFBAccEnum.AccId].StrValue;
                if (!string.IsNullOrEmpty(accId))
                {
                    // The account id resolves to an imported account object, whose ID is stored as
                    // the bank account's AccountID.
                    TAFAccObject acc = Parser.FindAcc(accId);
                    if (acc != null)
                    {
                        row[TzBankAccountFilter.AccountID].Value = acc.ID;
                    }
                }

                string bnkId = this[TAFBAccEnum.BnkId].StrValue;
                if (!string.IsNullOrEmpty(bnkId))
                {
                    // The bank id is looked up in the parser's bank table; when the lookup gives
                    // null the column stays unchanged, and otherwise the stored value is cast to
                    // int.
                    object bnkVal = Parser.hashBanks[bnkId];
                    if (bnkVal != null)
                    {
                        row[TzBankAccountFilter.BAccBankID].Value = (int)bnkVal;
                    }
                }
            }
        }
    }
}
