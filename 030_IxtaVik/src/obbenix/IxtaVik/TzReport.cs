/*
 * Attribute describing a report: its type, group, settings type, the data views it applies to, and
 * four switches. Every constructor stores the data views as a fresh list. A single view is wrapped
 * in a one-element list, and omitting the view means TzDataViewEnum.NONE. The settings type is
 * None when it is not given. Only the eight-argument constructor sets the switches; the others
 * keep HasDataMember, ShowCustomFilterOverFY and CanEditCustomFilter true and ExportableFilter
 * false.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik
{
    public class TzReportAttribute : Attribute
    {
        public readonly TzReportType Type;
        public readonly TzReportGroup Group;
        public readonly TzReportSettingsType ReportSettingsType;
        public readonly List<TzDataViewEnum> DataViewTypes;
        /// <summary>
        /// These field initializers run before any constructor body, so they are the defaults for
        /// every constructor that does not assign the switches.
        /// </summary>
        public readonly bool HasDataMember =  true;
        public readonly bool ShowCustomFilterOverFY = true;
        public readonly bool CanEditCustomFilter = true;

        public readonly bool ExportableFilter = false;

        public TzReportAttribute(TzReportType reportType, TzReportGroup reportGroup, TzDataViewEnum dataViewType, TzReportSettingsType reportSettingsType)
        {
            Type = reportType;
            Group = reportGroup;
            ReportSettingsType = reportSettingsType;
            // A single view still becomes a list, so readers of DataViewTypes handle one-view and
            // multi-view reports in the same way.
            this.DataViewTypes = new List<TzDataViewEnum>(new TzDataViewEnum[] { dataViewType });
        }

        public TzReportAttribute(TzReportType reportType, TzReportGroup reportGroup, TzDataViewEnum dataViewType, TzReportSettingsType reportSettingsType,
            
            bool hasDataMemeber, bool showCustomFilterOverFY, bool canEditCustomFilter, bool exportableFilter)
        {
            Type = reportType;
            Group = reportGroup;
            ReportSettingsType = reportSettingsType;
            this.DataViewTypes = new List<TzDataViewEnum>(new TzDataViewEnum[] { dataViewType });
            HasDataMember = hasDataMemeber;
            ShowCustomFilterOverFY = showCustomFilterOverFY;
            CanEditCustomFilter = canEditCustomFilter;
            ExportableFilter = exportableFilter;
        }

        public TzReportAttribute(TzReportType reportType, TzReportGroup reportGroup, TzDataViewEnum[] dataViewTypes, TzReportSettingsType reportSettingsType)
        {
            Type = reportType;
            Group = reportGroup;
            ReportSettingsType = reportSettingsType;
            // The List constructor copies the array, so later changes to the passed array do not
            // reach DataViewTypes.
            this.DataViewTypes = new List<TzDataViewEnum>(dataViewTypes);
        }

        public TzReportAttribute(TzReportType reportType, TzReportGroup reportGroup, TzDataViewEnum dataViewType)
        {
            Type = reportType;
            Group = reportGroup;
            ReportSettingsType = TzReportSettingsType.None;
            this.DataViewTypes = new List<TzDataViewEnum>(new TzDataViewEnum[] { dataViewType });
        }

        public TzReportAttribute(TzReportType reportType, TzReportGroup reportGroup)
        {
            Type = reportType;
            Group = reportGroup;
            ReportSettingsType = TzReportSettingsType.None;
            // With neither view nor settings type given, the report is tied to the NONE view and
            // has no settings type.
            this.DataViewTypes = new List<TzDataViewEnum>(new TzDataViewEnum[] { TzDataViewEnum.NONE });
        }
    }
}
