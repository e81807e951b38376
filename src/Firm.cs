/*
 * Holds one firm's name, price number, trading-system type, entity types and selected flag, all
 * set once by the constructor and exposed only through read-only properties.
 */
using System.Collections.Generic;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public class Firm
    {
        string firmName;
        string priceNumber;
        string tsType;
        List<string> entityTypes;
        bool selected;

        public Firm(string firmName, string priceNumber, string tsType, List<string> entityTypes, bool selected = false)
        {
            this.firmName = firmName;
            this.priceNumber = priceNumber;
            this.tsType = tsType;
            // The list is stored by reference, so later changes the caller makes to that list show
            // through EntityTypes.
            this.entityTypes = entityTypes;
            this.selected = selected;
        }

        public string FirmName { get { return firmName; } }
        public string PriceNumber { get { return priceNumber; } }
        public string TSType { get { return tsType; } }
        public List<string> EntityTypes { get { return entityTypes; } }
        public bool Selected { get { return selected; } }
    }
}
