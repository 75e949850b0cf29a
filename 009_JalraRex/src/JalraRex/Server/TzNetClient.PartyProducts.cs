using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Produkte eines Kreditors (015 TzFormPartyProduct): Produktcode mit dem Konto, das eine Rechnung des Kreditors für
    /// dieses Produkt vorschlägt. Lesen (CMD_PARTY_PARTYPRODUCTS_GET), speichern (CMD_PARTY_PARTYPRODUCT_SAVE) und löschen
    /// (CMD_PARTY_PARTYPRODUCT_DELETE), nur für Parteien des globalen Mandanten. Im 009 gibt es dafür keinen bll-Code; der
    /// Import (TzPartyProductManager) lehnt wie hier einen Produktcode ab, den die Partei schon hat.
    /// </summary>
    public partial class TzNetClient
    {
        #region Party products

        /// <summary>
        /// Die Produkte einer Partei (Tabelle PartyProduct mit partyFID); Antwort: Tabelle PartyProduct
        /// </summary>
        internal TzCommandError bllGetPartyProducts()
        {
            TzCommandError e = TzDataManager.CheckInputValues(this, TzTable.PartyProduct, 1, TzFilter.EmptyFilter | TzPartyProductFilter.partyFID);
            if (e != TzCommandError.OK)
                return e;
            int partyID = Convert.ToInt32(GetDataTableIn("PartyProduct").Rows[0]["partyFID"]);
            if ((e = CheckPartyOfClient(partyID)) != TzCommandError.OK)
                return e;

            var dbm = new TzDBManager(this, TzTable.PartyProduct);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPartyProductFilter.partyFID, TzSQLOperator.Equal, partyID);
            dbm.Order.Add(TzPartyProductFilter.productCode);
            DataTable products;
            if ((e = dbm.dbSelect(out products)) != TzCommandError.OK)
                return e;
            products.TableName = "PartyProduct";
            AddOutTable(products);
            return TzCommandError.OK;
        }

        /// <summary>
        /// Speichert ein Produkt (Tabelle PartyProduct, neu ohne partyProductID); Antwort: die gespeicherte Zeile
        /// </summary>
        internal TzCommandError bllSavePartyProduct()
        {
            TzCommandError e = TzDataManager.CheckInputValues(this, TzTable.PartyProduct, 1,
                TzFilter.EmptyFilter | TzPartyProductFilter.partyFID | TzPartyProductFilter.productCode);
            if (e != TzCommandError.OK)
                return e;
            var product = new TzDataRow(TzTable.PartyProduct);
            product.Import(GetDataTableIn("PartyProduct").Rows[0], false);
            string code = product[TzPartyProductFilter.productCode].StringTrimValue;
            if (code.Length == 0)
                return TzCommandError.INVALID_INPUT_PARAMETR;
            product[TzPartyProductFilter.productCode].Value = code;
            int partyID = product[TzPartyProductFilter.partyFID].IntValue;
            if ((e = CheckPartyOfClient(partyID)) != TzCommandError.OK)
                return e;

            // ein Produktcode steht je Partei nur einmal
            var dbm = new TzDBManager(this, TzTable.PartyProduct);
            dbm.Criteria.Add(TzPartyProductFilter.partyFID, TzSQLOperator.Equal, partyID);
            dbm.Criteria.Add(TzPartyProductFilter.productCode, TzSQLOperator.Equal, code);
            dbm.Criteria.Add(TzPartyProductFilter.partyProductID, TzSQLOperator.NotEqual, product.ID);
            int count;
            if ((e = dbm.dbCount(out count)) != TzCommandError.OK)
                return e;
            if (count > 0)
                return TzCommandError.PartyProductContainsDuplicateRow;

            int productID = product.ID;
            dbm = new TzDBManager(this, product);
            if (productID > 0)
            {
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzPartyProductFilter.accountFID | TzPartyProductFilter.productCode;
                dbm.Criteria.Add(TzPartyProductFilter.partyProductID, TzSQLOperator.Equal, productID);
                dbm.Criteria.Add(TzPartyProductFilter.partyFID, TzSQLOperator.Equal, partyID);
                if ((e = dbm.dbUpdate()) != TzCommandError.OK)
                    return e;
            }
            else
            {
                if ((e = dbm.dbInsert()) != TzCommandError.OK)
                    return e;
            }
            AddOutTable(dbm.DataRow.ExportToDataTable());
            return TzCommandError.OK;
        }

        /// <summary>
        /// Löscht Produkte (Tabelle PartyProduct mit partyProductID) über den TzRemover; nur Produkte von Parteien des
        /// globalen Mandanten
        /// </summary>
        internal TzCommandError bllDeletePartyProducts()
        {
            TzCommandError e = TzDataManager.CheckInputValues(this, TzTable.PartyProduct, -1, TzFilter.EmptyFilter | TzPartyProductFilter.partyProductID);
            if (e != TzCommandError.OK)
                return e;
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;
            DataTable productsIn = GetDataTableIn("PartyProduct");

            var ids = new System.Collections.Generic.List<int>();
            foreach (DataRow row in productsIn.Rows)
            {
                int id = Convert.ToInt32(row["partyProductID"]);
                if (!ids.Contains(id))
                    ids.Add(id);
            }
            var dbm = new TzDBManager(this, TzTable.PartyProduct);
            dbm.Criteria.Add(TzPartyProductFilter.partyProductID, TzSQLOperator.In, ids);
            dbm.Criteria.Add(TzPartyProductFrnFilter.clientFID, TzSQLOperator.Equal, ClientID);
            int count;
            if ((e = dbm.dbCount(out count)) != TzCommandError.OK)
                return e;
            if (count != ids.Count)
                return TzCommandError.PARTY_NOT_FOUND;

            return new TzRemover(productsIn).Remove(this, ds_out);
        }

        /// <summary>
        /// OK, wenn die Partei zum globalen Mandanten gehört
        /// </summary>
        TzCommandError CheckPartyOfClient(int partyID)
        {
            if (ClientID <= 0)
                return TzCommandError.GLOBAL_SET_CLIENT_CANT_FIND_CLIENT;
            TzDataRow party;
            TzCommandError e = SelectParty(TzPartyFilter.partyID, partyID, out party);
            if (e == TzCommandError.OK && party == null)
                e = TzCommandError.PARTY_NOT_FOUND;
            return e;
        }

        #endregion
    }
}
