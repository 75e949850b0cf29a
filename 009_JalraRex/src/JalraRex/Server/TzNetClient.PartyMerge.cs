using System;
using System.Linq;
using IxtaVik;
using DradeRia.Types.DTO;

namespace JalraRex
{
    /// <summary>
    /// Parteien zusammenführen (CMD_PARTY_MERGE, 015 FormPartyMergeWizard über die Parteienliste, Kontextmenü Merge): ein
    /// Handler dafür steht in keinem Teil; geschrieben aus dem Aufrufer und der Beschreibung des Befehls (die Belege der
    /// entfernten Partei zeigen danach auf die bleibende). Geschickt wird MergePartyDto (sourcePartyIDs, targetPartyID).
    /// </summary>
    public partial class TzNetClient
    {
        #region Parteien zusammenführen

        internal TzCommandError bllMergeParties()
        {
            MergePartyDto merge = ds_in.GetObject<MergePartyDto>();
            if (merge == null || !merge.IsValid())
                return TzCommandError.INVALID_INPUT_PARAMETR;

            TzCommandError e;
            TzDataRow target;
            if ((e = SelectParty(TzPartyFilter.partyID, merge.targetPartyID, out target)) != TzCommandError.OK)
                return e;
            if (target == null)
                return TzCommandError.PARTY_NOT_FOUND;

            foreach (int sourceID in merge.sourcePartyIDs)
            {
                if (sourceID == merge.targetPartyID)
                    continue;
                TzDataRow source;
                if ((e = SelectParty(TzPartyFilter.partyID, sourceID, out source)) != TzCommandError.OK)
                    return e;
                if (source == null)
                    return TzCommandError.PARTY_NOT_FOUND;

                // ein Produktcode steht je Partei nur einmal (bllSavePartyProduct): hat die bleibende ihn schon, fällt das Produkt der Partei weg
                var products = new TzDBManager(this, TzTable.PartyProduct);
                products.SelFlt = products.SelFlt.Empty | TzPartyProductFilter.productCode;
                products.Criteria.Add(TzPartyProductFilter.partyFID, TzSQLOperator.Equal, merge.targetPartyID);
                System.Data.DataTable targetProducts;
                if ((e = products.dbSelect(out targetProducts)) != TzCommandError.OK)
                    return e;
                products = new TzDBManager(this, TzTable.PartyProduct);
                products.Criteria.Add(TzPartyProductFilter.partyFID, TzSQLOperator.Equal, sourceID);
                products.Criteria.Add(TzPartyProductFilter.productCode, TzSQLOperator.In, targetProducts.Rows.Cast<System.Data.DataRow>().Select(r => r[0]).ToList());
                if ((e = products.dbDelete()) != TzCommandError.OK)
                    return e;

                // Belege, Personen und Zahlungswege der Partei gehen an die bleibende
                var links = new (TzTable, Enum)[] { (TzTable.Invoice, TzInvoiceFilter.partyFID), (TzTable.Payment, TzPaymentFilter.partyFID),
                    (TzTable.Reminder, TzReminderFilter.partyFID), (TzTable.PartyProduct, TzPartyProductFilter.partyFID), (TzTable.Person, TzPersonFilter.partyFID),
                    (TzTable.PayMethod, TzPayMethodFilter.partyFID), (TzTable.IsDefault, TzIsDefaultFilter.defDebtorPartyFID) };
                foreach (var link in links)
                    if ((e = SetPartyLink(link.Item1, link.Item2, sourceID, merge.targetPartyID)) != TzCommandError.OK)
                        return e;

                // die Rolle Debitor bzw. Kreditor geht an die bleibende, wenn sie sie noch nicht hat; sonst fällt sie weg
                foreach (var role in new (TzTable, Enum)[] { (TzTable.Debtor, TzDebtorFilter.partyFID), (TzTable.Creditor, TzCreditorFilter.partyFID) })
                {
                    var dbm = new TzDBManager(this, role.Item1);
                    dbm.Criteria.Add(role.Item2, TzSQLOperator.Equal, merge.targetPartyID);
                    int count;
                    if ((e = dbm.dbCount(out count)) != TzCommandError.OK)
                        return e;
                    if (count == 0)
                        e = SetPartyLink(role.Item1, role.Item2, sourceID, merge.targetPartyID);
                    else
                    {
                        dbm = new TzDBManager(this, role.Item1);
                        dbm.Criteria.Add(role.Item2, TzSQLOperator.Equal, sourceID);
                        e = dbm.dbDelete();
                    }
                    if (e != TzCommandError.OK)
                        return e;
                }

                var party = new TzDBManager(this, TzTable.Party);
                party.Criteria.Add(TzPartyFilter.partyID, TzSQLOperator.Equal, sourceID);
                if ((e = party.dbDelete()) != TzCommandError.OK)
                    return e;
            }
            return TzCommandError.OK;
        }

        // die Spalte (Verweis auf eine Partei) von der einen Partei auf die andere setzen
        TzCommandError SetPartyLink(TzTable table, Enum column, int fromPartyID, int toPartyID)
        {
            var dbm = new TzDBManager(this, table);
            dbm.DataRow[column].Value = toPartyID;
            dbm.UpdFlt = dbm.UpdFlt.Empty | column;
            dbm.Criteria.Add(column, TzSQLOperator.Equal, fromPartyID);
            return dbm.dbUpdate();
        }

        #endregion
    }
}
