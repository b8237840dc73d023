/*
 * Tracks every registered suite form, the forms flagged Sticky, and the group currently stuck to a
 * master form as reported by the master's GetStuckForms. Form events (Shown, VisibleChanged,
 * Disposed) and the master's minimize and close clicks feed into RefreshStuckForms. That method
 * makes newly stuck forms owned by the master, copying its TopMost and Opacity. It also releases
 * forms that left the group and restores their own taskbar, topmost and opacity settings. The
 * refreshing, minimized, hidden and showing-all flags suspend refreshes while the group is being
 * changed, because the Visible toggles re-enter the VisibleChanged handler. A mouse hook forwards
 * mouse activity to the form whose window lies under the pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elderix.Lib.Utils;
namespace Elderix.Suite.GuiLib 
{
    public class AFormManager : IDisposable
    {
        /// <summary>
        /// Form whose stuck group is tracked; the MasterForm setter keeps the form's own MasterForm
        /// flag in step with this field.
        /// </summary>
        private ASuiteForm m_masterForm = null;
        /// <summary>
        /// Applied to the master's Text only while it is stuck to others; otherwise the master's
        /// own Title is used.
        /// </summary>
        private string m_masterFormTitle = string.Empty;

        /// <summary>
        /// Re-entrancy guard, because RefreshStuckForms toggles Visible on forms, which raises
        /// VisibleChanged and would call back into it.
        /// </summary>
        private bool m_refreshing = false;
        /// <summary>
        /// Set by a minimize click and cleared in OnFrmVisibleChanged only once every stuck form is
        /// visible again.
        /// </summary>
        private bool m_masterMinimized = false;
        /// <summary>
        /// Set when the master becomes invisible or its close is clicked; cleared when the master
        /// is visible and stuck again.
        /// </summary>
        private bool m_masterHidden = false;
        private bool m_showingAllForms = false;
       
        /// <summary>
        /// Every registered form; the mouse handler scans this list.
        /// </summary>
        private FormList m_allForms = null;
        /// <summary>
        /// Forms whose Sticky was true when registered; a refresh scans them to release forms that
        /// left the group.
        /// </summary>
        private FormList m_stickyForms = null;
        /// <summary>
        /// Rebuilt on each refresh and may include the master itself, hence the checks against
        /// m_masterForm.
        /// </summary>
        private FormList m_stuckForms = null;

        private GlobalMouseHook m_hook = null;

        public FormList AllForms { get { return m_allForms; } }
        public FormList StickyForms { get { return m_stickyForms; } }
        public FormList StuckForms { get { return m_stuckForms; } }
        
        public ASuiteForm MasterForm
        {
            get { return m_masterForm; }
            set
            {
                // Assigning the same form does nothing; otherwise the old group is dropped before
                // the new master's group is gathered.
                if (m_masterForm != value)
                {
                    m_stuckForms.Clear();
                    if (m_masterForm != null)
                    {
                        m_masterForm.MasterForm = false;
                    }
                    if (value != null)
                    {
                        m_masterForm = value;
                        // The refresh runs before the new master's flag is set.
                        RefreshStuckForms();
                        m_masterForm.MasterForm = true;
                    }
                }
            }
        }

        public string MasterFormTitle
        {
            get { return m_masterFormTitle; }
            set
            {
                m_masterFormTitle = value;
            }
        }

        /// <summary>
        /// The lists are created before the hook starts, since the mouse handler walks m_allForms.
        /// </summary>
        public AFormManager()  
        {
            m_allForms = new FormList();
            m_stuckForms = new FormList();
            m_stickyForms = new FormList();
            m_hook = new GlobalMouseHook();
            m_hook.OnMouseActivity += new MouseEventHandler(OnMouseActivity);
            m_hook.Start();
        }


        /// <summary>
        /// Dispose the instance
        /// </summary>
        public void Dispose()
        {
            m_hook.Stop();
        }


        /// <summary>
        /// Sticky is read once here, so a later change of it does not move the form into or out of
        /// the sticky list. Disposal then deregisters the form through OnFrmDisposed.
        /// </summary>
        public void RegisterForm(ASuiteForm frm)
        {
            frm.Disposed += new EventHandler(OnFrmDisposed);
            frm.VisibleChanged += new EventHandler(OnFrmVisibleChanged);
            frm.Shown += new EventHandler(OnFrmShown);
            frm.MainFormMinimizeClicked += new EventHandler(frm_MainFormMinimizeClicked);
            frm.MainFormCloseClicked += new EventHandler(frm_MainFormCloseClicked);
            frm.MainFormRestoreClicked += new EventHandler(frm_MainFormRestoreClicked);

            m_allForms.AddForm(frm);
            if (frm.Sticky)
            {
                m_stickyForms.AddForm(frm);
            }
        }

        public void DeregisterForm(ASuiteForm frm)
        {
            m_allForms.RemoveForm(frm);
            if (frm.Sticky)
            {
                m_stickyForms.RemoveForm(frm);
            }
            // The group is recomputed only if the removed form was part of it.
            if (frm.IsStuckToOther)
            {
                RefreshStuckForms();
            }
        }

        public void RefreshStuckForms()
        {
            if (m_refreshing || m_masterMinimized || m_showingAllForms || m_masterHidden)
            {//We have not to refresh the stuck forms in that situation
                return;
            }
            m_refreshing = true;
            // Gathered fresh from the master, so forms that moved away simply drop out of the
            // list.
            m_stuckForms.Clear();
            if (m_masterForm != null)
            {
                m_masterForm.GetStuckForms(m_stuckForms);
                foreach (ASuiteForm frm in m_stuckForms)
                {
                    // Forms already marked stuck are left as they are; only newcomers are
                    // reparented.
                    if (!frm.IsStuckToOther)
                    {
                        if (frm.Visible == true)
                        {
                            frm.IsStuckToOther = true;
                            if (frm != m_masterForm)
                            {
                                frm.Visible = false;
                                //Owner form visibility hack for correct dialog on top
                                frm.ShowInTaskbar = false;
                                frm.Visible = true;
                                // The joined form follows the master's owner, topmost and opacity,
                                // so the group behaves as one window.
                                frm.Owner = m_masterForm;
                                frm.TopMost = m_masterForm.TopMost;
                                frm.Opacity = m_masterForm.Opacity;
                            }
                        }
                    }
                }
                // Frames that are not on stucking position 
                List<ASuiteForm> forms = new List<ASuiteForm>();
                // Only sticky forms are checked for release.
                foreach (ASuiteForm frm in m_stickyForms)
                {
                    if (!m_stuckForms.Contains(frm) && frm.IsStuckToOther)
                    {
                        frm.IsStuckToOther = false;
                        if (frm != m_masterForm)
                        {
                            frm.Owner = null;
                            forms.Add(frm);
                        }
                    }
                }
                //Owner form visibility hack for correct dialog on top
                if (forms.Count > 0)
                {
                    if (m_masterForm.Visible == true)
                    {
                        m_masterForm.Visible = false;
                        m_masterForm.Visible = true;
                    }
                    foreach (ASuiteForm frm in forms)
                    {
                        if (frm.Visible == true)
                        {
                            frm.Visible = false;
                            frm.ShowInTaskbar = true;
                            frm.Visible = true;
                        }
                        // Released forms get back their own settings; for example an
                        // OpacitySuiteForm of 80 gives Opacity 0.8.
                        frm.TopMost = frm.AutoHide || frm.AlwaysOnTop;
                        frm.Opacity = ((double)frm.OpacitySuiteForm) / 100;
                    }
                }
                
                //Title change here since the Title is better choosed here for a group
                if (m_masterForm.IsStuckToOther)
                {
                    m_masterForm.Text = m_masterFormTitle;
                }
                else
                {
                    m_masterForm.Text = m_masterForm.Title;
                }
            }
            m_refreshing = false;            // Unlock the method again
        }

        /// <summary>
        /// Shows each stuck form except the sender with the same arguments; the flag blocks nested
        /// calls and refreshes during the loop.
        /// </summary>
        public void ShowAllStuckForms(ASuiteForm sender, IWin32Window owner, bool autoHide, bool focus)
        {
            if (m_showingAllForms)
            {
                return;
            }
            m_showingAllForms = true;
            foreach (ASuiteForm frm in m_stuckForms)
            {
                if (frm != sender)
                {
                    frm.Show(owner, autoHide, focus);
                }
            }
            m_showingAllForms = false;
        }
        /// <summary>
        /// The master is skipped, so its opacity is left to the caller.
        /// </summary>
        public void SetOpacityToStuckForms(int opacity)
        {
            foreach (ASuiteForm frm in m_stuckForms)
            {
                if (frm != m_masterForm)
                {
                    frm.OpacitySuiteForm = opacity;
                }
            }
        }
        private void OnFrmDisposed(object sender, EventArgs e)
        {
            if (sender is ASuiteForm)
            {
                this.DeregisterForm(sender as ASuiteForm);
            }
        }

        private void OnFrmVisibleChanged(object sender, EventArgs e)
        {
            ASuiteForm frm = sender as ASuiteForm;
            if (frm != null)
            {
                // Only the master's visibility drives the hidden flag.
                if (frm == m_masterForm)
                {
                    if (frm.Visible)
                    {
                        // The master is in its own stuck set, so every refresh while it is visible
                        // marks it stuck, alone or not; the hidden state is cleared when it comes back.
                        if (m_masterHidden)
                        {
                            if (frm.IsStuckToOther)
                            {
                                m_masterHidden = false;
                            }
                        }
                    }
                    else
                    {
                        m_masterHidden = true;
                    }
                }
                // Changes made by a refresh itself, and forms that are not sticky, are ignored.
                if (!m_refreshing && frm.Sticky)
                {
                    // A minimized group counts as restored only when all its stuck forms are
                    // visible.
                    if (m_masterMinimized && m_stuckForms.Contains(frm))
                    {
                        bool allIsVisible = true;
                        foreach (ASuiteForm form in m_stuckForms)
                        {
                            if (!form.Visible)
                            {
                                allIsVisible = false;
                                break;
                            }
                        }
                        if (allIsVisible)
                        {
                            m_masterMinimized = false;
                        }
                    }
                    // In the normal case any visibility change of a sticky form regroups the
                    // forms.
                    if(!m_masterHidden && !m_masterMinimized && !frm.IsShowingHidingWithMaster)
                    { 
                        RefreshStuckForms();
                        return;
                    }
                    // The flag is consumed so the next visibility change of this form refreshes
                    // again.
                    if (frm.IsShowingHidingWithMaster)
                    {
                        frm.IsShowingHidingWithMaster = false;
                    }
                }
            }
        }

        private void OnFrmShown(object sender, EventArgs e)
        {
            if (sender is ASuiteForm)
            {
                if (((ASuiteForm)sender).Sticky)
                {
                    this.RefreshStuckForms();
                }
            }
        }

        /// <summary>
        /// A visible form matches when the window under the point is the form itself or a control
        /// inside it, so an overlapping form is not picked by its bounds alone. The last match in
        /// the list wins, gets the event, and every other form has MouseOverForm cleared.
        /// </summary>
        private void OnMouseActivity(object sender, MouseEventArgs e)
        {
            ASuiteForm frm = null;
            foreach (ASuiteForm f in m_allForms)
            {
                bool found = false;
                if (f.Visible)
                {
                    if (f.Bounds.Contains(e.Location))
                    {
                        Win32.POINT point = new Win32.POINT(e.Location.X, e.Location.Y);
                        IntPtr handle = User32.WindowFromPoint(point);
                        if (handle == f.Handle)
                        {
                            found = true; 
                        }
                        else
                        {
                            // A child control's handle is mapped back to its form.
                            Control ctrl = Control.FromHandle(handle);
                            if (ctrl != null)
                            {
                                Form ownerForm = ctrl.FindForm();
                                if(ownerForm != null && ownerForm.Handle == f.Handle)
                                {
                                    found = true;
                                }
                            }
                        }
                    }
                }
                if (found)
                {
                    frm = f;
                }
            }
            if (frm != null)
            {
                frm.OnMouseEventExternal(e);
                foreach (ASuiteForm f in m_allForms)
                {
                    if (f != frm)
                    {
                        f.MouseOverForm = false;
                    }
                }
            }
        }
        /// <summary>
        /// Refreshes stay suspended until the visibility handler sees the whole group visible
        /// again.
        /// </summary>
        private void frm_MainFormMinimizeClicked(object sender, EventArgs e)
        {
            m_masterMinimized = true;
        }

        /// <summary>
        /// Closing the master hides the whole group and suspends refreshes.
        /// </summary>
        private void frm_MainFormCloseClicked(object sender, EventArgs e)
        {
            m_masterHidden = true;
            foreach (ASuiteForm frm in m_stuckForms)
            {
                frm.Hide();
            }
        }
        private void frm_MainFormRestoreClicked(object sender, EventArgs e)
        {
        }
   }
}
