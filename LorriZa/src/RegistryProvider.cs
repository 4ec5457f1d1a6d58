/*
 * Stores and reads string settings in the current user's registry hive under SOFTWARE. Each
 * setting gets its own subkey, SOFTWARE\pathName\name, holding one value also called name, so
 * SetValue and GetValue need the same pair. IsRegistryExist and DeleteRegistry act on the whole
 * SOFTWARE\rootKey branch. Failures become false or null instead of exceptions.
 */
using System;
using Microsoft.Win32;

namespace LorriZa
{
    public static class RegistryProvider
    {
        public static bool SetValue(string pathName, string name, string value)
        {
            try
            {
                using (RegistryKey registry = Registry.CurrentUser)
                {
                    // For example, ("App", "Theme") gives SOFTWARE\App\Theme, and the value stored
                    // inside is also named Theme.
                    string path = string.Format(@"SOFTWARE\{0}\{1}", pathName, name);
                    // CreateSubKey builds any missing levels, and the key is then reopened with
                    // write access to set the value.
                    registry.CreateSubKey(path).Close();
                    using (RegistryKey key = registry.OpenSubKey(path, true))
                    {
                        key.SetValue(name, value);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetValue(string pathName, string name)
        {
            try
            {
                using (RegistryKey registry = Registry.CurrentUser)
                {
                    string path = string.Format(@"SOFTWARE\{0}\{1}", pathName, name);
                    using (RegistryKey key = registry.OpenSubKey(path))
                    {
                        // A missing key or value causes a null reference here, which the catch
                        // turns into a null result.
                        return key.GetValue(name).ToString();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool IsRegistryExist(string rootKey)
        {
            using (RegistryKey registry = Registry.CurrentUser)
            {
                string path = string.Format(@"SOFTWARE\{0}", rootKey);
                using (RegistryKey checkKey = registry.OpenSubKey(path))
                {
                    if (checkKey == null)
                    {
                        return false;
                    }
                    else
                    {
                        // An existing branch with no setting subkeys counts as absent; exceptions
                        // from this method are not caught.
                        return checkKey.SubKeyCount > 0;
                    }
                }
            }
        }

        public static bool DeleteRegistry(string rootKey)
        {
            try
            {
                using (RegistryKey registry = Registry.CurrentUser)
                {
                    string path = string.Format(@"SOFTWARE\{0}", rootKey);
                    using (RegistryKey checkKey = registry.OpenSubKey(path))
                    {
                        if (checkKey == null)
                        {
                            return true;
                        }
                    }
                    // An absent branch has already returned true above, because this call throws
                    // when the path is missing.
                    registry.DeleteSubKeyTree(path, true);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
