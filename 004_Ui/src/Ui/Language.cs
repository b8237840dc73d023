/*
 * Keeps one Language instance that maps each supported language between its native name, culture
 * code, number and English name. It also owns the file-based string resources. init builds the
 * table, captures the main thread and its Windows Forms context, sets the main thread's UI culture
 * and loads the resources; outside silent mode it also subscribes to App.GarlaviaMMI's language
 * event. A choice made by native name is only passed on to App.GarlaviaMMI as a number. The UI
 * culture changes in onPbxLanguageChange or setUICultureByName, which then raise onLanguageEvent
 * so listeners reload their texts.
 */
namespace Ui
{
    using NLog;
    using System.Threading;
    using System.Resources;
    using System.Globalization;
    using System;

    class Language
    {
        /// <summary>
        /// One row of the language table. nativeName is the text shown for selection, isoName the
        /// culture code, tmValue the number exchanged with App.GarlaviaMMI, and name the English
        /// name used by setUICultureByName.
        /// </summary>
        private class Tuple
        {
            public string nativeName;
            public string isoName;
            public int tmValue;
            public string name;
            public Tuple(string _nativeName, string _isoName, int _tmValue, string _name)
            {
                nativeName = _nativeName;
                isoName = _isoName;
                tmValue = _tmValue;
                name = _name;
            }
        }


        private static Logger ourLogger = LogManager.GetCurrentClassLogger();

        private ResourceManager myResources = null;
        /// <summary>
        /// Captured in init; setCulture, getCulture and setThreadCulture all read this thread's
        /// cultures, so init must run first.
        /// </summary>
        private Thread myMainThread = null;
        private SynchronizationContext myMainContext = null;
        private static Tuple[] ourLanguages;
        private static Language ourInstance = null;
        public delegate void LanguageHandler();

        public event LanguageHandler onLanguageEvent;


        private Language()
        {
        }


        /// <summary>
        /// The skip test compares a two-letter name with the full code. For "pt-BR" the current
        /// name is at most "pt", which never equals "pt-BR", so that culture is set on every call;
        /// "en" is skipped when English is already current. An unknown code throws inside the try
        /// and is only logged, leaving the culture unchanged.
        /// </summary>
        private void setCulture(string cultureIsoName)
        {
            CultureInfo aCultureInfo = null;
            // Mono sets a thread's culture only on that thread: the main thread sets its own too, before
            // the screens it tells reload their texts there.
            if (Thread.CurrentThread != myMainThread)
                using (ExecutionContext.SuppressFlow()) // a culture set in a captured context ends with it
                    myMainContext.Post(state => setCulture(cultureIsoName), null);

            try
            {
                if (!myMainThread.CurrentUICulture.TwoLetterISOLanguageName.Equals(cultureIsoName))
                {
                    aCultureInfo = new CultureInfo(cultureIsoName);
                    myMainThread.CurrentUICulture = new CultureInfo(cultureIsoName);
                }
            }
            catch (Exception e)
            {
                ourLogger.Warn("Exception=" + e.ToString());
            }
        }

        /// <summary>
        /// Only sends the matching number to App.GarlaviaMMI. This method does not change the UI
        /// culture itself.
        /// </summary>
        private void setCultureOnPbx(string cultureIsoName)
        {
            foreach (Tuple aTuple in ourLanguages)
            {
                if (aTuple.isoName == cultureIsoName)
                {
                    App.GarlaviaMMI.getInstance().setLanguage(aTuple.tmValue);
                    return;
                }
            }
            ourLogger.Warn("Unknown language " + cultureIsoName);
        }

        /// <summary>
        /// Maps a received number back to its row; 20, for example, gives "pt-BR". Numbers with no
        /// row, such as 9 or 12, are only logged, and the event is not raised.
        /// </summary>
        private void onPbxLanguageChange(int lang)
        {
            foreach (Tuple aTuple in ourLanguages)
            {
                if (aTuple.tmValue == lang)
                {
                    setCulture(aTuple.isoName);
                    if (null != onLanguageEvent)
                    {
                        onLanguageEvent();
                    }
                    return;
                }
            }
            ourLogger.Warn("Unknown language received " + lang);
        }


        public void init()
        {
            // Row order sets the indexes returned by getAllCultureNativeName. The first row also
            // serves as getCultureNativeName's fallback.
            ourLanguages = new Tuple[]
            {
                new Tuple("English", "en", 0, "English"),
                new Tuple("Français", "fr", 1, "French"),
                new Tuple("Deutsch", "de", 2, "German"),
                new Tuple("Italiano", "it", 3, "Italian"),
                new Tuple("Português", "pt", 4, "Portuguese"),
                new Tuple("Español", "es", 5, "Spanish"),
                new Tuple("Dansk", "da", 6, "Danish"),
                new Tuple("Nederlands", "nl", 7, "Dutch"),
                new Tuple("Norsk", "no", 8, "Norwegian"),
                new Tuple("Suomi", "fi", 10, "Finnish"),
                new Tuple("Svenska", "sv", 11, "Swedish"),
                new Tuple("Cestina", "cs", 18, "Czech"),
                new Tuple("Cymraeg", "cy-GB", 19, "Welsh"),
                new Tuple("Brasileiro", "pt-BR", 20, "Portuguese_Brazil")
            };

            myMainThread = System.Threading.Thread.CurrentThread;
            myMainContext = new System.Windows.Forms.WindowsFormsSynchronizationContext();
            // The UI culture starts from the thread's formatting culture, so resource lookups
            // follow the system's regional setting until a language is chosen.
            myMainThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            setResource();
            if (!MileTraContext.getSilentMode())
            {
                // In silent mode this handler is never attached, so numbers reported by
                // App.GarlaviaMMI do not change the culture.
                App.GarlaviaMMI.getInstance().onLanguageEvent += new App.GarlaviaMMI.LanguageHandler(onPbxLanguageChange);
            }
        }


        public static Language getInstance()
        {
            if (null == ourInstance)
                ourInstance = new Language();
            return ourInstance;
        }


        public CultureInfo getCulture()
        {
            return myMainThread.CurrentUICulture;
        }


        public string[] getAllCultureNativeName()
        {
            string[] allCultures = new string[ourLanguages.Length];
            // IndexOf compares references, so each row lands at its own table position and the
            // result keeps table order.
            foreach (Tuple aTuple in ourLanguages)
            {
                int index = System.Array.IndexOf(ourLanguages, aTuple);
                allCultures[index] = aTuple.nativeName;
            }
            return allCultures;
        }


        /// <summary>
        /// Compares the first two letters of each code with the current culture, and the first
        /// match wins. A pt-BR culture therefore matches "pt" and returns "Português", not
        /// "Brasileiro". A culture with no row, such as "ru", returns the first row's "English".
        /// </summary>
        public string getCultureNativeName()
        {
            Tuple aTuple;
            string ourCurrentLanguage = myMainThread.CurrentUICulture.TwoLetterISOLanguageName;
            string result = ourLanguages[0].nativeName;

            foreach (Tuple _ in ourLanguages)
            {
                aTuple = _;
                string s;
                if (aTuple.isoName.Length > 2)
                    s = aTuple.isoName.Substring(0, 2);
                else
                    s = aTuple.isoName;
                if (s.Equals(ourCurrentLanguage))
                {
                    return aTuple.nativeName;
                }
            }
            return result;
        }

        /// <summary>
        /// The match is exact and case-sensitive. An unmatched name is only logged and nothing is
        /// sent.
        /// </summary>
        public void setCultureByNativeName(string cultureNativeName)
        {
            foreach (Tuple aTuple in ourLanguages)
            {
                if (aTuple.nativeName.Equals(cultureNativeName))
                {
                    setCultureOnPbx(aTuple.isoName);
                    return;
                }
            }
            ourLogger.Warn("Unknown language in setCultureByNativeName" + cultureNativeName);
        }

        /// <summary>
        /// Reads "StringMaster" resource files from the resource folder beside the executable.
        /// Per-culture files are looked up by culture name, falling back to the neutral file.
        /// </summary>
        public void setResource()
        {
            String myResourceDirectory;

            myResourceDirectory = System.Windows.Forms.Application.StartupPath + "\\resource";
            myResources = ResourceManager.CreateFileBasedResourceManager
                (
                    "StringMaster",
                    myResourceDirectory,
                    null
                );
        }

        /// <summary>
        /// The lookup uses the calling thread's UI culture, which is why worker threads take the
        /// main thread's cultures through setThreadCulture. A name with no entry in any resource
        /// file gives null.
        /// </summary>
        public string getString(string name)
        {
            return myResources.GetString(name);
        }

        public string getOnlineHelpFilename()
        {
            String onlineHelpFilename;
            String name;

            name = "OnlineHelp.filename";
            onlineHelpFilename = myResources.GetString(name);
            // The localized file name is appended to the resource folder path, so each language
            // can point to its own help file.
            return System.Windows.Forms.Application.StartupPath + "\\resource\\" + onlineHelpFilename;
        }

        public void setUICultureByName(string cultureName)
        {
            ourLogger.Info("** setUICultureByName called =" + cultureName);
            if (cultureName.Equals("Russian") || cultureName.Equals("russian") || cultureName.Equals("ru")) 
            {

                // A little hardbaked, but we need to set the UICulture directly,
                // not by looking it up in our list of supported languages. 
                this.setCulture("ru");
                if (null != onLanguageEvent)
                {
                    onLanguageEvent();
                }

            }
            else
            {

                // Matches the English name exactly; "Portuguese_Brazil", for example, selects
                // "pt-BR".
                foreach (Tuple aTuple in ourLanguages)
                {
                    if (aTuple.name.Equals(cultureName))
                    {
                        setCulture(aTuple.isoName);
                        if (null != onLanguageEvent)
                        {
                            onLanguageEvent();
                        }
                        return;
                    }
                }
                ourLogger.Warn("Unknown language in setCultureByName=" + cultureName);
            }
        }


        /// <summary>
        /// Copies both the UI and the formatting culture from the main thread, so strings and
        /// formatting on thread t match the main thread.
        /// </summary>
        public void setThreadCulture(Thread t)
        {
            t.CurrentUICulture = myMainThread.CurrentUICulture;
            t.CurrentCulture = myMainThread.CurrentCulture;

        }
    }
}
