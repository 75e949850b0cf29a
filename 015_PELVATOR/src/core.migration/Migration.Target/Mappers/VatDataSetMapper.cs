/*
 * Converts the model's VAT periods into six target tables: periods, rates, VAT codes, VAT groups,
 * period-to-group links, and group details listing the VAT codes under each link. Map visits each
 * period, writes its row and one row per rate, and writes each VAT code only once even when
 * several rates or periods use it. Groups are then handled per period by MapVatGroups, and all six
 * tables are exported to the context's DataSet at the end.
 */
using System;
using System.Collections.Generic;
using IxtaVik;
using System.Linq;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;
using Obbenix.Core.Migration.Target.Mappers;

namespace Obbenix.Core.Migration.Mappers
{
    public class VatDataSetMapper: IDataSetMapper
    {
        public void Map(MappingContext mappingContext)
        {
            var vatRates = new TzDataTable(TzTable.TB_VAT_RATE);
            var vats = new TzDataTable(TzTable.TB_VAT);
            var vatPeriods = new TzDataTable(TzTable.TB_VAT_PERIOD);
            var vatGroups = new TzDataTable(TzTable.TB_VAT_GROUP);
            var vatPeriodGroups = new TzDataTable(TzTable.TB_VAT_PERIOD_GROUP);
            var vatGroupDetails = new TzDataTable(TzTable.TB_VAT_GROUP_DETAIL);
            // Tracks the VAT codes already written, using Model.Vat equality. Example: two periods
            // that each have a rate for the same code give two rate rows but a single VAT row.
            var mappedVats = new HashSet<Model.Vat>();
            foreach (var vatPeriod in mappingContext.Model.VatPeriods)
            {
                vatPeriods.Rows.Add(MapVatPeriod(vatPeriod, mappingContext.IdentityManager));
                foreach (var vatRate in vatPeriod.VatRates)
                {
                    vatRates.Rows.Add(MapVatRate(vatRate, vatPeriod, mappingContext.IdentityManager));
                    if (!mappedVats.Contains(vatRate.Vat))
                    {
                        vats.Rows.Add(MapVat(vatRate.Vat, mappingContext.IdentityManager));
                        mappedVats.Add(vatRate.Vat);
                    }
                }
                // Runs inside the period loop after that period's rates, so every period gets its
                // own group links.
                MapVatGroups(vatPeriod, vatPeriodGroups, vatGroups, vatGroupDetails, mappingContext.IdentityManager);
            }

            vatRates.ExportPrimaryToDataSet(mappingContext.DataSet);
            vats.ExportPrimaryToDataSet(mappingContext.DataSet);
            vatPeriods.ExportPrimaryToDataSet(mappingContext.DataSet);
            vatPeriodGroups.ExportPrimaryToDataSet(mappingContext.DataSet);
            vatGroups.ExportPrimaryToDataSet(mappingContext.DataSet);
            vatGroupDetails.ExportPrimaryToDataSet(mappingContext.DataSet);
        }

        /// <summary>
        /// A group row is written only when the identity manager reports the group as new;
        /// otherwise only its Guid is fetched. Either way, a link row is added for this period,
        /// plus one detail row per VAT code in the group. So a group used in two periods gets two
        /// links and two sets of details.
        /// </summary>
        private void MapVatGroups(VatPeriod vatPeriod, TzDataTable dtVatPeriodGroup, TzDataTable dtVatGroup, TzDataTable dtVatGroupDetails, IIdentityManager identityManager)
        {
            foreach (var vatGroup in vatPeriod.VatGroups)
            {
                Guid guid;
                if (identityManager.IsNew(vatGroup))
                {
                    var rowGroup = dtVatGroup.AddNewRow();
                    rowGroup.Guid = guid = identityManager.GetGuidId(vatGroup);
                    rowGroup[TzVATGroupFilter.BarCode].Value = vatGroup.Code;
                }
                else
                {
                    guid = identityManager.GetGuidId(vatGroup);
                }
                var rowVatGroup = dtVatPeriodGroup.AddNewRow();
                // The link row's integer ID is requested for the row object itself. It must be set
                // before the detail rows below copy it into VATPeriodGroupID.
                rowVatGroup.ID = identityManager.GetIntId(rowVatGroup);
                rowVatGroup[TzVATPeriodGroupFilter.VATPeriodID].Value = identityManager.GetIntId(vatPeriod);
                rowVatGroup[TzVATPeriodGroupFilter.VATGroupGUID].Value = guid;
                foreach (var vat in vatGroup.Vats)
                {
                    var rowDetail = dtVatGroupDetails.AddNewRow();
                    // Each detail row likewise gets its ID by passing the row object itself to the
                    // identity manager.
                    rowDetail.ID = identityManager.GetIntId(rowDetail);
                    rowDetail[TzVATGroupDetailFilter.VATID].Value = identityManager.GetIntId(vat);
                    rowDetail[TzVATGroupDetailFilter.VATPeriodGroupID].Value = rowVatGroup.ID;
                }
            }
        }

        private TzDataRow MapVatPeriod(VatPeriod vatPeriod, IIdentityManager identityManager)
        {
            var row = new TzDataRow(TzTable.TB_VAT_PERIOD)
            {
                ID = identityManager.GetIntId(vatPeriod)
            };
            row[TzVATPeriodFilter.DateFrom].Value = vatPeriod.DateFrom;
            return row;
        }

        private TzDataRow MapVat(Model.Vat vat, IIdentityManager identityManager)
        {
            var row = new TzDataRow(TzTable.TB_VAT)
            {
                ID = identityManager.GetIntId(vat)
            };
            row[TzVATFilter.BarCode].Value = vat.Code;
            row[TzVATFilter.Name].Value = vat.Description;
            row[TzVATFilter.VATType].Value = vat.IsInclusive;
            return row;
        }

        /// <summary>
        /// A rate row links to its period and VAT code through the same integer ids that
        /// MapVatPeriod and MapVat use as those rows' IDs.
        /// </summary>
        private TzDataRow MapVatRate(VatRate vatRate, VatPeriod vatPeriod, IIdentityManager identityManager)
        {
            var row = new TzDataRow(TzTable.TB_VAT_RATE)
            {
                ID = identityManager.GetIntId(vatRate)
            };
            row[TzVATRateFilter.VATPeriodID].Value = identityManager.GetIntId(vatPeriod);
            row[TzVATRateFilter.VATID].Value = identityManager.GetIntId(vatRate.Vat);
            row[TzVATRateFilter.AccountID].Value = identityManager.GetIntId(vatRate.Account);
            row[TzVATRateFilter.InputTax].Value = vatRate.IsInputTax;
            row[TzVATRateFilter.Quote].Value = vatRate.Quote;
            row[TzVATRateFilter.Rate].Value = vatRate.Rate;
            return row;
        }
    }
}
