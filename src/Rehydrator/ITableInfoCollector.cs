/*
 * Write-only sink through which parsers record a rehydrated table's settings: start address, firm,
 * trading-system and book types, books, fields, report options, currency and worksheet placement.
 * No member has a getter, so a parser can record values but never read them back;
 * TableInfoCollectorDelayed wraps one to queue the writes.
 */
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Talrotro.Util.Report;

using talrotro.dataservices.tsapi;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    public interface ITableInfoCollector
    {
        ExcelAddress StartAddress { set; }

        string SelectedFirm { set; }

        string SelectedTsType { set; }

        string SelectedBookType { set; }

        /// <summary>
        /// Called once per book; ReportParser passes each split piece, empty ones included.
        /// </summary>
        void AddBook(string book);

        void AddField(IField field);

        ReportValueType ShowPositionBy { set; }

        bool DisplayInThousands { set; }

        bool SecondRisk { set; }

        bool IncludeCashPosition { set; }

        SecurityFilter SecurityFilterValue { set; }

        SecurityNameFormat SecurityNameFormatValue { set; }

        Currency Currency { set; }

        string FirstBookAddress { set; }

        bool NewWorksheet { set; }

        ExcelAddress ExistingAddress { set; }

        /// <summary>
        /// This and the next two are written by TableParser.SetExcelSpecificInfo after a table is
        /// parsed.
        /// </summary>
        void SetNavigationNext(string value);

        void SetOriginCell(ExcelAddress address);

        void SetCurrentRegion(ExcelAddress currentRegion);
    }
}
