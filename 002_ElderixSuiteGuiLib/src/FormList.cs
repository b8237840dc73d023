/*
 * A list of suite forms whose AddForm and RemoveForm skip duplicates and absent forms and return
 * whether the list changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elderix.Suite.GuiLib
{
    public class FormList : List<ASuiteForm>
    {
        public bool AddForm(ASuiteForm frm)
        {
            if (!this.Contains(frm))
            {
                base.Add(frm);
                return true;
            }
            return false;
        }

        public bool RemoveForm(ASuiteForm frm)
        {
            if (this.Contains(frm))
            {
                base.Remove(frm);
                return true;
            }
            return false;
        }
    }
}
