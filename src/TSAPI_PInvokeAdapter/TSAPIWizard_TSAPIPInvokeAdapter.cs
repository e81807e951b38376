/*
 * Forwards firm list, entity list and provider reset requests to the static BofaddinImports entry
 * points, with a Beta and a Prd variant of each list call. Each method passes its arguments
 * straight through and returns the import's boolean unchanged, holding no state of its own. Any
 * exception raised below is caught and rethrown as a plain Exception whose message carries the
 * original's full ToString text, stack trace included.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

using Talrotro.OfficeTools.DataModel;
using Talrotro.OfficeTools.Function.Metadata;
using Talrotro.Util;

using TSAPI_PInvokeAdapter;

using System.IO.Compression;
using NLog;
using Talrotro.Excel.FormulaRendering;
namespace TSAPI_PInvokeAdapter
{
    public class TSAPIWizard_TSAPIPInvokeAdapter
    {
        public TSAPIWizard_TSAPIPInvokeAdapter()
        {

        }

        /// <summary>
        /// Both ref objects go straight to the import, so whatever it writes into them reaches the
        /// caller as is; the timeout is forwarded without any range check.
        /// </summary>
        public bool DotNet_GetFirmsListBeta(ref object firmsListOut, ref object errorTextOut,int timeoutInMillseconds)
        {
            try
            {
                // The if/else only mirrors the import's result: true stays true, false stays
                // false.
                if (Talrotro.Util.BofaddinImports.GetFirmsListBeta(ref firmsListOut, ref errorTextOut, timeoutInMillseconds))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // Callers get a plain Exception with no InnerException set, so the original
                // exception's type survives only as text inside this message.
                throw new Exception("Exception thrown while activating GetFirmsList() in TSAPIPInvokeAdapter layer. Detailed exception is: " + e.ToString());
            }
        }

        /// <summary>
        /// The firm name, price number and entity type are forwarded unvalidated, so a null firmIn
        /// or an out-of-range number is left to the import to handle.
        /// </summary>
        public bool DotNet_GetEntitiesListBeta(ref object entitiesListOut, ref object errorTextOut, string firmIn, int priceNum, int entityTypeIn, int timeoutInMillseconds)
        {
            try
            {
                if (Talrotro.Util.BofaddinImports.GetEntitiesListBeta(ref entitiesListOut, ref errorTextOut, firmIn, priceNum, entityTypeIn, timeoutInMillseconds))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception thrown while activating GetEntitiesList() in TSAPIPInvokeAdapter layer. Detailed exception is: " + e.ToString());
            }
        }

        /// <summary>
        /// Same contract as the Beta variant, but routed to the import's Prd entry point.
        /// </summary>
        public bool DotNet_GetFirmsListPrd(ref object firmsListOut, ref object errorTextOut, int timeoutInMillseconds)
        {
            try
            {
                if (Talrotro.Util.BofaddinImports.GetFirmsListPrd(ref firmsListOut, ref errorTextOut, timeoutInMillseconds))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception thrown while activating GetFirmsList() in TSAPIPInvokeAdapter layer. Detailed exception is: " + e.ToString());
            }
        }

        /// <summary>
        /// Mirrors the Beta entity call, with the same parameter order, but targets the Prd entry
        /// point.
        /// </summary>
        public bool DotNet_GetEntitiesListPrd(ref object entitiesListOut, ref object errorTextOut, string firmIn, int priceNum, int entityTypeIn, int timeoutInMillseconds)
        {
            try
            {
                if (Talrotro.Util.BofaddinImports.GetEntitiesListPrd(ref entitiesListOut, ref errorTextOut, firmIn, priceNum, entityTypeIn, timeoutInMillseconds))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception thrown while activating GetEntitiesList() in TSAPIPInvokeAdapter layer. Detailed exception is: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns nothing, so the only way callers learn of a failed reset is through the rethrown
        /// exception.
        /// </summary>
        public void DotNet_ResetTSAPIProviders()
        {
            try
            {
                Talrotro.Util.BofaddinImports.ResetTSAPIProviders();
            }
            catch (Exception e)
            {
                throw new Exception("Exception thrown while activating ResetTSAPIProviders() in TSAPIPInvokeAdapter layer. Detailed exception is: " + e.ToString());
            }
        }
    }
}
