using System.Collections.Generic;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    /// <summary>
    /// Read-only description of a firm; fields are set once in the constructor and Selected
    /// defaults to false.
    /// </summary>
    public class Firm
    {
        string firmName;
        string priceNumber;
        string tsType;
        List<string> entityTypes;
        bool selected;

        public Firm(string fn, string pn,string tt, List<string> et, bool s = false)
        {
            firmName = fn;
            priceNumber = pn;
            tsType = tt;
            entityTypes = et;
            selected = s;
        }

        public string FirmName { get { return firmName; } }
        public string PriceNumber { get { return priceNumber; } }
        public string TSType { get { return tsType; } }
        /// <summary>
        /// Returns the caller's own list, so outside changes show through.
        /// </summary>
        public List<string> EntityTypes { get { return entityTypes; } }
        public bool Selected { get { return selected; } }
    }
}
