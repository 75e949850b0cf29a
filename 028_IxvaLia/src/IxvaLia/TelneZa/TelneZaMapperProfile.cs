/*
 * Registers two-way AutoMapper conversions between the NorteNix.Models types and the DradaVel and
 * IxtaVik.DataView types, covering clients, bookkeeping records, master data, reports and data
 * views. Most pairs rely on AutoMapper's name-based member matching. Where a collection or nested
 * object needs special handling, the member is ignored and an AfterMap callback fills it through
 * the static Mapper, element by element or onto the existing nested object, so those callbacks
 * depend on the static Mapper already holding this profile's maps. Account-statement report
 * filters turn a list of account ranges into two serialised code strings and back through the two
 * SetAccountRanges overloads.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using NorteNix.Models;
using IxvaLia.TelneZa.Helpers;
using DradaVel;
using IxtaVik;
using IxtaVik.DataView;

namespace IxvaLia.TelneZa
{
    /// <summary>
    /// Every map is declared in the constructor, so the maps exist once AutoMapper builds its
    /// configuration from this profile.
    /// </summary>
    public class TelneZaMapperProfile : Profile 
    {
        /// <summary>
        /// Reports the name AutoMapper registers this profile under, which is a fixed string and
        /// not the class name.
        /// </summary>
        public override string ProfileName
        {
            get { return "DradaVelMapperProfile"; }
        }

        public TelneZaMapperProfile()
        {
            // The model's guid is ignored by the name-based mapping and copied from GUID
            // afterwards, so the value comes only from the upper-case GUID member.
            CreateMap<DradaVel.Client, NorteNix.Models.Client>()
                .ForMember(x => x.guid, opt => { opt.Ignore(); })
                .AfterMap((src, dst) =>
                {
                    dst.guid = src.GUID;
                })
                ;
            // Both GUID spellings and both period collections are ignored here and set in the
            // AfterMap below, so the default mapping cannot populate them first.
            CreateMap<NorteNix.Models.Client, DradaVel.Client>()
                .ForMember(x => x.Guid, opt => { opt.Ignore(); })
                .ForMember(x => x.GUID, opt => { opt.Ignore(); })
                .ForMember(x => x.FiscalYears, opt => { opt.Ignore(); })
                .ForMember(x => x.VatPeriods, opt => { opt.Ignore(); })
                .AfterMap((src, dst) =>
                {
                    // Add is called on the destination's own collections, so FiscalYears and
                    // VatPeriods must already be created by the DradaVel.Client constructor, and
                    // src.fiscalYears and src.vatPeriods must not be null or the foreach throws.
                    foreach (var el in src.fiscalYears) dst.FiscalYears.Add(Mapper.Map<NorteNix.Models.FiscalYear, DradaVel.FiscalYear>(el));
                    foreach (var el in src.vatPeriods) dst.VatPeriods.Add(Mapper.Map<NorteNix.Models.VATPeriod, DradaVel.VATPeriod>(el));
                    // Only GUID is assigned from guid; the ignored Guid member is left at whatever
                    // the destination constructor gives it.
                    dst.GUID = src.guid;
                })
                ;

            // The element maps below let the nested Mapper.Map calls in the collection callbacks
            // resolve each item.
            CreateMap<NorteNix.Models.FiscalYear, DradaVel.FiscalYear>();
            CreateMap<DradaVel.FiscalYear, NorteNix.Models.FiscalYear>();
            CreateMap<NorteNix.Models.VATPeriod, DradaVel.VATPeriod>();
            CreateMap<DradaVel.VATPeriod, NorteNix.Models.VATPeriod>();
            CreateMap<NorteNix.Models.Defaults, DradaVel.Defaults>();
            CreateMap<DradaVel.Defaults, NorteNix.Models.Defaults>();
            CreateMap<DradaVel.Transaction, NorteNix.Models.Transaction>();
            CreateMap<NorteNix.Models.Transaction, DradaVel.Transaction>()
                .ForMember(m => m.Postings, o => o.Ignore())
                 .AfterMap((src, dst) =>
                 {
                     foreach (var el in src.postings) dst.Postings.Add(Mapper.Map<NorteNix.Models.Posting, DradaVel.Posting>(el));
                 })
                ;
            CreateMap<NorteNix.Models.Posting, DradaVel.Posting>();
            CreateMap<DradaVel.Posting, NorteNix.Models.Posting>();
            // budget takes its value from DefaultBudget because the member names differ between
            // the two tree types.
            CreateMap<DradaVel.COATreeView, NorteNix.Models.COATreeView>()
                .ForMember(d => d.budget, o => { o.MapFrom(s => s.DefaultBudget); })
                .AfterMap((src, dst) =>
                {
                    // Each child node is mapped by the same map, so the whole subtree is converted
                    // recursively; recursion stops at nodes whose Nodes collection is empty.
                    foreach (var item in src.Nodes)
                        dst.children.Add(Mapper.Map<DradaVel.COATreeView, NorteNix.Models.COATreeView>(item));
                })
                ;
            // The reverse tree map walks children the same way, appending each converted subtree
            // to the existing Nodes collection.
            CreateMap<NorteNix.Models.COATreeView, DradaVel.COATreeView>()
                .AfterMap((src, dst) => {
                    foreach (var item in src.children)
                        dst.Nodes.Add(Mapper.Map<NorteNix.Models.COATreeView, DradaVel.COATreeView>(item));
                });
            CreateMap<NorteNix.Models.COA, DradaVel.COA>();
            CreateMap<DradaVel.COA, NorteNix.Models.COA>();
            CreateMap<NorteNix.Models.COAView, DradaVel.COAView>();
            CreateMap<DradaVel.COAView, NorteNix.Models.COAView>();
            CreateMap<NorteNix.Models.AccountArea, DradaVel.AccountArea>();
            CreateMap<DradaVel.AccountArea, NorteNix.Models.AccountArea>();
            CreateMap<NorteNix.Models.Account, DradaVel.Account>();
            CreateMap<DradaVel.Account, NorteNix.Models.Account>();
            CreateMap<NorteNix.Models.VAT, DradaVel.VAT>();
            CreateMap<DradaVel.VAT, NorteNix.Models.VAT>();
            CreateMap<NorteNix.Models.NumRange, DradaVel.NumRange>();
            CreateMap<DradaVel.NumRange, NorteNix.Models.NumRange>();
            CreateMap<DradaVel.CostCenter, NorteNix.Models.CostCenter>()
                .ForMember(m => m.methods, o => o.Ignore())
                .AfterMap((src, dst) =>
                {
                    foreach (var el in src.Methods) dst.methods.Add(Mapper.Map<DradaVel.CostCenterMethod, NorteNix.Models.CostCenterMethod>(el));
                })
                ;
            CreateMap<NorteNix.Models.CostCenter, DradaVel.CostCenter>()
                .ForMember(m => m.Methods, o => o.Ignore())
                .AfterMap((src, dst) =>
                {
                    foreach (var el in src.methods) dst.Methods.Add(Mapper.Map<NorteNix.Models.CostCenterMethod, DradaVel.CostCenterMethod>(el));
                })
            ;
            CreateMap<NorteNix.Models.CostCenterMethod, DradaVel.CostCenterMethod>();
            CreateMap<DradaVel.CostCenterMethod, NorteNix.Models.CostCenterMethod>();
            // The DradaVel Id is produced by UrlHelper.FromEncodedBase64 of the model id, so the
            // model side holds the id in encoded form.
            CreateMap<NorteNix.Models.Document, DradaVel.Document>()
                .ForMember(x => x.Id, m => m.MapFrom(d => UrlHelper.FromEncodedBase64(d.id)))
            ;
            // The reverse direction encodes Id with UrlHelper.ToEncodedBase64, pairing with the
            // decode above.
            CreateMap<DradaVel.Document, NorteNix.Models.Document>()
                .ForMember(x => x.id, m => m.MapFrom(d => UrlHelper.ToEncodedBase64(d.Id)))
            ;
            // Daily rates are copied one by one in the callback; the reverse map below relies on
            // default collection mapping instead.
            CreateMap<NorteNix.Models.Currency, DradaVel.Currency>()
                .ForMember(c => c.DailyRates, opt => opt.Ignore())
                .AfterMap((src, dst) => {
                    foreach (var r in src.dailyRates)
                        dst.DailyRates.Add(Mapper.Map<NorteNix.Models.CurrencyRate, DradaVel.CurrencyRate>(r));
                });
            CreateMap<DradaVel.Currency, NorteNix.Models.Currency>();
            CreateMap<NorteNix.Models.CurrencyRate, DradaVel.CurrencyRate>();
            CreateMap<DradaVel.CurrencyRate, NorteNix.Models.CurrencyRate>();
            CreateMap<NorteNix.Models.PayTerm, DradaVel.PayTerm>()
                .ForMember(m => m.Details, opt => opt.Ignore())
                .AfterMap((src, dst) => {
                    foreach (var r in src.details)
                        dst.Details.Add(Mapper.Map<NorteNix.Models.PayTermDetail, DradaVel.PayTermDetail>(r));
                })
                ;
            CreateMap<DradaVel.PayTerm, NorteNix.Models.PayTerm>();
            CreateMap<NorteNix.Models.PayTermDetail, DradaVel.PayTermDetail>();
            CreateMap<DradaVel.PayTermDetail, NorteNix.Models.PayTermDetail>();
            CreateMap<NorteNix.Models.PayMethod, DradaVel.PayMethod>();
            CreateMap<DradaVel.PayMethod, NorteNix.Models.PayMethod>();
            CreateMap<NorteNix.Models.Person, DradaVel.Person>();
            CreateMap<DradaVel.Person, NorteNix.Models.Person>();
            // PayMethods is ignored and rebuilt in the callback by appending each mapped PayMethod
            // to the destination's existing list.
            CreateMap<NorteNix.Models.Debtor, DradaVel.Debtor>()
                .ForMember(m => m.PayMethods, o => o.Ignore())
                .AfterMap((src, dst) =>
                {
                    // Mapping onto dst.Person updates the person object the destination already
                    // holds instead of replacing the reference, so dst.Person must not be null.
                    AutoMapper.Mapper.Map(src.person, dst.Person);
                    foreach (var r in src.payMethods)
                        dst.PayMethods.Add(Mapper.Map<NorteNix.Models.PayMethod, DradaVel.PayMethod>(r));
                })
                ;
            CreateMap<DradaVel.Debtor, NorteNix.Models.Debtor>();
            CreateMap<NorteNix.Models.Creditor, DradaVel.Creditor>()
                .ForMember(m => m.PayMethods, o => o.Ignore())
                .AfterMap((src, dst) =>
                {
                    AutoMapper.Mapper.Map(src.person, dst.Person);
                    foreach (var r in src.payMethods)
                        dst.PayMethods.Add(Mapper.Map<NorteNix.Models.PayMethod, DradaVel.PayMethod>(r));
                })
                ;
            CreateMap<DradaVel.Creditor, NorteNix.Models.Creditor>();
            // Person, debtor and creditor are each mapped again onto the destination's existing
            // nested objects after the member-by-member mapping has run.
            CreateMap<NorteNix.Models.Party, DradaVel.Party>()
                .AfterMap((src, dst) => {
                    AutoMapper.Mapper.Map(src.person, dst.Person);
                    AutoMapper.Mapper.Map(src.debtor, dst.Debtor);
                    AutoMapper.Mapper.Map(src.creditor, dst.Creditor);
                })
                ;
            CreateMap<DradaVel.Party, NorteNix.Models.Party>();
            // Payment postings are appended one by one, then the transaction is written into the
            // Transaction object the destination already holds.
            CreateMap<NorteNix.Models.Invoice, DradaVel.Invoice>()
                .ForMember(m => m.PaymentPostings, opt => opt.Ignore())
                .AfterMap((src, dst) =>
                {
                    foreach (var r in src.paymentPostings) dst.PaymentPostings.Add(Mapper.Map<NorteNix.Models.Posting, DradaVel.Posting>(r));
                    Mapper.Map(src.transaction, dst.Transaction);
                })
                ;
            CreateMap<DradaVel.Invoice, NorteNix.Models.Invoice>();
            CreateMap<NorteNix.Models.PaymentDetail, DradaVel.PaymentDetail>();
            CreateMap<DradaVel.PaymentDetail, NorteNix.Models.PaymentDetail>();
            // Transaction and PaymentDetails are ignored so that only the callback fills them: the
            // transaction onto the existing object, the details appended element by element.
            CreateMap<NorteNix.Models.Payment, DradaVel.Payment>()
                .ForMember(x => x.Transaction, opt => opt.Ignore())
                .ForMember(x => x.PaymentDetails, opt => opt.Ignore())
                .AfterMap((src, dst) =>  {
                    Mapper.Map(src.transaction, dst.Transaction);
                    foreach (var r in src.paymentDetails)
                        dst.PaymentDetails.Add(Mapper.Map<NorteNix.Models.PaymentDetail, DradaVel.PaymentDetail>(r));
                })
                ;
            CreateMap<DradaVel.Payment, NorteNix.Models.Payment>();
            CreateMap<NorteNix.Models.Report, DradaVel.Report>();
            CreateMap<DradaVel.Report, NorteNix.Models.Report>()
                .AfterMap((src, dst) => {
                    // group is not a member of the DradaVel report; it is derived by casting Type
                    // to TzReportType, looking up its group and casting the result back to int.
                    dst.group = (int) TzReportUtils.GetReportGroup((TzReportType)src.Type);
                });
            CreateMap<NorteNix.Models.ReportFilter, DradaVel.ReportFilter>();
            CreateMap<DradaVel.ReportFilter, NorteNix.Models.ReportFilter>();
            CreateMap<NorteNix.Models.COABasedReportFilter, DradaVel.COABasedReportFilter>();
            CreateMap<DradaVel.COABasedReportFilter, NorteNix.Models.COABasedReportFilter>();
            CreateMap<NorteNix.Models.COAGenericReportFilter, DradaVel.COAGenericReportFilter>();
            CreateMap<DradaVel.COAGenericReportFilter, NorteNix.Models.COAGenericReportFilter>();
            // Each account-statement filter map calls SetAccountRanges; which overload runs is
            // chosen at compile time from the lambda's source and destination types, so derived
            // model filters must inherit AccountStatementBaseReportFilter and DradaVel filters
            // must implement IAccountStatementBaseReportFilter.
            CreateMap<NorteNix.Models.AccountStatementBaseReportFilter, DradaVel.AccountStatementBaseReportFilter>()
                .AfterMap((src, dst) => SetAccountRanges(src, dst));
            CreateMap<DradaVel.AccountStatementBaseReportFilter, NorteNix.Models.AccountStatementBaseReportFilter>()
                .AfterMap((src, dst) => SetAccountRanges(src, dst));

            CreateMap<NorteNix.Models.AccountStatementReportFilter, DradaVel.AccountStatementReportFilter>()
                .AfterMap((src, dst) => SetAccountRanges(src, dst));
            CreateMap<DradaVel.AccountStatementReportFilter, NorteNix.Models.AccountStatementReportFilter>()
                .AfterMap((src, dst) => SetAccountRanges(src, dst));

            CreateMap<NorteNix.Models.AccountStatementCostCenterReportFilter, DradaVel.AccountStatementCostCenterReportFilter>()
                .AfterMap((src, dst) => SetAccountRanges(src, dst));
            CreateMap<DradaVel.AccountStatementCostCenterReportFilter, NorteNix.Models.AccountStatementCostCenterReportFilter>()
                .AfterMap((src, dst) => SetAccountRanges(src, dst));
            
            CreateMap<NorteNix.Models.AccountStatementBudgetReportFilter, DradaVel.AccountStatementBudgetReportFilter>()
                .AfterMap((src, dst) => SetAccountRanges(src, dst));
            CreateMap<DradaVel.AccountStatementBudgetReportFilter, NorteNix.Models.AccountStatementBudgetReportFilter>()
                .AfterMap((src, dst) => SetAccountRanges(src, dst));

            CreateMap<NorteNix.Models.VATControlReportFilter, DradaVel.VATControlReportFilter>();
            CreateMap<DradaVel.VATControlReportFilter, NorteNix.Models.VATControlReportFilter>();
            CreateMap<NorteNix.Models.VATOfficialReportFilter, DradaVel.VATOfficialReportFilter>();
            CreateMap<DradaVel.VATOfficialReportFilter, NorteNix.Models.VATOfficialReportFilter>();
            CreateMap<NorteNix.Models.TransactionListReportFilter, DradaVel.TransactionListReportFilter>();
            CreateMap<DradaVel.TransactionListReportFilter, NorteNix.Models.TransactionListReportFilter>();
            CreateMap<NorteNix.Models.RepLanguage, DradaVel.RepLanguage>();
            CreateMap<DradaVel.RepLanguage, NorteNix.Models.RepLanguage>();
            CreateMap<NorteNix.Models.ReportJob, DradaVel.ReportJob>();
            CreateMap<DradaVel.ReportJob, NorteNix.Models.ReportJob>();

            CreateMap<NorteNix.Models.SelectField, IxtaVik.DataView.SelectField>();
            CreateMap<IxtaVik.DataView.SelectField, NorteNix.Models.SelectField>();
            // The ascending flag is mapped explicitly because its name differs between the two
            // OrderField types.
            CreateMap<NorteNix.Models.OrderField, IxtaVik.DataView.OrderField>()
                .ForMember((dest) => dest.IsAscending, opt => opt.MapFrom((o) => o.isAsc));
            CreateMap<IxtaVik.DataView.OrderField, NorteNix.Models.OrderField>()
                .ForMember((dest) => dest.isAsc, opt => opt.MapFrom((o) => o.IsAscending));
            // The filter operation is computed by resolver classes in both directions instead of
            // by name matching.
            CreateMap<NorteNix.Models.FilterField, IxtaVik.DataView.FilterField>()
                .ForMember(dest => dest.Operation, opt => opt.MapFrom<DataViewOperationResolver>());
            CreateMap<IxtaVik.DataView.FilterField, NorteNix.Models.FilterField>()
                .ForMember(dest => dest.operation, opt => opt.MapFrom<ModelOperationResolver>());

            // The non-generic CreateMap overload is used because an open generic type such as
            // PostingsDataViewManagerBase<> cannot appear as a generic type argument.
            CreateMap(typeof(NorteNix.Models.DataView), typeof(PostingsDataViewManagerBase<>));
            CreateMap(typeof(NorteNix.Models.DataView), typeof(PostingsDataViewManager));
            CreateMap(typeof(IxtaVik.DataView.PostingsDataViewManager), typeof(NorteNix.Models.DataView));

            CreateMap<NorteNix.Models.UserAccount, DradaVel.UserAccount>();
            CreateMap<DradaVel.UserAccount, NorteNix.Models.UserAccount>();
            CreateMap<NorteNix.Models.BalancePosting, DradaVel.BalancePosting>();
            CreateMap<DradaVel.BalancePosting, NorteNix.Models.BalancePosting>()
                .AfterMap((src, dest) => {
                    // Default mapping yields a collection even when the source has none, so an
                    // empty one is replaced by null; for example a posting with zero contra
                    // postings ends with contraPostings null, while one with two keeps both.
                    dest.contraPostings = dest.contraPostings.Any() ? dest.contraPostings : null;
                });
            CreateMap<NorteNix.Models.Interest, DradaVel.Interest>();
            CreateMap<DradaVel.Interest, NorteNix.Models.Interest>();
            CreateMap<NorteNix.Models.Partner, DradaVel.Partner>();
            CreateMap<DradaVel.Partner, NorteNix.Models.Partner>();
            CreateMap<NorteNix.Models.Depreciation, DradaVel.Depreciation>();
            CreateMap<DradaVel.Depreciation, NorteNix.Models.Depreciation>();

            CreateMap<NorteNix.Models.Bank, DradaVel.Bank>();
            CreateMap<DradaVel.Bank, NorteNix.Models.Bank>();
            CreateMap<NorteNix.Models.Country, DradaVel.Country>();
            CreateMap<DradaVel.Country, NorteNix.Models.Country>();
            CreateMap<NorteNix.Models.Language, DradaVel.Language>();
            CreateMap<DradaVel.Language, NorteNix.Models.Language>();
            CreateMap<NorteNix.Models.Budget, DradaVel.Budget>();
            CreateMap<DradaVel.Budget, NorteNix.Models.Budget>();
            CreateMap<NorteNix.Models.PayType, DradaVel.PayType>();
            CreateMap<DradaVel.PayType, NorteNix.Models.PayType>();
            CreateMap<NorteNix.Models.BankAccount, DradaVel.BankAccount>();
            CreateMap<DradaVel.BankAccount, NorteNix.Models.BankAccount>();

            // One FrTreeView source type maps to both MisFormula and MisGroup, and neither has a
            // reverse map.
            CreateMap<DradaVel.FrTreeView, NorteNix.Models.MisFormula>();
            CreateMap<DradaVel.FrTreeView, NorteNix.Models.MisGroup>();
        }

        /// <summary>
        /// Rebuilds the model's account ranges from the two serialised code lists held by the
        /// DradaVel filter.
        /// </summary>
        private void SetAccountRanges(
            DradaVel.IAccountStatementBaseReportFilter src, 
            NorteNix.Models.AccountStatementBaseReportFilter trgt)
        {
            // A fresh empty list is assigned first, so even when both codes are blank the result
            // is an empty list, not null.
            trgt.accountRanges = new List<NorteNix.Models.AccountRange>();
            if (string.IsNullOrWhiteSpace(src.AccCodeFrom) && string.IsNullOrWhiteSpace((src.AccCodeTo)))
                return;
            var codesFrom = TzUtils.DeserializeStrings(src.AccCodeFrom);
            var codesTo = TzUtils.DeserializeStrings(src.AccCodeTo);
            // Ranges are paired by index up to the shorter list; for example codes from
            // "1000","2000" and codes to "1999" give one range 1000 to 1999 and the unmatched
            // "2000" is dropped.
            for (int i = 0; i < Math.Min(codesFrom.Length, codesTo.Length); i++)
            {
                trgt.accountRanges.Add(new NorteNix.Models.AccountRange() { codeFrom = codesFrom[i], codeTo = codesTo[i] });
            }
        }

        /// <summary>
        /// Flattens the model's ranges into two parallel serialised strings, the starts in
        /// AccCodeFrom and the ends in AccCodeTo, keeping the same order so index i of each still
        /// forms one range.
        /// </summary>
        private void SetAccountRanges(
            NorteNix.Models.AccountStatementBaseReportFilter src, 
            DradaVel.IAccountStatementBaseReportFilter trgt)
        {
            // src.accountRanges must not be null, since Select is called on it directly.
            trgt.AccCodeFrom = TzUtils.SerializeStrings(src.accountRanges.Select(r => r.codeFrom).ToArray());
            trgt.AccCodeTo = TzUtils.SerializeStrings(src.accountRanges.Select(r => r.codeTo).ToArray());
        }
    }
}
