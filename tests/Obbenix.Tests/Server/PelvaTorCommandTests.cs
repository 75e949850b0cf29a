using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Befehle der Bildschirme von 015 PelvaTor, geschickt wie diese sie schicken: der Kontenplan-Baum einer Ansicht
    /// (CMD_COA_TREEVIEWS_GET wie TzCOATreeView.GetCoaTreeView) und das Löschen einer MWST-Periode
    /// (CMD_MD_VATPERIOD_DELETE wie TzFormVATDeletePeriods), der MWST-Assistent (CMD_MD_VATPERIOD_GET und _SAVE wie
    /// tzFormVATWizard), das Benutzerprofil (CMD_USER_GET_PROFILE,
    /// CMD_USER_CHANGE_PROFILE wie TzFormUserProfile).
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class PelvaTorCommandTests
    {
        readonly TzServerFixture fixture;

        public PelvaTorCommandTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static string Describe(TzQuery answer) =>
            (int)answer.Result + " " + string.Join(" | ", answer.DS.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>().Select(r => t.TableName + ": " + string.Join("; ", r.ItemArray))));

        static DataSet Single(TzDataRow row)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add(row.ExportToDataTable());
            return ds;
        }

        /// <summary>Neuer Mandant (gewählt) mit Hauptkontenplan und Kontenbereich (TzChartOfAccountsTests.OpenNewClient)</summary>
        static int OpenNewClient(Connection c, string name, string code)
        {
            TzChartOfAccountsTests.OpenNewClient(c, name, code, out int clientID);
            return clientID;
        }

        /// <summary>Neues Konto wie 024 TzClientManager.NewAccount; gibt seinen Knoten zurück</summary>
        static DataRow NewAccount(Connection c, string code, string name, string parentCode)
        {
            var ds = new DataSet("DS");
            var account = new TzDataRow(TzTable.Account);
            account[TzAccountFrnFilter.code].Value = code;
            account[TzAccountFrnFilter.name].Value = name;
            account[TzAccountFilter.accTypeFID].Value = (int)TzAccountTypeEnum.Assets;
            var node = new TzDataRow(TzTable.COATreeView);
            node[TzCOATreeViewFilter.code].Value = code;
            node[TzCOATreeViewFilter.name].Value = name;
            ds.Tables.Add(account.ExportToDataTable());
            ds.Tables.Add(node.ExportToDataTable());
            DataTable settings = ds.Tables.Add("Settings");
            settings.Columns.Add("parentCode", typeof(string));
            settings.Rows.Add(parentCode);
            using (TzQuery answer = c.Ask(TzCommand.CMD_ACCOUNT_NEW, ds))
            {
                Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                return answer.DS.Tables["COATreeView"].Rows[0];
            }
        }

        /// <summary>Anfrage wie 015 TzCOATreeView.GetCoaTreeView: Tabelle COATreeView mit Kontenplan, Ansicht, Kontenbereich</summary>
        static DataSet TreeViewQuery(int coaID, int coaViewID, int accAreaID, bool showInactive)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("COATreeView");
            t.Columns.Add("coaFID", typeof(int));
            t.Columns.Add("coaViewFID", typeof(int));
            t.Columns.Add("accAreaFID", typeof(int));
            t.Columns.Add("isCoaTreeViewRequired", typeof(bool));
            t.Columns.Add("IsShowInactivAccounts", typeof(bool));
            t.Rows.Add(coaID, coaViewID, accAreaID, true, showInactive);
            return ds;
        }

        [Fact]
        public void CoaTreeViewListsTheNodesOfTheAreaInTreeOrderWithoutInactiveAccounts()
        {
            using (Connection c = fixture.Connect())
            {
                OpenNewClient(c, "Baumansicht AG", "BA");
                DataRow bank = NewAccount(c, "1020", "Bank", null);
                DataRow cash = NewAccount(c, "1000", "Kasse", "1020");
                int coaID = (int)bank["coaFID"], areaID = (int)bank["accAreaFID"];

                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEVIEWS_GET, TreeViewQuery(coaID, 0, areaID, false)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow[] rows = answer.DS.Tables["COATreeView"].Rows.Cast<DataRow>().ToArray();
                    // die Kasse folgt der Bank (parentID), nicht der Nummer nach
                    Assert.Equal(new[] { "1020", "1000" }, rows.Select(r => ((string)r["code"]).Trim()));
                    Assert.All(rows, r => Assert.Equal(0, (int)r["groupID"]));
                    Assert.Equal((int)TzAccountTypeEnum.Assets, (int)rows[0]["accTypeFID"]);
                    Assert.NotNull(answer.DS.Tables["COATreeViewState"]);
                    // der Kontenplan-Baum (015 TzCOATreeView) liest Kontotyp, inaktiv und Bilanz/Erfolg über TzCOATreeViewFrnFilter
                    TzDataRow info = new TzDataRow(TzTable.COATreeView);
                    info.Import(rows[0], false);
                    Assert.Equal((int)TzAccountTypeEnum.Assets, info[TzCOATreeViewFrnFilter.AccountType].IntValue);
                    Assert.False(info[TzCOATreeViewFrnFilter.IsInactiv].BooleanValue);
                    Assert.True(info[TzCOATreeViewFrnFilter.Sign].BooleanValue);
                }

                // ein inaktives Konto fehlt, ausser der Client verlangt inaktive Konten
                using (SqlConnection db = fixture.OpenDatabase())
                using (var cmd = new SqlCommand("UPDATE Account SET isInactiv = 1 WHERE accountID = @id", db))
                {
                    cmd.Parameters.AddWithValue("@id", (int)cash["accountFID"]);
                    Assert.Equal(1, cmd.ExecuteNonQuery());
                }
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEVIEWS_GET, TreeViewQuery(coaID, 0, areaID, false)))
                    Assert.Equal(new[] { "1020" }, answer.DS.Tables["COATreeView"].Rows.Cast<DataRow>().Select(r => ((string)r["code"]).Trim()));
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEVIEWS_GET, TreeViewQuery(coaID, 0, areaID, true)))
                {
                    DataRow inactive = answer.DS.Tables["COATreeView"].Rows.Cast<DataRow>().Single(r => ((string)r["code"]).Trim() == "1000");
                    Assert.True((bool)inactive["isInactiv"]);
                }
            }
        }

        [Fact]
        public void CoaTreeViewWithoutItsQueryTableIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_TREEVIEWS_GET))
                    Assert.Equal(TzCommandError.INVALID_INPUT_TABLENAME, answer.Result);
            }
        }

        /// <summary>Anfrage wie 015 TzFormCOAViewWizard: eine Zeile COAView (coaViewID -1 für eine neue Ansicht)</summary>
        static DataSet CoaViewQuery(int coaViewID, int coaID, string name)
        {
            var view = new TzCOAViewInfo();
            view["coaViewID"].Value = coaViewID;
            view["coaFID"].Value = coaID;
            view["name"].Value = name;
            var ds = new DataSet("DS");
            DataTable dt = view.CreateDataTable("COAView");
            dt.Rows.Add(view.Export(dt));
            ds.Tables.Add(dt);
            return ds;
        }

        [Fact]
        public void CoaViewIsCreatedAndRenamedOnlyWithANameAndInTheClientsChart()
        {
            using (Connection c = fixture.Connect())
            {
                OpenNewClient(c, "Ansichten AG", "AN");
                int coaID = (int)NewAccount(c, "1020", "Bank", null)["coaFID"];

                int viewID;
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_VIEW_SAVE, CoaViewQuery(-1, coaID, " Liquidität ")))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow view = Assert.Single(answer.DS.Tables["COAView"].Rows.Cast<DataRow>());
                    viewID = (int)view["coaViewID"];
                    Assert.True(viewID > 0);
                    Assert.Equal(coaID, (int)view["coaFID"]);
                    Assert.Equal("Liquidität", ((string)view["name"]).Trim());
                }

                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_VIEW_SAVE, CoaViewQuery(viewID, coaID, "Bankkonten")))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                using (SqlConnection db = fixture.OpenDatabase())
                using (var cmd = new SqlCommand("SELECT name FROM COAView WHERE coaViewID = @id", db))
                {
                    cmd.Parameters.AddWithValue("@id", viewID);
                    Assert.Equal("Bankkonten", ((string)cmd.ExecuteScalar()).Trim());
                }

                // ohne Namen, in einem fremden Kontenplan oder für eine fremde Ansicht nicht
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_VIEW_SAVE, CoaViewQuery(viewID, coaID, "  ")))
                    Assert.Equal(TzCommandError.COA_TitleNameNotSet, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_VIEW_SAVE, CoaViewQuery(-1, coaID + 100000, "Fremd")))
                    Assert.Equal(TzCommandError.ACCOUNT_COA_NOT_EXIST, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_VIEW_SAVE, CoaViewQuery(viewID + 100000, coaID, "Fremd")))
                    Assert.Equal(TzCommandError.COAVIEW_NOT_EXIST, answer.Result);
            }
        }

        /// <summary>Der Kontenplan-Baum des Hauptfensters (015 TzCOATree.GetCOAList, CMD_COA_LIST_GET) bekommt die Kontenpläne,
        /// Ansichten und Kontenbereiche nur des gewählten Mandanten</summary>
        [Fact]
        public void CoaListHasTheChartsViewsAndAreasOfTheCurrentClientOnly()
        {
            int otherCoaID;
            using (Connection other = fixture.Connect())
            {
                OpenNewClient(other, "Fremdplan AG", "FP");
                otherCoaID = (int)NewAccount(other, "1020", "Bank", null)["coaFID"];
            }
            using (Connection c = fixture.Connect())
            {
                OpenNewClient(c, "Planliste AG", "PL");
                int coaID = (int)NewAccount(c, "1000", "Kasse", null)["coaFID"];
                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_VIEW_SAVE, CoaViewQuery(-1, coaID, "Liquidität")))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));

                using (TzQuery answer = c.Ask(TzCommand.CMD_COA_LIST_GET))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow coa = Assert.Single(answer.DS.Tables["COA"].Rows.Cast<DataRow>());
                    Assert.Equal(coaID, (int)coa["coaID"]);
                    Assert.NotEqual(otherCoaID, coaID);
                    DataRow[] views = answer.DS.Tables["COAView"].Rows.Cast<DataRow>().ToArray();
                    Assert.All(views, v => Assert.Equal(coaID, (int)v["coaFID"]));
                    Assert.Contains("Liquidität", views.Select(v => ((string)v["name"]).Trim()));
                    Assert.Equal("Bilanz", ((string)Assert.Single(answer.DS.Tables["AccountArea"].Rows.Cast<DataRow>())["name"]).Trim());
                }
            }
        }

        /// <summary>Anfrage wie 015 TzFormVATDeletePeriods: eine Zeile VATPeriod mit der ID</summary>
        static DataSet VatPeriodQuery(int vatPeriodID)
        {
            var row = new TzDataRow(TzTable.VATPeriod);
            row[TzVATPeriodFilter.vatPeriodID].Value = vatPeriodID;
            return Single(row);
        }

        [Fact]
        public void OnlyTheLastOfSeveralVatPeriodsCanBeDeleted()
        {
            using (Connection c = fixture.Connect())
            {
                // der neue Mandant hat seine erste MWST-Periode; eine zweite ab Juli
                int clientID = OpenNewClient(c, "MWST-Perioden AG", "MP");
                int first, second;
                using (SqlConnection db = fixture.OpenDatabase())
                {
                    using (var cmd = new SqlCommand("SELECT vatPeriodID FROM VATPeriod WHERE clientFID = @c", db))
                    {
                        cmd.Parameters.AddWithValue("@c", clientID);
                        first = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                    using (var cmd = new SqlCommand("INSERT INTO VATPeriod (clientFID, dateFrom) VALUES (@c, @d); SELECT SCOPE_IDENTITY()", db))
                    {
                        cmd.Parameters.AddWithValue("@c", clientID);
                        cmd.Parameters.AddWithValue("@d", new DateTime(2026, 7, 1));
                        second = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }

                // die erste ist nicht die letzte
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATPERIOD_DELETE, VatPeriodQuery(first)))
                    Assert.Equal(TzCommandError.RM_VATPeriodDetails_CannotDelete, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATPERIOD_DELETE, VatPeriodQuery(second)))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                using (SqlConnection db = fixture.OpenDatabase())
                using (var cmd = new SqlCommand("SELECT vatPeriodID FROM VATPeriod WHERE clientFID = @c", db))
                {
                    cmd.Parameters.AddWithValue("@c", clientID);
                    Assert.Equal(first, Convert.ToInt32(cmd.ExecuteScalar()));
                }
                // die einzige bleibt
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATPERIOD_DELETE, VatPeriodQuery(first)))
                    Assert.Equal(TzCommandError.RM_VATPeriodDetails_CannotDelete, answer.Result);
            }
        }

        /// <summary>Anfrage wie 015 TzClientUI.OpenVatProperties: Tabelle VATPeriod mit nur der ID (-1: neue Periode)</summary>
        static DataSet VatWizardQuery(int vatPeriodID)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add("VATPeriod").Columns.Add("vatPeriodID", typeof(int));
            ds.Tables["VATPeriod"].Rows.Add(vatPeriodID);
            return ds;
        }

        /// <summary>Speichern wie 015 tzFormVATWizard.btn_Save_Click: Periode, MWST-Codes, Periodengruppen, Gruppendetails</summary>
        static DataSet VatSaveQuery(DataRow period, DateTime from)
        {
            var periodRow = new TzDataRow(period);
            periodRow[TzVATPeriodFilter.vatPeriodID].Value = -1;
            periodRow["dateFrom"].Value = from;
            var ds = Single(periodRow);
            var vat = new TzVATDataRow();
            vat[TzVATFilter.code].Value = "N81";
            vat[TzVATFilter.name].Value = "Normalsatz";
            vat[TzVATFilter.incl].Value = true;
            vat[TzVATFrnFilter.isInputTax].Value = false;
            vat[TzVATFrnFilter.rate].Value = 8.1m;
            vat[TzVATFrnFilter.quote].Value = 100m;
            vat[TzVATFrnFilter.accountFID].Value = -1;
            ds.Tables.Add(vat.ExportToDataTable());
            DataTable groups = ds.Tables.Add("VATPeriodGroup");
            groups.Columns.Add("vatGroupFID", typeof(Guid));
            groups.Columns.Add("groupDescription", typeof(string));
            groups.Columns.Add("groupCode", typeof(string));
            groups.Columns.Add("useInReportTransaction", typeof(bool));
            DataTable details = ds.Tables.Add("VATGroupDetail");
            details.Columns.Add("groupCode", typeof(string));
            details.Columns.Add("vatCode", typeof(string));
            return ds;
        }

        [Fact]
        public void VatWizardSavesANewPeriodAfterTheLast()
        {
            using (Connection c = fixture.Connect())
            {
                int clientID = OpenNewClient(c, "MWST-Assistent AG", "MA");
                DataRow period;
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATPERIOD_GET, VatWizardQuery(-1)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    foreach (string table in new[] { "Account", "VAT", "VATLast", "VATPeriodGroup", "VATGroup", "VATGroupDetail", "Report" })
                        Assert.True(answer.DS.Tables.Contains(table), table);
                    period = answer.DS.Tables["VATPeriod"].Rows[0];
                }
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATPERIOD_SAVE, VatSaveQuery(period, new DateTime(2027, 1, 1))))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                using (SqlConnection db = fixture.OpenDatabase())
                using (var cmd = new SqlCommand("SELECT p.dateFrom, r.rate FROM VATPeriod p JOIN VATRate r ON r.vatPeriodFID = p.vatPeriodID " +
                    "JOIN VAT v ON v.vatID = r.vatFID WHERE p.clientFID = @c AND v.code = 'N81'", db))
                {
                    cmd.Parameters.AddWithValue("@c", clientID);
                    using (SqlDataReader r = cmd.ExecuteReader())
                    {
                        Assert.True(r.Read());
                        Assert.Equal(new DateTime(2027, 1, 1), r.GetDateTime(0));
                        Assert.Equal(8.1m, r.GetDecimal(1));
                    }
                }
                // eine Periode, die nicht nach der letzten beginnt, wird abgewiesen
                using (TzQuery answer = c.Ask(TzCommand.CMD_MD_VATPERIOD_SAVE, VatSaveQuery(period, new DateTime(2026, 7, 1))))
                    Assert.Equal(TzCommandError.VATReportPeriodDoesAlreadyExist, answer.Result);
            }
        }

        static readonly string[] profileFields =
            { "name", "street", "zipCode", "city", "country", "businessEMail", "businessEMail2", "privateEMail", "businessPhone", "mobilePhone" };

        /// <summary>Profil lesen wie TzFormUserProfile.LoadProfile</summary>
        static DataRow GetProfile(Connection c, string login)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add("UserAccount").Columns.Add("login", typeof(string));
            ds.Tables[0].Rows.Add(login);
            using (TzQuery answer = c.Ask(TzCommand.CMD_USER_GET_PROFILE, ds))
            {
                Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                return Assert.Single(answer.DS.Tables[0].Rows.Cast<DataRow>());
            }
        }

        /// <summary>Profil speichern wie TzFormUserProfile.SaveProfile</summary>
        static TzCommandError ChangeProfile(Connection c, string login, DataRow profile, bool changePassword, string passwordUser, string passwordNew)
        {
            var ds = new DataSet("DS");
            DataTable dt = ds.Tables.Add("UserAccount");
            dt.Columns.Add("login", typeof(string));
            foreach (string field in profileFields)
                dt.Columns.Add(field, typeof(string));
            dt.Columns.Add("changePassword", typeof(bool));
            dt.Columns.Add("passwordUser", typeof(string));
            dt.Columns.Add("passwordNew", typeof(string));
            dt.Columns.Add("passwordConfirm", typeof(string));
            DataRow row = dt.NewRow();
            row["login"] = login;
            foreach (string field in profileFields)
                row[field] = Convert.ToString(profile[field]).Trim();
            row["changePassword"] = changePassword;
            row["passwordUser"] = passwordUser;
            row["passwordNew"] = row["passwordConfirm"] = passwordNew;
            dt.Rows.Add(row);
            using (TzQuery answer = c.Ask(TzCommand.CMD_USER_CHANGE_PROFILE, ds))
                return answer.Result;
        }

        [Fact]
        public void UserProfileIsSavedAndReadBackWithoutPasswordColumns()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                DataRow profile = GetProfile(c, "TopUser");
                Assert.False(profile.Table.Columns.Contains("passHash"));
                Assert.False(profile.Table.Columns.Contains("salt"));

                profile["street"] = "Bahnhofstrasse 1";
                profile["city"] = "Zürich";
                Assert.Equal(TzCommandError.OK, ChangeProfile(c, "TopUser", profile, false, string.Empty, string.Empty));
                DataRow saved = GetProfile(c, "TopUser");
                Assert.Equal("Bahnhofstrasse 1", ((string)saved["street"]).Trim());
                Assert.Equal("Zürich", ((string)saved["city"]).Trim());
            }
        }

        [Fact]
        public void ProfileWithWrongCurrentPasswordIsRefusedAndChangesNothing()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                DataRow profile = GetProfile(c, "TopUser");
                string mobile = Convert.ToString(profile["mobilePhone"]).Trim();
                profile["mobilePhone"] = "079 000 00 00";
                Assert.Equal(TzCommandError.c_password_does_not_match, ChangeProfile(c, "TopUser", profile, true, "falsch", "neu"));
                Assert.Equal(mobile, Convert.ToString(GetProfile(c, "TopUser")["mobilePhone"]).Trim());
            }
            // das leere Passwort gilt weiter
            using (Connection again = fixture.Connect())
            using (TzQuery answer = again.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
        }
    }
}
