// Stands in for Add-in Express (AddinExpress.MSO): the add-in module, its command bars, ribbon and
// context-menu controls, and the Outlook events, with only the members the add-in calls. The host
// connects the module and raises events and clicks through the Raise/Execute members.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public enum ADXOfficeHostApp { ohaOutlook }
    public enum ADXOlExplorerItemTypes { olexpContact }
    public enum ADXOlInspectorItemTypes { olinspContact }
    public enum ADXMsoButtonStyle { msoButtonIcon, msoButtonIconAndCaption }
    public enum ADXRibbons { adxrOlInspector, adxrOlExplorer }
    public enum ADXRibbonXItemSize { adxRibbonXItemSizeLarge }
    public enum ADXRibbonXControlSize { adxRibbonXControlSizeLarge }

    public interface IRibbonControl { }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);
    public delegate void ADXOlExplorer_EventHandler(object sender, object explorer);
    public delegate void ADXRibbonCreateMenu_EventHandler(object sender, ADXRibbonCreateMenuEventArgs e);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public class ADXAddinModule : Component
    {
        public static ADXAddinModule CurrentInstance { get; private set; }
        public object HostApplication { get; private set; }
        public string HostVersion { get; private set; }
        public string AddinName { get; set; }
        public bool RegisterForAllUsers { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public event ADXEvents_EventHandler AddinInitialize;

        public virtual IContainer GetContainer() { return null; }
        public virtual void UninstallControls() { }

        // The host loads the add-in: its command bar controls get connected, then AddinInitialize.
        public void OnConnection(object application, string hostVersion)
        {
            CurrentInstance = this;
            HostApplication = application;
            HostVersion = hostVersion;
            foreach (ADXCommandBar bar in GetContainer().Components.OfType<ADXCommandBar>())
                foreach (ADXCommandBarControl control in bar.Controls) control.IsConnected = true;
            AddinInitialize?.Invoke(this, EventArgs.Empty);
        }

        // Outlook finds COM add-ins under Software\Microsoft\Office\Outlook\Addins\<ProgId>.
        public static void ADXRegister(Type t)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Outlook\Addins\" + System.Runtime.InteropServices.Marshal.GenerateProgIdForType(t)))
                key.SetValue("LoadBehavior", 3);
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\Outlook\Addins\" + System.Runtime.InteropServices.Marshal.GenerateProgIdForType(t), false);
        }
    }

    public class ADXOutlookAppEvents : Component
    {
        public ADXOutlookAppEvents(IContainer container) { container.Add(this); }
        public event ADXOlInspector_EventHandler InspectorAddCommandBars;
        public event ADXOlExplorer_EventHandler ExplorerSelectionChange;
        public void RaiseInspectorAddCommandBars(object inspector, string folderName) { InspectorAddCommandBars?.Invoke(this, inspector, folderName); }
        public void RaiseExplorerSelectionChange(object explorer) { ExplorerSelectionChange?.Invoke(this, explorer); }
    }

    public class ADXCommandBarControlCollection : List<ADXCommandBarControl>
    {
        public ADXCommandBarControl Add(Type type)
        {
            ADXCommandBarControl control = (ADXCommandBarControl)Activator.CreateInstance(type);
            Add(control);
            return control;
        }
    }

    public class ADXCommandBar : Component
    {
        public ADXCommandBar(IContainer container) { container.Add(this); }
        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public string Description { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool UseForRibbon { get; set; }
        public ADXCommandBarControlCollection Controls { get; } = new ADXCommandBarControlCollection();
    }

    public class ADXContextMenu : ADXCommandBar
    {
        public ADXContextMenu(IContainer container) : base(container) { }
        public ADXOfficeHostApp SupportedApp { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
    }

    public class ADXOlInspectorCommandBar : ADXCommandBar
    {
        public ADXOlInspectorCommandBar(IContainer container) : base(container) { }
        public ADXOlInspectorItemTypes ItemTypes { get; set; }
    }

    public class ADXOlExplorerCommandBar : ADXCommandBar
    {
        public ADXOlExplorerCommandBar(IContainer container) : base(container) { }
    }

    public class ADXCommandBarControl : Component
    {
        public ADXCommandBarControl() { }
        public ADXCommandBarControl(IContainer container) { container.Add(this); }
        public int AfterID { get; set; }
        public bool BeginGroup { get; set; }
        public string Caption { get; set; }
        public string ControlTag { get; set; }
        public string DescriptionText { get; set; }
        public string TooltipText { get; set; }
        public string Tag { get; set; }
        public int Id { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool IsConnected { get; set; }
        public ADXOlExplorerItemTypes OlExplorerItemTypes { get; set; }
        public ADXOlInspectorItemTypes OlInspectorItemTypes { get; set; }
    }

    public class ADXCommandBarButton : ADXCommandBarControl
    {
        public ADXCommandBarButton() { }
        public ADXCommandBarButton(IContainer container) : base(container) { }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }
        public event ADXClick_EventHandler Click;
        public void Execute() { Click?.Invoke(this); }
    }

    public class ADXCommandBarPopup : ADXCommandBarControl
    {
        public ADXCommandBarPopup(IContainer container) : base(container) { }
        public ADXCommandBarControlCollection Controls { get; } = new ADXCommandBarControlCollection();
    }

    public class ADXRibbonControl : Component
    {
        public ADXRibbonControl() { }
        public ADXRibbonControl(IContainer container) { container.Add(this); }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public bool Enabled { get; set; } = true;
        public List<ADXRibbonControl> Controls { get; } = new List<ADXRibbonControl>();
    }

    public class ADXRibbonTab : ADXRibbonControl
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
        public string IdMso { get; set; }
    }

    public class ADXRibbonGroup : ADXRibbonControl
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
    }

    public class ADXRibbonContextMenu : ADXRibbonControl
    {
        public ADXRibbonContextMenu(IContainer container) : base(container) { }
        public List<string> ContextMenuNames { get; } = new List<string>();
    }

    public class ADXRibbonButton : ADXRibbonControl
    {
        public ADXRibbonButton() { }
        public ADXRibbonButton(IContainer container) : base(container) { }
        public int Tag { get; set; }
        public event ADXRibbonOnAction_EventHandler OnClick;
        public void Execute() { OnClick?.Invoke(this, null, false); }
    }

    // A dynamic menu is filled anew by its OnCreate handler each time it opens.
    public class ADXRibbonMenu : ADXRibbonControl
    {
        public ADXRibbonMenu(IContainer container) : base(container) { }
        public bool Dynamic { get; set; }
        public ADXRibbonXItemSize ItemSize { get; set; }
        public ADXRibbonXControlSize Size { get; set; }
        public string Title { get; set; }
        public event ADXRibbonCreateMenu_EventHandler OnCreate;
        public void Open() { OnCreate?.Invoke(this, new ADXRibbonCreateMenuEventArgs(this)); }
    }

    public class ADXRibbonCreateMenuEventArgs : EventArgs
    {
        private readonly ADXRibbonMenu myMenu;
        public ADXRibbonCreateMenuEventArgs(ADXRibbonMenu menu) { myMenu = menu; }
        public void Clear() { myMenu.Controls.Clear(); }
        public void AddControl(ADXRibbonControl control) { myMenu.Controls.Add(control); }
    }
}
