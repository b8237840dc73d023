/*
 * Reads, writes, removes and tests values under HKEY_CURRENT_USER, and wraps DPAPI protection for
 * byte arrays. Each call opens its own RegistryKey; nothing is cached between calls. Reads return
 * a RegistryData wrapper, either around the stored object or around the caller's default. The
 * static constructor builds the key paths before any member is used, so callers can pass MEDIA_KEY
 * and the other keys directly.
 */
namespace Common
{
    using System.Runtime.InteropServices;
    using Microsoft.Win32;
    using System.Security.Cryptography;
    using NLog;

    class Properties
    {
        /// <summary>
        /// Decides whether getProperty writes the default into the registry when the value is
        /// missing.
        /// </summary>
        public enum ReadBehaviour
        {
            DoCreateKey,
            DoNotCreateKey
        };

        private static Logger ourLogger = LogManager.GetCurrentClassLogger();

        public static string ROOT_KEY;
        public static string APP_KEY;
        public static string MEDIA_KEY;
        public static string UI_KEY;
        public static string AUTORUN_KEY;
        private static byte[] ADDITIONAL_ENTROPY = new byte[5];


        /// <summary>
        /// A missing subkey and a missing value are handled alike: the caller gets the default
        /// wrapped. With DoCreateKey the default is also stored through setProperty, which creates
        /// the subkey if needed, so the next read finds a real value.
        /// </summary>
        public static RegistryData getProperty(string subKey, string key, object defaultValue, ReadBehaviour behaviour)
        {
            RegistryKey aKey;

            aKey = Registry.CurrentUser.OpenSubKey(subKey);
            if (null != aKey)
            {
                object aValue = aKey.GetValue(key);
                if (null == aValue)
                {
                    // above: only creates key etc if it does not exists
                    if (behaviour == ReadBehaviour.DoCreateKey)
                    {
                        setProperty(subKey, key, defaultValue);
                    }
                    // The default is returned as given, so its type decides which RegistryData
                    // conversions succeed.
                    return new RegistryData(defaultValue);
                }
                else
                {
                    aKey.Close();
                    return new RegistryData(aValue);
                }
            }
            else
            {
                if (behaviour == ReadBehaviour.DoCreateKey)
                {
                    setProperty(subKey, key, defaultValue);
                }
                return new RegistryData(defaultValue);
            }
        }

        /// <summary>
        /// The three-argument form always uses DoCreateKey, so every read through it leaves the
        /// value present in the registry afterwards.
        /// </summary>
        public static RegistryData getProperty(string subKey, string key, object defaultValue)
        {
            return getProperty(subKey, key, defaultValue, ReadBehaviour.DoCreateKey);
        }

        /// <summary>
        /// CreateSubKey opens an existing subkey for writing or creates it. SetValue stores an int
        /// as a DWORD and a string as a string; a bool is stored as its text, "True" or "False".
        /// That text is what RegistryData.toBool compares against.
        /// </summary>
        public static void setProperty(string subKey, string key, object value)
        {
            RegistryKey aKey;

            aKey = Registry.CurrentUser.CreateSubKey(subKey);
            if (null != aKey)
            {
                aKey.SetValue(key, value);
                aKey.Close();
            }
            else
            {
                ourLogger.Error("Subkey: " + key + " could not be created.");
            }
        }


        /// <summary>
        /// The value is deleted only when present; DeleteValue on a missing name would throw.
        /// Because CreateSubKey is used, the subkey is created even when there is nothing to
        /// remove.
        /// </summary>
        public static void removeProperty(string subKey, string key)
        {
            RegistryKey aKey;

            aKey = Registry.CurrentUser.CreateSubKey(subKey);
            if (null != aKey)
            {
                if (aKey.GetValue(key) != null)
                {
                    aKey.DeleteValue(key);
                    aKey.Close();
                }
            }
            else
            {
                ourLogger.Debug("Subkey: " + key + " not found in registry.");
            }
        }


        /// <summary>
        /// Opens the subkey read-only. A missing subkey yields false, the same as a missing value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool propertyExists(string subKey, string key)
        {
            RegistryKey aKey;
            bool result = false;
            aKey = Registry.CurrentUser.OpenSubKey(subKey);
            if (null != aKey)
            {
                result = (aKey.GetValue(key) != null) ? true : false;
                aKey.Close();
            }
            return result;
        }

        /// <summary>
        /// CurrentUser scope means only the same Windows user account can unprotect the result. On
        /// CryptographicException a warning is logged and an empty array is returned, so callers
        /// see length zero instead of an exception.
        /// </summary>
        public static byte[] encrypt(byte[] inputData)
        {
            byte[] data = null;
            CryptographicException except = null;
            try
            {
                data = ProtectedData.Protect(inputData, ADDITIONAL_ENTROPY, DataProtectionScope.CurrentUser);
                return data;
            }
            catch (CryptographicException ce)
            {
                except = ce;
                ourLogger.Warn("Data was not encrypted. An error occurred. ", except);
            }
            return new byte[0];
        }

        /// <summary>
        /// Empty input skips Unprotect entirely. An empty result therefore means either empty input
        /// or a failed unprotect.
        /// </summary>
        public static byte[] decrypt(byte[] inputData)
        {
            byte[] data = null;
            CryptographicException except = null;
            try
            {
                if (inputData.Length > 0)
                {
                    data = ProtectedData.Unprotect(inputData, ADDITIONAL_ENTROPY, DataProtectionScope.CurrentUser);
                    return data;
                }
            }
            catch (CryptographicException ce)
            {
                except = ce;
                ourLogger.Warn("Data was not encrypted. An error occurred. ", except);
            }
            return new byte[0];
        }

        /// <summary>
        /// Runs once, before the first access to any static member. APP_KEY, MEDIA_KEY and UI_KEY
        /// are children of ROOT_KEY; AUTORUN_KEY is the per-user Windows Run key and lies outside
        /// the root.
        /// </summary>
        static Properties()
        {
            ADDITIONAL_ENTROPY[0] = 0;
            ADDITIONAL_ENTROPY[1] = 0;
            ADDITIONAL_ENTROPY[2] = 0;
            ADDITIONAL_ENTROPY[3] = 0;
            ADDITIONAL_ENTROPY[4] = 0;
            ROOT_KEY = @"Software\Elderix\MileTra";
            APP_KEY = ROOT_KEY + @"\App";
            MEDIA_KEY = ROOT_KEY + @"\Media";
            UI_KEY = ROOT_KEY + @"\Ui";
            AUTORUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";
        }
    }
}
