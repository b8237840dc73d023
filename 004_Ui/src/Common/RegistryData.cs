/*
 * Wraps a value read from the registry, or a default, and converts it on request. A failed
 * conversion logs a warning and yields a fallback ("", false or 0) instead of throwing.
 */
namespace Common
{
    using NLog;
    using System;
    using System.Runtime.InteropServices;

    internal class RegistryData
    {
        private object myData;

        private static Logger ourLogger = LogManager.GetCurrentClassLogger();


        public RegistryData(Object data)
        {
            myData = data;
        }


        /// <summary>
        /// This is a cast, not a conversion: a DWORD stored as an int fails the cast and gives "".
        /// A null value passes the cast and is returned as null.
        /// </summary>
        public String toString()
        {
            String data = null;
            String result;

            try
            {
                data = (String)myData;
                result = data;
            }
            catch (System.InvalidCastException e)
            {
                ourLogger.Warn("Cast failed: " + e.ToString());
                result = "";
            }
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool toBool()
        {
            string data = null;
            bool result;
            try
            {
                data = myData.ToString();
                result = data.Equals("True");
            }
            catch (System.InvalidCastException e)
            {
                ourLogger.Warn("Cast failed: " + e.ToString());
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A DWORD or numeric text gives its value; anything else gives 0.
        /// </summary>
        public int toInt()
        {
            try
            {
                // A null value converts to 0 without a warning.
                return Convert.ToInt32(myData);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException)
            {
                ourLogger.Warn("Cast failed: " + e.ToString());
                return 0;
            }
        }

        public object toObject()
        {
            return myData;
        }
    }
}
