// Stand-in for the maker's settings (Talrotro.Util: TSAPIRegistryHelper, ApiRegistrySettings,
// RegistrySettings, PersistenceSettings) and the host's messages (Talrotro.Util.ServiceAdapters). The real
// product keeps the settings in the Windows registry, which this machine hasn't got: they are read from
// environment variables (see README.md).
using System;
using System.Collections.Generic;

namespace Talrotro.Util
{
    /// <summary>A setting's value.</summary>
    public class Setting<T>
    {
        private readonly Func<T> read;

        public Setting(Func<T> read)
        {
            this.read = read;
        }

        public T Value { get { return read(); } }
    }

    /// <summary>Reads the environment variables that stand for the registry.</summary>
    public static class EnvironmentSettings
    {
        public static bool Flag(string name)
        {
            var text = Environment.GetEnvironmentVariable(name);
            return text != null && (text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("yes", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>TSAPI_SYSTEM: Production (the default) or Beta.</summary>
        public static string TsapiSystem()
        {
            var text = Environment.GetEnvironmentVariable("TSAPI_SYSTEM");
            return string.IsNullOrEmpty(text) ? "Production" : text;
        }
    }

    public static class ApiRegistrySettings
    {
        /// <summary>TSAPI_V6_REHYDRATION: rebuild the wizard from an existing formula (default off).</summary>
        public static bool IsEnabledForTsapiV6Rehydration
        {
            get { return EnvironmentSettings.Flag("TSAPI_V6_REHYDRATION"); }
        }

        /// <summary>TSAPI_PERSISTENCE_DISABLED: take settings from the registry, not the persistence library (default off).</summary>
        public static readonly Setting<bool> IsDisabledForPersistenceLibrary = new Setting<bool>(() => EnvironmentSettings.Flag("TSAPI_PERSISTENCE_DISABLED"));
    }

    /// <summary>Settings kept in the registry.</summary>
    public static class RegistrySettings
    {
        public static readonly Setting<string> TsapiSystem = new Setting<string>(EnvironmentSettings.TsapiSystem);
    }

    /// <summary>Settings kept by the persistence library.</summary>
    public static class PersistenceSettings
    {
        public static readonly Setting<string> TsapiSystem = new Setting<string>(EnvironmentSettings.TsapiSystem);
    }

    /// <summary>The folder of the trading-system service's data files.</summary>
    public static class TsapiDataFolder
    {
        /// <summary>TSAPI_DATA_DIR, by default the tsapi-data folder beside the stubs assembly.</summary>
        public static string Path
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("TSAPI_DATA_DIR");
                return string.IsNullOrEmpty(path)
                    ? System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(TsapiDataFolder).Assembly.Location), "tsapi-data")
                    : path;
            }
        }
    }
}

namespace Talrotro.OfficeTools.TSFieldsSearchTool
{
    using Talrotro.Util;

    /// <summary>The TSAPI registry values; they are read on first use and by ReloadRegistryValues.</summary>
    public static class TSAPIRegistryHelper
    {
        private static bool? tsapi7Enabled;

        /// <summary>TSAPI7_ENABLED: the TSAPI7 firm and entity service (default off).</summary>
        public static bool IsTSAPI7Enabled
        {
            get { return tsapi7Enabled ?? (tsapi7Enabled = EnvironmentSettings.Flag("TSAPI7_ENABLED")).Value; }
        }

        public static void ReloadRegistryValues()
        {
            tsapi7Enabled = EnvironmentSettings.Flag("TSAPI7_ENABLED");
        }
    }
}

namespace Talrotro.Util.ServiceAdapters
{
    /// <summary>The keys of the activation parameters that the host hands a tool.</summary>
    public static class UserInterfaceHostMessages
    {
        public const string ReservedKeyExcelAddress = "ExcelAddress";
        public const string ReservedKeyOfficeApplicationVersion = "OfficeApplicationVersion";
        public const string ReservedKeyURLPath = "URLPath";
    }

    /// <summary>What the host hands a tool it starts: its activation parameters and the Excel instance's cookie.</summary>
    public class UserInterfaceHostCookie
    {
        public UserInterfaceHostCookie(int rotCookie, IDictionary<string, string> activationParameters)
        {
            RotCookie = rotCookie;
            ActivationParameters = activationParameters;
        }

        public int RotCookie { get; }

        public IDictionary<string, string> ActivationParameters { get; }
    }
}
