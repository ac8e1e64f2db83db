/*
 * Reads the API client settings from the appSettings section of a given .config file and exposes
 * them as static properties to ApiClient. Parse has to run before ApiClient is used, and it may
 * run again to pick up edits; it holds a lock while reading, so two reloads do not interleave.
 * ServerAddress and ClientKey are required, while Timeout and VerboseLogging keep their current
 * values when absent.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace GalteMex.CSharpAPI
{
    public static class Config
    {
        /// <summary>
        /// False before the first Parse, while Parse runs and after Parse throws; true only once
        /// every setting has been read and checked.
        /// </summary>
        private static bool parsed_s = false;
        private static KeyValueConfigurationCollection settings_s = null;
        private static readonly object lockcfg = new object();

        /// <summary>
        /// One to three digits, not all zeros, so values like 007 also pass, giving 1 to 999 seconds.
        /// </summary>
        private static readonly Regex regexTimeoutCheck = new Regex(@"^(?!0+$)\d{1,3}$");
        /// <summary>
        /// At least 32 hex characters, in whole bytes of two characters each.
        /// </summary>
        private static readonly Regex regexClientKeyCheck = new Regex(@"^([a-fA-F0-9]{2}){16,}$");

        private static string SettingFilePath { get; set; }

        private static string GetConfigSetting(string strSettingName)
        {
            KeyValueConfigurationElement settingElement = settings_s[strSettingName];
            return settingElement == null ? null : settingElement.Value;
        }

        internal static bool Parsed
        {
            get { return parsed_s; }
        }

        /// <summary>
        /// Synchronized on a static getter locks on the Config type object; the private setters
        /// take no such lock.
        /// </summary>
        internal static List<string> Servers { [MethodImpl(MethodImplOptions.Synchronized)] get; private set; }

        internal static byte[] ClientKey { [MethodImpl(MethodImplOptions.Synchronized)] get; private set; }

        internal static int Timeout { [MethodImpl(MethodImplOptions.Synchronized)] get; private set; }

        internal static bool VerboseLogging { get; private set; }

        static Config()
        {
            Servers = new List<string>();
            // Defaults that apply while the file gives no Timeout or VerboseLogging.
            Timeout = 10;
            VerboseLogging = false;
        }

        internal static void Parse(string filepath)
        {
            SettingFilePath = filepath;

            // Properties are replaced as each setting passes its check, so a failure on a later
            // setting leaves the earlier ones updated and Parsed false.
            lock (lockcfg)
            {
                // allow re-reading of config if it has been modified
                parsed_s = false;

                ExeConfigurationFileMap configMapCsharp = new ExeConfigurationFileMap();
                configMapCsharp.ExeConfigFilename = SettingFilePath;

                // OpenMappedExeConfiguration reads the given file, not the running program's own
                // config.
                Configuration configCsharp = ConfigurationManager.OpenMappedExeConfiguration(configMapCsharp, ConfigurationUserLevel.None);

                settings_s = configCsharp.AppSettings.Settings;

                // read up server addresses
                var strSettingValue = GetConfigSetting("ServerAddress");
                if (!string.IsNullOrWhiteSpace(strSettingValue))
                {
                    // Split on commas and trimmed, e.g. "a, b" gives a and b; an empty entry, as
                    // in "a,,b", makes the check below throw after Servers already holds that
                    // list.
                    Servers = strSettingValue.Split(',').Select(s => s.Trim()).ToList();

                    if (Servers.Any(s => string.IsNullOrWhiteSpace(s)))
                    {
                        throw new InvalidDataException("The 'ServerAddress' configuration element contains invalid data.");
                    }
                }
                else
                {
                    throw new InvalidDataException("No data for 'ServerAddress' configuration element");
                }

                // read up API client key
                strSettingValue = GetConfigSetting("ClientKey");
                if (!string.IsNullOrWhiteSpace(strSettingValue))
                {
                    string strClientKey = strSettingValue.Trim();
                    if (regexClientKeyCheck.IsMatch(strClientKey))
                    {
                        // Takes characters in pairs from each even index and parses each pair as
                        // hex, e.g. 32 characters give a 16-byte key; the regex guarantees an even
                        // length of at least 32.
                        ClientKey = Enumerable.Range(0, strClientKey.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(strClientKey.Substring(x, 2), 16)).ToArray();
                    }
                    else
                    {
                        throw new InvalidDataException("The 'ClientKey' configuration element contains invalid data.");
                    }
                }
                else
                {
                    throw new InvalidDataException("No data for 'ClientKey' configuration element.");
                }

                // read up API call timeout
                strSettingValue = GetConfigSetting("Timeout");
                if (!string.IsNullOrWhiteSpace(strSettingValue))
                {
                    string strTimeout = strSettingValue.Trim();
                    if (!regexTimeoutCheck.IsMatch(strTimeout))
                    {
                        throw new InvalidDataException("Invalid data for 'Timeout' configuration element. The valid range is 1 - 999.");
                    }
                    // The regex limits the text to 1 to 999, so this conversion cannot fail or
                    // overflow.
                    Timeout = Convert.ToInt32(strTimeout);
                }

                // read up verbose logging setting
                strSettingValue = GetConfigSetting("VerboseLogging");
                if (!string.IsNullOrWhiteSpace(strSettingValue))
                {
                    string strVerboseLoggingSetting = strSettingValue.Trim();
                    // Only true or false, in any letter case, are accepted; any other value stops
                    // the parse.
                    if (string.Compare(strVerboseLoggingSetting, "True", StringComparison.OrdinalIgnoreCase) == 0)
                        VerboseLogging = true;
                    else if (string.Compare(strVerboseLoggingSetting, "False", StringComparison.OrdinalIgnoreCase) == 0)
                        VerboseLogging = false;
                    else
                    {
                        throw new InvalidDataException("The 'VerboseLogging' configuration element has incorrect value. The valid case-insensitive values are 'true' and 'false'.");
                    }
                }

                parsed_s = true;
            }
        }
    }
}
