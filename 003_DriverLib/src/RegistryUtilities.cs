/*
 * Copies and renames registry keys by walking a source key depth-first and recreating its values
 * and subkeys under a destination. renameSubKey builds on copyKey, which in turn calls
 * recurseCopyKey. No exceptions are caught, so they pass to the caller.
 */
using System;
using Microsoft.Win32;

namespace DriverLib
{
    public class RegistryUtilities
    {

        /// <summary>
        /// A rename is a copy followed by a delete, so a failed copy throws before the original is
        /// removed; every path that does not throw returns true.
        /// </summary>
        public static bool renameSubKey(RegistryKey parentKey, string subKeyName, string newSubKeyName)
        {
            copyKey(parentKey, subKeyName, newSubKeyName);
            parentKey.DeleteSubKeyTree(subKeyName);
            return true;
        }

        /// <summary>
        /// CreateSubKey opens the key if it already exists, so copying onto an existing name merges
        /// into it and overwrites values of the same name. A missing source yields a null
        /// sourceKey, on which recurseCopyKey throws.
        /// </summary>
        public static bool copyKey(RegistryKey parentKey, string keyNameToCopy, string newKeyName)
        {
            //Create new key
            RegistryKey destinationKey = parentKey.CreateSubKey(newKeyName);
            //Open the sourceKey we are copying from
            RegistryKey sourceKey = parentKey.OpenSubKey(keyNameToCopy, true);

            recurseCopyKey(sourceKey, destinationKey);

            return true;
        }

        public static void recurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            //copy all the values
            String[] valueNames = sourceKey.GetValueNames();
            foreach (string valueName in valueNames)
            {
                // DoNotExpandEnvironmentNames keeps expandable strings unexpanded, and the value
                // kind is copied too, so an ExpandString value stays one.
                Object objValue = sourceKey.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                destinationKey.SetValue(valueName, objValue, valKind);
            }

            //For Each subKey 
            //Create a new subKey on destinationKey 
            //Call myself 
            String[] sSubKeys = sourceKey.GetSubKeyNames();
            foreach (string subKeyName in sSubKeys)
            {
                RegistryKey sourceSubKey = sourceKey.OpenSubKey(subKeyName, true);
                RegistryKey destSubKey = destinationKey.CreateSubKey(subKeyName);
                recurseCopyKey(sourceSubKey, destSubKey);
            }
        }
    }
}
