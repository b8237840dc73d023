/*
 * Creates one shared FormManager on the first getInstance call and hands out the single
 * AFormManager built in its private constructor, so every caller shares one instance.
 */
using Elderix.Suite.GuiLib;

namespace Ui
{
    public class FormManager
    {
        static FormManager ourInstance;
        AFormManager myFormManager;

        FormManager()
        {
            myFormManager = new AFormManager();
        }

        public static FormManager getInstance()
        {
            if (ourInstance == null)
            {
                ourInstance = new FormManager();
            }

            return ourInstance;
        }

        public AFormManager getFormManager()
        {
            return myFormManager;
        }
    }
}
