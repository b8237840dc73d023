/*
 * Holds the names of user settings as static strings, most of them paired with a _Default field
 * that holds a value of the setting's type. The private constructor prevents instances, so the
 * fields are reached only through the class.
 */
using System;

namespace Ui
{
    class SettingsKeys : IDisposable
    {
        private SettingsKeys(){}

        public static string CloseToSysTray         = "CloseToSysTray";
        public static bool   CloseToSysTray_Default = true;

        public static string ExitConfirmation         = "ExitConfirmation";
        public static bool   ExitConfirmation_Default = true;

        public static string SplashEnabled         = "SplashEnabled";
        public static bool   SplashEnabled_Default = true;

        public static string TooltipsEnabled         = "TooltipsEnabled";
        public static bool   TooltipsEnabled_Default = true;

        public static string SysTraySingleClick         = "SysTraySingleClick";
        public static bool   SysTraySingleClick_Default = true;

        /// <summary>
        /// The stored key is "Opacity", not the field name, and its default of 100 is an int,
        /// unlike the boolean defaults around it.
        /// </summary>
        public static string WindowOpacity         = "Opacity";
        public static int    WindowOpacity_Default = 100;

        public static string AutoRunApp = "MileTra";
        //this value is written in AutoRun key (HKCU usually)
        //don't change it!

        public static string UiAutoRun = "UiAutoRun";
        
        public static string AutoRaise         = "AutoRaise";
        public static bool   AutoRaise_Default = true;
        
        public static string StartMinimised         = "StartMinimised";
        /// <summary>
        /// StartMinimised and PopDown default to false; every other boolean default here is true.
        /// </summary>
        public static bool   StartMinimised_Default = false;
        
        public static string PopDown         = "PopDown";
        public static bool   PopDown_Default = false;
        
        public static string EscapeEnabled         = "EscapeEnabled";
        public static bool   EscapeEnabled_Default = true;

        public static string UseVisualSignalling         = "UseVisualSignalling";
        public static bool   UseVisualSignalling_Default = true;

        private void onDispose()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            // Dispose(bool) has an empty body here, so this call does no cleanup and its only
            // effect is suppressing finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
