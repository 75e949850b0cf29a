using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using IxtaVik;
using IxtaVik.DataView;
using Xunit;

namespace Obbenix.Tests.DataView
{
    // Was ein DataViewManager fuer eine Liste baut: TzClientManager.GetDataView ruft GetDataView()
    // und PrepareDataSet(query.DS); die Tabellen SelectField/CriteriaField/OrderField gehen an den Server.
    public class DataViewManagerTests
    {
        static DataRow Row(DataSet ds, string table, TzPartyDataView item)
        {
            return ds.Tables[table].Rows.Cast<DataRow>().Single(r => (int)r["itemFID"] == (int)item);
        }

        [Fact]
        public void PartyListQuery_CarriesSelectFilterAndOrder()
        {
            // wie PartyDataViewSearchService (015): Felder waehlen, Filter mit Gruppe, Sortierung
            var manager = new PartyDataViewManager();
            manager.SelectField(p => p.partyID).SelectField(p => p.name);
            manager.Filter(new FilterField { Name = "name", Operation = FilterOperation.Equal, Value = "Muster", GroupId = 1 });
            manager.Filter(p => p.partyNum >= 100);
            manager.OrderDesc(p => p.name);

            var ds = new DataSet();
            manager.GetDataView().PrepareDataSet(ds);

            var visible = ds.Tables["SelectField"].Rows.Cast<DataRow>().Where(r => (bool)r["isVisible"]).Select(r => (int)r["itemFID"]);
            Assert.Equal(new[] { (int)TzPartyDataView.partyID, (int)TzPartyDataView.name }, visible.OrderBy(i => i));

            DataRow name = Row(ds, "CriteriaField", TzPartyDataView.name);
            Assert.Equal("Muster", name["singleValue"]);
            Assert.Equal(1, name["groupID"]);
            DataRow num = Row(ds, "CriteriaField", TzPartyDataView.partyNum);
            Assert.Equal("100", num["firstValue"].ToString());
            Assert.Equal(true, num["isEqual"]);
            Assert.Equal("", num["lastValue"].ToString());

            var ordered = ds.Tables["OrderField"].Rows.Cast<DataRow>().Where(r => (bool)r["isOrdered"]).ToList();
            Assert.Single(ordered);
            Assert.Equal((int)TzPartyDataView.name, ordered[0]["itemFID"]);
            Assert.Equal(false, ordered[0]["isASC"]);

            // eine spätere Seite der virtuellen Liste
            manager.StartIndex = 40;
            Assert.Equal(40, manager.GetDataView().StartIndex);
        }

        // GetDataView schreibt die Operation in das Kriterium, SetDataView liest sie wieder heraus
        [Theory]
        [InlineData("partyNum", FilterOperation.equals, 7)]
        [InlineData("partyNum", FilterOperation.notEquals, 7)]
        [InlineData("partyNum", FilterOperation.lessThan, 7)]
        [InlineData("partyNum", FilterOperation.lessThanEquals, 7)]
        [InlineData("partyNum", FilterOperation.greaterThan, 7)]
        [InlineData("partyNum", FilterOperation.greaterThanEquals, 7)]
        [InlineData("name", FilterOperation.startsWith, "Mü")]
        [InlineData("name", FilterOperation.endsWith, "AG")]
        [InlineData("name", FilterOperation.empty, null)]
        [InlineData("partyNum", FilterOperation.@in, new[] { 3, 5 })]
        public void FilterOperation_SurvivesDataViewRoundTrip(string field, FilterOperation operation, object value)
        {
            var manager = new PartyDataViewManager();
            manager.Filter(new FilterField { Name = field, Operation = operation, Value = value });

            var back = new PartyDataViewManager();
            back.SetDataView(manager.GetDataView());

            FilterField f = Assert.Single(back.FilterFields);
            Assert.Equal(field, f.Name);
            Assert.Equal(operation, f.Operation);
            if (value is int[] list)
                Assert.Equal(list.Cast<object>(), (object[])f.Value);
            else
                Assert.Equal(value, f.Value);
        }

        [Fact]
        public void DateRange_BecomesTwoFilters()
        {
            var from = new DateTime(2026, 1, 1);
            var until = new DateTime(2026, 3, 31);
            var manager = new PostingsDataViewManager();
            manager.Filter(p => p.docDate >= from).Filter(p => p.docDate <= until);

            var back = new PostingsDataViewManager();
            back.SetDataView(manager.GetDataView());

            Assert.Equal(new[] { "docDate>=" + from, "docDate<=" + until }, back.FilterFields.Select(f => f.ToString()));
        }

        public static TheoryData<Expression<Func<PartyDataView, bool>>, FilterOperation, object> Expressions()
        {
            int limit = 5;
            return new TheoryData<Expression<Func<PartyDataView, bool>>, FilterOperation, object>
            {
                { p => p.name != "X", FilterOperation.notEquals, "X" },
                { p => p.partyNum < limit, FilterOperation.lessThan, 5 },
                { p => 100 <= p.partyNum, FilterOperation.greaterThanEquals, 100 },
                { p => 100 > p.partyNum, FilterOperation.lessThan, 100 },
                { p => limit < p.partyNum, FilterOperation.greaterThan, 5 },
            };
        }

        [Theory]
        [MemberData(nameof(Expressions))]
        public void FilterExpression_GivesOperationAndValue(Expression<Func<PartyDataView, bool>> filter, FilterOperation operation, object value)
        {
            var manager = new PartyDataViewManager();
            manager.Filter(filter);

            FilterField f = Assert.Single(manager.FilterFields);
            Assert.Equal(operation, f.Operation);
            Assert.Equal(value, f.Value);
        }

        [Theory]
        [InlineData("select", "nosuchField", "Can't map field")]
        [InlineData("select", "debtorFreeCode", "unselectable")]
        [InlineData("order", "partyID", "unorderable")]
        [InlineData("filter", "countryFID", "unfilterable")]
        public void FieldThatTheDataViewDoesNotOffer_IsRefused(string use, string field, string message)
        {
            var manager = new PartyDataViewManager();
            Action act = () =>
            {
                if (use == "select") manager.SelectField(field);
                else if (use == "order") manager.Order(field, true);
                else manager.Filter(new FilterField { Name = field, Operation = FilterOperation.equals, Value = 1 });
            };
            Assert.Contains(message, Assert.Throws<ArgumentException>(act).Message);
        }

        [Fact]
        public void MapData_ReadsServerRows_NullsBecomeDefaults()
        {
            var dt = new DataTable("Party");
            dt.Columns.Add("partyid", typeof(int));
            dt.Columns.Add("partynum", typeof(int));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("city", typeof(string));
            dt.Rows.Add(3, DBNull.Value, "Muster AG", DBNull.Value);

            var party = Assert.Single(new PartyDataViewManager().MapData(dt));
            Assert.Equal(3, party.partyID);
            Assert.Equal(-1, party.partyNum);
            Assert.Equal("Muster AG", party.name);
            Assert.Equal(string.Empty, party.city);

            // Kreditorenrechnung: das Änderungsdatum kommt als Datum an
            var changed = new DateTime(2026, 2, 3, 10, 30, 0);
            var invoices = new DataTable("Invoice");
            invoices.Columns.Add("modifydate", typeof(DateTime));
            invoices.Rows.Add(changed);
            Assert.Equal(changed, Assert.Single(new PayablesDataViewManager().MapData(invoices)).modifyDate);
        }

        // Datumsfilter mit mehreren gewaehlten Tagen: jeder Tag ist eine Alternative
        [Fact]
        public void DateFilterWithSeveralDays_MatchesEachDay()
        {
            var dv = new TzDataViewPosting();
            dv[TzPostingDataView.docDate].CriteriaField.MultipleValues = new object[] { "02.03.2026", "05.03.2026" };
            var criteria = new TzCriteria();
            dv.SetCriteriaField(criteria, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31));

            string docDate = dv[TzPostingDataView.docDate].TableEnum.ToString();
            string day1 = docDate + " >= '" + new DateTime(2026, 3, 2) + "' AND " + docDate + " < '" + new DateTime(2026, 3, 3) + "'";
            string day2 = docDate + " >= '" + new DateTime(2026, 3, 5) + "' AND " + docDate + " < '" + new DateTime(2026, 3, 6) + "'";
            string where = string.Join(" ", criteria.ToString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.StartsWith("WHERE ((" + day1 + ") OR (" + day2 + ")) AND ", where);
        }
    }
}
