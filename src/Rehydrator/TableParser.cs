/*
 * Chooses a parser for a spreadsheet table by the formula it contains, and runs it. Parsers are
 * registered under a function name; TryParseTable asks the region extractor to find each name and
 * hands the collector to the first match. SetExcelSpecificInfo is meant to follow a successful
 * TryParseTable on the same extractor: it asks that parser for the table's corners, checks the
 * current cell lies inside them, and writes navigation, origin cell and current region to the
 * collector.
 */
using System;
using System.Collections.Generic;

using Talrotro.Util;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    public class TableParser
    {
        private Dictionary<string, IFunctionTableParser> _tableParsers = new Dictionary<string, IFunctionTableParser>();

        public void AddFunctionTableParser(string function, IFunctionTableParser functionTableParser)
        {
            // Dictionary.Add throws ArgumentException if the function name is already registered.
            _tableParsers.Add(function, functionTableParser);
        }

        public bool TryParseTable(ITableInfoCollector collector, IRegionExtractor regionExtractor)
        {
            if (regionExtractor == null || _tableParsers.Count == 0)
            {
                throw new Exception("You must pass a valid IRegionExtractor and add at least one valid IFunctionTableParser");
            }

            IFunctionTableParser functionTableParser = FindFunctionTableParser(regionExtractor);

            // No registered function was found, and the collector is left untouched.
            if (functionTableParser == null)
            {
                return false;
            }

            functionTableParser.ParseTable(collector, regionExtractor);

            return true;
        }

        public void SetExcelSpecificInfo(ITableInfoCollector collector, IRegionExtractor regionExtractor, ReferenceResolverExcel referenceResolverExcel, string currentCell)
        {
            Offset topLeft, bottomRight;
            // Looks up the parser again the same way, so it relies on a registered function being
            // found and, for parsers such as BTSMTableParser, on ParseTable having run first.
            FindFunctionTableParser(regionExtractor).AdjustCurrentRegion(out topLeft, out bottomRight);
            ExcelAddress range = new ExcelAddress(referenceResolverExcel.ResolveRange(topLeft, bottomRight, false, false), false);
            // The user's current cell must lie inside the resolved table range, or rehydration is
            // refused.
            if (!range.Intersects(new ExcelAddress(currentCell, false)))
            {
                throw new RehydrationException(RehydrationException.DEFAULT_MESSAGE);
            }

            collector.SetNavigationNext("next");
            collector.SetOriginCell(new ExcelAddress(referenceResolverExcel.Resolve(topLeft, true, true), false));
            collector.SetCurrentRegion(range);
        }

        private IFunctionTableParser FindFunctionTableParser(IRegionExtractor regionExtractor)
        {
            IFunctionTableParser result = null;

            // With several matching names, the one chosen follows Dictionary enumeration order,
            // which Dictionary does not define.
            foreach (KeyValuePair<string, IFunctionTableParser> tableParser in _tableParsers)
            {
                if (regionExtractor.FindFormula(tableParser.Key))
                {
                    result = tableParser.Value;
                    break;
                }
            }

            return result;
        }
    }
}
