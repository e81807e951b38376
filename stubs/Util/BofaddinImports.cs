// Stand-in for the trading-system (TSAPI) service's native provider, Talrotro.Util.BofaddinImports. It
// answers from the data folder (TsapiDataFolder: Production/ and Beta/, each with firms.txt and
// entities.txt) for what is asked; a folder it can't read fails as the service being down would. Like
// the remote service it stands for, it answers no sooner than ResponseTime after a call: the wizard's
// book page asks in its constructor and takes the answer once its window is up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Talrotro.OfficeTools.TSFieldsSearchTool;

namespace Talrotro.Util
{
    public static class BofaddinImports
    {
        /// <summary>Entity type codes by the type names the service's firm records use.</summary>
        private static readonly Dictionary<string, int> EntityTypeCodes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "Trader", 1 }, { "Trader/Account", 1 }, { "Department", 2 }, { "FirmwideMacro", 3 }, { "UserDefinedMacro", 4 },
            { "Group", 5 }, { "Account", 6 }, { "PrimeBroker", 7 }, { "Strategy", 8 },
        };

        private static readonly Dictionary<string, string[]> cache = new Dictionary<string, string[]>();

        private static readonly TimeSpan ResponseTime = TimeSpan.FromMilliseconds(500);

        public static bool GetFirmsListPrd(ref object firmsListOut, ref object errorTextOut, int timeoutInMillseconds)
        {
            return GetFirms("Production", ref firmsListOut, ref errorTextOut);
        }

        public static bool GetFirmsListBeta(ref object firmsListOut, ref object errorTextOut, int timeoutInMillseconds)
        {
            return GetFirms("Beta", ref firmsListOut, ref errorTextOut);
        }

        public static bool GetEntitiesListPrd(ref object entitiesListOut, ref object errorTextOut, string firmIn, int priceNum, int entityTypeIn, int timeoutInMillseconds)
        {
            return GetEntities("Production", ref entitiesListOut, ref errorTextOut, firmIn, priceNum, entityTypeIn);
        }

        public static bool GetEntitiesListBeta(ref object entitiesListOut, ref object errorTextOut, string firmIn, int priceNum, int entityTypeIn, int timeoutInMillseconds)
        {
            return GetEntities("Beta", ref entitiesListOut, ref errorTextOut, firmIn, priceNum, entityTypeIn);
        }

        /// <summary>Drops what was read, so the next call reads the data again.</summary>
        public static void ResetTSAPIProviders()
        {
            lock (cache)
                cache.Clear();
        }

        /// <summary>
        /// Firm records "priceNumber|firmName|type1,type2,...|tsType"; with TSAPI7 they go out whole,
        /// without it only the firm names.
        /// </summary>
        private static bool GetFirms(string system, ref object firmsListOut, ref object errorTextOut)
        {
            var firms = Read(system, "firms.txt");
            if (firms.Length == 0)
            {
                errorTextOut = "No firms found on " + system + ".";
                return false;
            }
            firmsListOut = TSAPIRegistryHelper.IsTSAPI7Enabled ? firms : firms.Select(f => f.Split('|')[1]).ToArray();
            return true;
        }

        /// <summary>
        /// Entity records "priceNumber|firmName|entityType|entityName"; a price number of 0 asks by
        /// firm name alone.
        /// </summary>
        private static bool GetEntities(string system, ref object entitiesListOut, ref object errorTextOut, string firmIn, int priceNum, int entityTypeIn)
        {
            var entities = Read(system, "entities.txt")
                .Select(line => line.Split('|'))
                .Where(e => e[1] == firmIn && (priceNum == 0 || e[0] == priceNum.ToString()))
                .Where(e => EntityTypeCodes.TryGetValue(e[2], out var code) && code == entityTypeIn)
                .Select(e => e[3]).ToArray();
            if (entities.Length == 0)
            {
                errorTextOut = "No entities of type " + entityTypeIn + " for firm " + firmIn + ".";
                return false;
            }
            entitiesListOut = entities;
            return true;
        }

        private static string[] Read(string system, string file)
        {
            System.Threading.Thread.Sleep(ResponseTime);
            var path = Path.Combine(TsapiDataFolder.Path, system, file);
            lock (cache)
            {
                if (!cache.TryGetValue(path, out var lines))
                {
                    lines = File.ReadAllLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).ToArray();
                    cache[path] = lines;
                }
                return lines;
            }
        }
    }
}
