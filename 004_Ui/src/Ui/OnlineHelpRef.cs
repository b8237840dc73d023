/*
 * Holds help topic identifiers as decimal strings in static fields, for example MAIN is "1001";
 * the private constructor prevents instances.
 */
using System;
using Common;
namespace Ui
{
    class OnlineHelpRef
    {
        private OnlineHelpRef()
        {
        }
        public static String START = 1000.ToString();
        public static String MAIN = 1001.ToString();
        public static String LOGIN = 2002.ToString();
        public static String SETTINGS = 2004.ToString();
        public static String DKBM = 1003.ToString();
        public static String CALLRECORDING = 2009.ToString();
    }
}
