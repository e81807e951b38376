// Stand-in for the maker's data types: talrotro.dataservices.tsapi's enums, Talrotro.Util.Api.DataTypes
// (IField, Currency, CurrencyTable), Talrotro.OfficeTools.DataModel (FieldList, IReorder, MnemonicOnlyField)
// and Talrotro.OfficeTools.Function.Metadata. Written from how the wizard calls them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Talrotro.Util.Api.DataTypes;

namespace talrotro.dataservices.tsapi
{
    /// <summary>
    /// Entity (book) types; the number is the code the trading-system service takes. Each type has
    /// two spellings of one value.
    /// </summary>
    public enum EntityType
    {
        Trader = 1, TRADER = 1,
        Department = 2, DEPARTMENT = 2,
        FirmwideMacro = 3, FIRMWIDE_MACRO = 3,
        UserDefinedMacro = 4, USER_DEFINED_MACRO = 4,
        Group = 5, GROUP = 5,
        Account = 6, ACCOUNT = 6,
        PrimeBroker = 7, PRIME_BROKER = 7,
        Strategy = 8, STRATEGY = 8,
    }

    /// <summary>How positions are shown: the page's, the formula's and the service's spellings.</summary>
    public enum ReportValueType
    {
        Cash = 0, CASH = 0, REPORT_VTYPE_CASH = 0,
        NumberOfContracts = 1, NUMBER_OF_CONTRACTS = 1, REPORT_VTYPE_NOTIONAL = 1,
    }

    /// <summary>Which securities a report lists.</summary>
    public enum SecurityFilter
    {
        All = 0, ALL = 0, SEC_FILTER_ALL = 0,
        Position = 1, FUTURE_CURRENT = 1, SEC_FILTER_PUBLIC_SECURITIES = 1,
        Market = 2, FUTURE_INVENTORY = 2, SEC_FILTER_PUBLIC_SECURITIES_MARKET = 2,
        MTDCombinedMVDIE = 3, FUTURE_MTD_COMBINED = 3, SEC_FILTER_PUBLIC_SECURITIES_LEVEL_1 = 3,
        MTDIndividualMVDIE = 4, FUTURE_MTD_INDIVIDUAL = 4, SEC_FILTER_PUBLIC_SECURITIES_LEVEL_2 = 4,
        YTDCombinedMVDIE = 5, FUTURE_YTD_COMBINED = 5, SEC_FILTER_PUBLIC_SECURITIES_YELLOW_COMPOSITE = 5,
        YTDIndividualMVDIE = 6, FUTURE_YTD_INDIVIDUAL = 6, SEC_FILTER_PUBLIC_SECURITIES_YELLOW_INDUSTRIAL = 6,
    }

    /// <summary>How security names are written.</summary>
    public enum SecurityNameFormat
    {
        ShortTickerCoupon = 0, SHORT_NAME = 0, SEC_FORMAT_SHORT_TAG = 0,
        LongName = 1, LONG_NAME = 1, SEC_FORMAT_LONG_NAME = 1,
        Identifier = 2, IDENTIFIER = 2, SEC_FORMAT_ID = 2,
        LongCouponMaturityOrder = 3, LONG_NAME_CPN_MTR = 3, SEC_FORMAT_LOCAL = 3,
        LongNameCouponMaturityOrder = 4, LONG_NAME_CPN_MTR_SEPARATED = 4, SEC_FORMAT_MOST_OFTEN = 4,
        TickerCouponMaturityCouponDateOrder = 5,
    }

    /// <summary>How results are grouped; ROW leaves the grouping to the report.</summary>
    public enum RequestType
    {
        ROW = 0,
        Trader = 1, TRADER = 1,
        Security = 2, SECURITY = 2,
        MultiCurrency = 3,
    }
}

namespace Talrotro.Util.Api.DataTypes
{
    /// <summary>A report field, known by its mnemonic.</summary>
    public interface IField
    {
        string Mnemonic { get; }
    }

    /// <summary>A currency named by its ISO code.</summary>
    public class Currency
    {
        public Currency(string isoCode)
        {
            IsoCode = isoCode;
        }

        public string IsoCode { get; }
    }

    /// <summary>The currencies known to this machine, taken from the framework's region data.</summary>
    public class CurrencyTable
    {
        private static readonly Lazy<CurrencyTable> loaded = new Lazy<CurrencyTable>(() => new CurrencyTable());
        private readonly string[] isoCodes;

        private CurrencyTable()
        {
            isoCodes = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture => { try { return new RegionInfo(culture.Name).ISOCurrencySymbol; } catch (ArgumentException) { return null; } })
                .Where(code => code != null && code.Length == 3)
                .Distinct().OrderBy(code => code, StringComparer.Ordinal).ToArray();
        }

        public static CurrencyTable LoadedInstance { get { return loaded.Value; } }

        /// <summary>The ISO codes in alphabetical order.</summary>
        public string[] GetISOCodes()
        {
            return (string[])isoCodes.Clone();
        }
    }
}

namespace Talrotro.OfficeTools.DataModel
{
    /// <summary>A list whose items can be moved.</summary>
    public interface IReorder
    {
        void Reorder(int sourceIndex, int targetIndex);
    }

    /// <summary>A field known only by its mnemonic; two are equal when their mnemonics are.</summary>
    public class MnemonicOnlyField : IField
    {
        public MnemonicOnlyField(string mnemonic)
        {
            Mnemonic = mnemonic;
        }

        public string Mnemonic { get; }

        public override bool Equals(object obj)
        {
            return obj is IField field && string.Equals(field.Mnemonic, Mnemonic, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return Mnemonic == null ? 0 : Mnemonic.GetHashCode();
        }

        public override string ToString()
        {
            return Mnemonic;
        }
    }

    /// <summary>An ordered list of fields that raises Changed on every change.</summary>
    public class FieldList
    {
        private readonly List<IField> fields;

        public FieldList(IField[] fields)
        {
            this.fields = new List<IField>(fields);
        }

        public event EventHandler Changed;

        /// <summary>A copy of the fields, in order.</summary>
        public IField[] Fields { get { return fields.ToArray(); } }

        public void Add(IField field)
        {
            fields.Add(field);
            OnChanged();
        }

        /// <summary>True when a field with the same mnemonic is in the list.</summary>
        public bool Contains(IField field)
        {
            return fields.Any(f => f.Mnemonic == field.Mnemonic);
        }

        public void Remove(IField[] removed)
        {
            foreach (var field in removed)
                fields.RemoveAll(f => f.Mnemonic == field.Mnemonic);
            OnChanged();
        }

        public bool Empty()
        {
            return fields.Count == 0;
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Talrotro.OfficeTools.Function.Metadata
{
    /// <summary>Describes a worksheet function; the wizard's parsers keep a slot for it.</summary>
    public class FunctionMetadata
    {
    }
}

namespace Talrotro.Excel.FormulaRendering
{
    /// <summary>Tries to read a cell reference out of an argument's text.</summary>
    public delegate bool AddressParser(string text, out Talrotro.Util.ExcelAddress address);

    /// <summary>Builds the text of a worksheet formula.</summary>
    public class ExcelFormulaStringBuilder
    {
    }

    /// <summary>Builds the syntax of one worksheet function's calls.</summary>
    public class FormulaSyntaxBuilderAdapter
    {
        public FormulaSyntaxBuilderAdapter(string functionName)
        {
            FunctionName = functionName;
        }

        public string FunctionName { get; }
    }

    /// <summary>Builds key=value arguments; cell references in them are read by the parser given.</summary>
    public class KeyValueBuilderExcel
    {
        public KeyValueBuilderExcel(string pairFormat, string joiner, AddressParser addressParser)
        {
            PairFormat = pairFormat;
            Joiner = joiner;
            AddressParser = addressParser;
        }

        public string PairFormat { get; }

        public string Joiner { get; }

        public AddressParser AddressParser { get; }
    }
}

namespace Talrotro.Util.Api.DataTypes
{
    /// <summary>A security held in a report's positions.</summary>
    public class Security
    {
    }
}
