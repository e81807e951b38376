/*
 * Exposes one static StringDictionary, named as a price-number-to-type map, shared process-wide;
 * the constructor does nothing.
 */
using System.Collections.Specialized;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using Talrotro.OfficeTools.Function.Metadata;
using NLog;
using Talrotro.Excel.FormulaRendering;
public class TSAPIConfigurator
{
    public TSAPIConfigurator()
    {

    }
   public static StringDictionary PriceNumToTSType = new StringDictionary();
}
