/*
 * Turns a contact record into a person import row and files it in the per-address person bundle
 * that the parser shares across records. Init drops inactive contacts, links the row to its
 * address by code, and then stores the row as party, debtor or creditor according to its type.
 */
using System;
using IxtaVik;

namespace ATM
{
    /// <summary>
    /// Die Klasse repräsentiert alle Inhalte der Tabelle 13x.000 aus Obbenix Finanz.
    /// Diese Tabelle legt die zusätzlichen Kontakte fest.
    /// </summary>
    public class TAFKontObject : TAFObject
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tafTableInfo"></param>
        public TAFKontObject(TAFTableInfo tafTableInfo)
            : base(tafTableInfo)
        {

        }

        /// <summary>
        /// Datenzeilen für den Import aufbereiten
        /// </summary>
        override public void Init()
        {
            base.Init();

            // IsDef "0" marks an unused contact, and nulling row keeps it out of the import.
            if (this[TAFKontEnum.IsDef].StrValue == "0")
            {
                row = null;
                return;
            }

            string adr_code = this[TAFKontEnum.AdrId].StrValue;
            TAFAdrObject adr = Parser.FindAdr(adr_code);
            if (adr != null && adr.IsValid == true)
            {
                row.Cells[TzPersonFilter.PKIDX].Value = adr.ID;
            }
            // The address code is stored even when no valid address was found, so only the key
            // index link is skipped.
            row.Cells[TzPersonFrnFilter.PKey].Value = adr_code;

            TAFParser.Persons persons;
            // There is one Persons bundle per address code, created on the first contact; later
            // contacts with the same code reuse it.
            if (Parser.dictAdrPerson.ContainsKey(adr_code))
            {
                persons = Parser.dictAdrPerson[adr_code];
            }
            else
            {
                persons = new TAFParser.Persons();
                Parser.dictAdrPerson.Add(adr_code, persons);
            }

            Parser.AddonTable(TzTable.PersonPartyExt);
            // Types 1, 2 and 3 each fill one slot, so a second contact of the same type for one
            // address replaces the first. Any other type keeps the row but files it in no slot.
            switch (this[TAFKontEnum.Type].IntValue)
            {
                case 1:
                    {
                        persons.personParty = row;
                        break;
                    }

                case 2:
                    {
                        persons.personDebtor = row;
                        break;
                    }

                case 3:
                    {
                        persons.personCreditor = row;
                        break;
                    }

                default:
                    {
                        break;
                    }
            }
        }
    }
}
