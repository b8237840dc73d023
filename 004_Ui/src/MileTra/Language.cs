/*
 * Wraps a single, lazily created ResourceManager. getString looks a key up in this assembly's
 * resources for the current UI culture and returns null when the key is absent.
 */
namespace MileTra
{
    using System.Text;
    using System.Resources;
    using System.Reflection;

    class Language
    {
        static Language ourInstance = null;
        ResourceManager myResources;

        private Language()
        {
            this.setResource();
        }

        public static Language getInstance()
        {
            if (ourInstance == null)
            {
                ourInstance = new Language();
            }

            return ourInstance;
        }

        public string getString(string name)
        {
            return this.myResources.GetString(name);
        }

        /// <summary>
        /// Called by the constructor; calling it again replaces the manager with a new one for the
        /// same resources.
        /// </summary>
        public void setResource()
        {
            this.myResources = new ResourceManager("MileTra.Strings.Stringmaster.Outlook", Assembly.GetExecutingAssembly());
        }
    }
}
