/*
 * Adds "call" controls for Outlook contacts to explorer and inspector command bars, the ribbon and
 * context menus, and routes the user's choice either to a CallContact dialog or straight to
 * Communication.sendNumber. InitializeComponent builds every control and wires the handlers, and
 * onAddinInitialize then prepares the host, starts Communication and applies localized texts.
 * Explorer selection changes and new inspector command bars show or hide the buttons and refill
 * the number popups from a ContactItemHelper. The ribbon menu is rebuilt each time it opens.
 * Outlook COM objects fetched by the handlers are released with Marshal.ReleaseComObject in
 * finally blocks, so they are not held past each event.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;

namespace MileTra {  
    
    // Add-in Express Add-in Module
    [GuidAttribute("75201FCC-D096-4F2A-9ED0-904717CD250A"), ProgId("MileTra.AddinModule")]
    public class AddinModule : AddinExpress.MSO.ADXAddinModule {
        /// <summary>
        /// Command-bar context menu holding myContextMenuCallButton; onAddinInitialize decides by
        /// host version whether it also serves ribbon-based Outlook.
        /// </summary>
        private ADXContextMenu myContextMenu;
        private ADXOlInspectorCommandBar myInspectorCommandBar;
        private ADXOutlookAppEvents myOutlookEvents;
        private ADXRibbonTab myRibbonTab;
        private ADXOlExplorerCommandBar myExplorerCommandBar;
        /// <summary>
        /// The 16x16 image is used by the command-bar buttons and the ribbon context button;
        /// myImageListBig holds the 32x32 image for the large ribbon menu.
        /// </summary>
        private ImageList myImageList;
        private ImageList myImageListBig;
        private ADXCommandBarButton myContextMenuCallButton;
        private ADXCommandBarButton myInspectorCommandBarCallButton;
        /// <summary>
        /// Its entries are not fixed: setPopup clears them and adds one per phone number of the
        /// open contact.
        /// </summary>
        private ADXCommandBarPopup myInspectorCommandBarCallPopup;
        private ADXRibbonGroup myRibbonGroup;
        /// <summary>
        /// Dynamic menu whose items are rebuilt in onRibbonCallMenuOpen each time it opens, not at
        /// design time.
        /// </summary>
        private ADXRibbonMenu myRibbonMenu;
        private ADXCommandBarButton myExplorerCommandBarCallButton;
        private ADXCommandBarPopup myExplorerCommandBarCallPopup;
        private ADXRibbonContextMenu myRibbonContextMenu;
        private ADXRibbonButton myRibbonButton;
        private IContainer components;
        /// <summary>
        /// Every control and every event subscription is created inside InitializeComponent, so no
        /// handler in this class fires unless it has run.
        /// </summary>
        public AddinModule()  {
            InitializeComponent();
        }
        
        /// <summary>
        /// Runs once when the add-in initializes.
        /// </summary>
        private void onAddinInitialize(System.Object sender, System.EventArgs e) {
			Application.EnableVisualStyles();

			// Explorer call button and popup start hidden; onExplorerSelectionChange shows them
			// only when a contact in a contacts folder is selected.
			myExplorerCommandBarCallButton.Visible = false;
            myExplorerCommandBarCallPopup.Visible = false;

            // A host version beginning with "14.0" turns UseForRibbon off for the command-bar
            // context menu; any other version turns it on.
            if (HostVersion.StartsWith("14.0"))
            {
                myContextMenu.UseForRibbon = false;
            }
            else
            {
                myContextMenu.UseForRibbon = true;
            }
            // Communication is initialized before any control can be clicked, because onPopupClick
            // and onRibbonCallButtonClick send numbers through it.
            Communication.getInstance().init();
            // Runs after setup and replaces many of the English designer texts set in
            // InitializeComponent.
            globalizeText();
		}
        
        /// <summary>
        /// Creates all controls with components as their container and sets their design-time
        /// properties. onCommandBarCallButtonClick handles both the inspector and the explorer call
        /// button and tells them apart by sender. Captions set here are defaults that globalizeText
        /// overwrites for the controls it lists.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.myContextMenu = new AddinExpress.MSO.ADXContextMenu(this.components);
            this.myContextMenuCallButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.myImageList = new System.Windows.Forms.ImageList(this.components);
            this.myInspectorCommandBar = new AddinExpress.MSO.ADXOlInspectorCommandBar(this.components);
            this.myInspectorCommandBarCallButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.myInspectorCommandBarCallPopup = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.myOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.myRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.myRibbonGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.myRibbonMenu = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.myImageListBig = new System.Windows.Forms.ImageList(this.components);
            this.myExplorerCommandBar = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.myExplorerCommandBarCallButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.myExplorerCommandBarCallPopup = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.myRibbonContextMenu = new AddinExpress.MSO.ADXRibbonContextMenu(this.components);
            this.myRibbonButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            // 
            // myContextMenu
            // 
            this.myContextMenu.CommandBarName = "Context Menu";
            this.myContextMenu.CommandBarTag = "a704b085-e482-4981-ad37-8f0d420dbf2f";
            this.myContextMenu.Controls.Add(this.myContextMenuCallButton);
            this.myContextMenu.SupportedApp = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.myContextMenu.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.myContextMenu.Temporary = true;
            this.myContextMenu.UpdateCounter = 20;
            // 
            // myContextMenuCallButton
            // 
            this.myContextMenuCallButton.AfterID = 568;
            this.myContextMenuCallButton.Caption = "Call using TelviTec 2380";
            this.myContextMenuCallButton.ControlTag = "505c4b67-cf5f-40c6-b76c-0be6dd433c54";
            this.myContextMenuCallButton.DescriptionText = "Call using TelviTec 2380";
            this.myContextMenuCallButton.Image = 0;
            this.myContextMenuCallButton.ImageList = this.myImageList;
            this.myContextMenuCallButton.ImageTransparentColor = System.Drawing.Color.White;
            this.myContextMenuCallButton.OlExplorerItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olexpContact;
            this.myContextMenuCallButton.OlInspectorItemTypes = AddinExpress.MSO.ADXOlInspectorItemTypes.olinspContact;
            this.myContextMenuCallButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIconAndCaption;
            this.myContextMenuCallButton.Temporary = true;
            this.myContextMenuCallButton.TooltipText = "Call  the selected contact using TelviTec 2380";
            this.myContextMenuCallButton.UpdateCounter = 13;
            this.myContextMenuCallButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.onContextMenuButtonCallClick);
            // 
            // myImageList
            // 
            this.myImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("myImageList.ImageStream")));
            this.myImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.myImageList.Images.SetKeyName(0, "16x16.png");
            // 
            // myInspectorCommandBar
            // 
            this.myInspectorCommandBar.CommandBarName = "Standard";
            this.myInspectorCommandBar.CommandBarTag = "b9efaa10-5602-4f0e-be6d-8228759638b8";
            this.myInspectorCommandBar.Controls.Add(this.myInspectorCommandBarCallButton);
            this.myInspectorCommandBar.Controls.Add(this.myInspectorCommandBarCallPopup);
            this.myInspectorCommandBar.Description = "MileTra";
            this.myInspectorCommandBar.ItemTypes = AddinExpress.MSO.ADXOlInspectorItemTypes.olinspContact;
            this.myInspectorCommandBar.Temporary = true;
            this.myInspectorCommandBar.UpdateCounter = 30;
            this.myInspectorCommandBar.UseForRibbon = true;
            // 
            // myInspectorCommandBarCallButton
            // 
            this.myInspectorCommandBarCallButton.BeginGroup = true;
            this.myInspectorCommandBarCallButton.Caption = "TelviTec 2380";
            this.myInspectorCommandBarCallButton.ControlTag = "6526105e-de41-4e74-93e0-9e5fb33d5511";
            this.myInspectorCommandBarCallButton.DescriptionText = "Call using TelviTec 2380";
            this.myInspectorCommandBarCallButton.Image = 0;
            this.myInspectorCommandBarCallButton.ImageList = this.myImageList;
            this.myInspectorCommandBarCallButton.ImageTransparentColor = System.Drawing.Color.White;
            this.myInspectorCommandBarCallButton.OlExplorerItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olexpContact;
            this.myInspectorCommandBarCallButton.OlInspectorItemTypes = AddinExpress.MSO.ADXOlInspectorItemTypes.olinspContact;
            this.myInspectorCommandBarCallButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
            this.myInspectorCommandBarCallButton.Temporary = true;
            this.myInspectorCommandBarCallButton.TooltipText = "Call  the selected contact using TelviTec 2380";
            this.myInspectorCommandBarCallButton.UpdateCounter = 12;
            this.myInspectorCommandBarCallButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.onCommandBarCallButtonClick);
            // 
            // myInspectorCommandBarCallPopup
            // 
            this.myInspectorCommandBarCallPopup.Caption = "Call";
            this.myInspectorCommandBarCallPopup.ControlTag = "2a5eac66-2676-4117-a52d-5c344da15b33";
            this.myInspectorCommandBarCallPopup.DescriptionText = "TelviTec 2380";
            this.myInspectorCommandBarCallPopup.OlExplorerItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olexpContact;
            this.myInspectorCommandBarCallPopup.OlInspectorItemTypes = AddinExpress.MSO.ADXOlInspectorItemTypes.olinspContact;
            this.myInspectorCommandBarCallPopup.Temporary = true;
            this.myInspectorCommandBarCallPopup.TooltipText = "Call  the selected contact using TelviTec 2380";
            this.myInspectorCommandBarCallPopup.UpdateCounter = 5;
            // 
            // myOutlookEvents
            // 
            this.myOutlookEvents.InspectorAddCommandBars += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.onInspectorAddCommandBar);
            this.myOutlookEvents.ExplorerSelectionChange += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.onExplorerSelectionChange);
            // 
            // myRibbonTab
            // 
            this.myRibbonTab.Caption = "TelviTec 2380";
            this.myRibbonTab.Controls.Add(this.myRibbonGroup);
            this.myRibbonTab.Id = "adxRibbonTab_b8e7e58731754ee9b422474607278c66";
            this.myRibbonTab.IdMso = "TabContact";
            this.myRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.adxrOlInspector;
            // 
            // myRibbonGroup
            // 
            this.myRibbonGroup.Caption = "Elderix";
            this.myRibbonGroup.Controls.Add(this.myRibbonMenu);
            this.myRibbonGroup.Id = "adxRibbonGroup_a13a461582d044ffa7f3c6ffefaf34c1";
            this.myRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.myRibbonGroup.Ribbons = AddinExpress.MSO.ADXRibbons.adxrOlInspector;
            this.myRibbonGroup.SuperTip = "Call  the selected contact using TelviTec 2380";
            // 
            // myRibbonMenu
            // 
            this.myRibbonMenu.Caption = "Call";
            this.myRibbonMenu.Description = "Call  the selected contact using TelviTec 2380";
            this.myRibbonMenu.Dynamic = true;
            this.myRibbonMenu.Id = "adxRibbonMenu_8e922b058b684d838fab0bb8042214cf";
            this.myRibbonMenu.Image = 0;
            this.myRibbonMenu.ImageList = this.myImageListBig;
            this.myRibbonMenu.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.myRibbonMenu.ItemSize = AddinExpress.MSO.ADXRibbonXItemSize.adxRibbonXItemSizeLarge;
            this.myRibbonMenu.Ribbons = AddinExpress.MSO.ADXRibbons.adxrOlInspector;
            this.myRibbonMenu.ScreenTip = "Call Contact";
            this.myRibbonMenu.Size = AddinExpress.MSO.ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
            this.myRibbonMenu.SuperTip = "Call  the selected contact using TelviTec 2380";
            this.myRibbonMenu.Title = "Call";
            this.myRibbonMenu.OnCreate += new AddinExpress.MSO.ADXRibbonCreateMenu_EventHandler(this.onRibbonCallMenuOpen);
            // 
            // myImageListBig
            // 
            this.myImageListBig.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("myImageListBig.ImageStream")));
            this.myImageListBig.TransparentColor = System.Drawing.Color.Transparent;
            this.myImageListBig.Images.SetKeyName(0, "32x32.png");
            // 
            // myExplorerCommandBar
            // 
            this.myExplorerCommandBar.CommandBarName = "Standard";
            this.myExplorerCommandBar.CommandBarTag = "3dcb952d-51aa-472c-a6ec-b04aef8520c3";
            this.myExplorerCommandBar.Controls.Add(this.myExplorerCommandBarCallButton);
            this.myExplorerCommandBar.Controls.Add(this.myExplorerCommandBarCallPopup);
            this.myExplorerCommandBar.Description = "TelviTec 2380";
            this.myExplorerCommandBar.Temporary = true;
            this.myExplorerCommandBar.UpdateCounter = 26;
            // 
            // myExplorerCommandBarCallButton
            // 
            this.myExplorerCommandBarCallButton.BeginGroup = true;
            this.myExplorerCommandBarCallButton.Caption = "Call";
            this.myExplorerCommandBarCallButton.ControlTag = "a29f216b-2e09-4f6c-89b7-d91171eafe02";
            this.myExplorerCommandBarCallButton.DescriptionText = "Call using TelviTec 2380";
            this.myExplorerCommandBarCallButton.Image = 0;
            this.myExplorerCommandBarCallButton.ImageList = this.myImageList;
            this.myExplorerCommandBarCallButton.ImageTransparentColor = System.Drawing.Color.White;
            this.myExplorerCommandBarCallButton.OlExplorerItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olexpContact;
            this.myExplorerCommandBarCallButton.OlInspectorItemTypes = AddinExpress.MSO.ADXOlInspectorItemTypes.olinspContact;
            this.myExplorerCommandBarCallButton.Style = AddinExpress.MSO.ADXMsoButtonStyle.msoButtonIcon;
            this.myExplorerCommandBarCallButton.Temporary = true;
            this.myExplorerCommandBarCallButton.TooltipText = "Call  the selected contact using TelviTec 2380";
            this.myExplorerCommandBarCallButton.UpdateCounter = 12;
            this.myExplorerCommandBarCallButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.onCommandBarCallButtonClick);
            // 
            // myExplorerCommandBarCallPopup
            // 
            this.myExplorerCommandBarCallPopup.Caption = "Call";
            this.myExplorerCommandBarCallPopup.ControlTag = "3b21d429-3a15-42f3-a81b-b6ce27a29aca";
            this.myExplorerCommandBarCallPopup.DescriptionText = "TelviTec 2380";
            this.myExplorerCommandBarCallPopup.OlExplorerItemTypes = AddinExpress.MSO.ADXOlExplorerItemTypes.olexpContact;
            this.myExplorerCommandBarCallPopup.OlInspectorItemTypes = AddinExpress.MSO.ADXOlInspectorItemTypes.olinspContact;
            this.myExplorerCommandBarCallPopup.Temporary = true;
            this.myExplorerCommandBarCallPopup.TooltipText = "Call  the selected contact using TelviTec 2380";
            this.myExplorerCommandBarCallPopup.UpdateCounter = 5;
            // 
            // myRibbonContextMenu
            // 
            this.myRibbonContextMenu.ContextMenuNames.AddRange(new string[] {
            "Outlook.Explorer.ContextMenuContactItem",
            "Outlook.Explorer.ContextMenuContactsMoreActions"});
            this.myRibbonContextMenu.Controls.Add(this.myRibbonButton);
            this.myRibbonContextMenu.Ribbons = AddinExpress.MSO.ADXRibbons.adxrOlExplorer;
            // 
            // myRibbonButton
            // 
            this.myRibbonButton.Caption = "Call using TelviTec 2380";
            this.myRibbonButton.Description = "Call using TelviTec 2380";
            this.myRibbonButton.Id = "adxRibbonButton_07c3e46676e44dbf9df875454fae3ff5";
            this.myRibbonButton.Image = 0;
            this.myRibbonButton.ImageList = this.myImageList;
            this.myRibbonButton.ImageTransparentColor = System.Drawing.Color.White;
            this.myRibbonButton.Ribbons = AddinExpress.MSO.ADXRibbons.adxrOlExplorer;
            this.myRibbonButton.ScreenTip = "Call  the selected contact using TelviTec 2380";
            this.myRibbonButton.SuperTip = "Call  the selected contact using TelviTec 2380";
            this.myRibbonButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.onRibbonContextButtonClick);
            // 
            // AddinModule
            // 
            this.AddinName = "TelviTec 2380";
            this.RegisterForAllUsers = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.onAddinInitialize);

        }
        
        /// <summary>
        /// Creates the container on first use when it is null, so callers always get a non-null
        /// container.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer() {
            if ((this.components == null)) {
                this.components = new System.ComponentModel.Container();
            }
            return this.components;
        }
        
        /// <summary>
        /// COM registration hook; registration is handed to ADXRegister, and RegisterForAllUsers is
        /// set in InitializeComponent.
        /// </summary>
        [ComRegisterFunctionAttribute()]
        public static void AddinRegister(System.Type t) {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }
        
        /// <summary>
        /// COM unregistration hook, handed to ADXUnregister.
        /// </summary>
        [ComUnregisterFunctionAttribute()]
        public static void AddinUnregister(System.Type t) {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }
        
        public override void UninstallControls() {
            base.UninstallControls();
        }

        /// <summary>
        /// The as-cast yields null instead of throwing when the running module is not an
        /// AddinModule.
        /// </summary>
        public static AddinModule CurrentInstance {
            get {
                return AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        /// <summary>
        /// Null if the host application is not an Outlook _Application.
        /// </summary>
        public Microsoft.Office.Interop.Outlook._Application OutlookApp {
            get {
                return HostApplication as Microsoft.Office.Interop.Outlook._Application;
            }
        }
        #region custom methods

        /// <summary>
        /// Recomputes the explorer controls on every selection change. Only the first selected item
        /// matters, because Outlook selections are 1-based.
        /// </summary>
        private void onExplorerSelectionChange(object sender, System.Object explorer)  {

            // Reads the active explorer itself instead of using the explorer argument.
            Microsoft.Office.Interop.Outlook.Explorer myExplorer = OutlookApp.ActiveExplorer();
            MAPIFolder folder = myExplorer.CurrentFolder;

            try
            {
                // CompareTo returning 0 means the folder's default item type is olContactItem. For
                // any other folder the controls are hidden.
                if (folder.DefaultItemType.CompareTo(OlItemType.olContactItem) == 0) {
                    // The Count check short-circuits, so Selection[1] is never read on an empty
                    // selection.
                    if ((myExplorer.Selection.Count > 0) && (myExplorer.Selection[1] is ContactItem)) {
                        // setPopup releases the contact it is given, so the selected item is not
                        // used again after this call.
                        setPopup(myExplorerCommandBarCallPopup, (ContactItem)myExplorer.Selection[1]);
                        setExplorerButtons(true);
                        return;
                    } else {
                        setExplorerButtons(false);
                        return;
                    }
                } else {
                    setExplorerButtons(false);
                    return;
                }
            } finally
            {
                // Executes on each return path above, releasing the folder before the explorer.
                Marshal.ReleaseComObject(folder);
                Marshal.ReleaseComObject(myExplorer);
            }

        }

        /// <summary>
        /// Applies one visibility state to the context-menu button and to both explorer bar
        /// controls. Controls that are not connected are skipped.
        /// </summary>
        private void setExplorerButtons(bool state) {
            if (myContextMenuCallButton.IsConnected) {
                myContextMenuCallButton.Visible = state;
            }
            if (myExplorerCommandBarCallButton.IsConnected) {
                myExplorerCommandBarCallButton.Visible = state;
            }
            if (myExplorerCommandBarCallPopup.IsConnected) {
                myExplorerCommandBarCallPopup.Visible = state;
            }
        }

        /// <summary>
        /// Fires when an inspector builds its command bars. A contact item shows the inspector
        /// controls and fills the popup; any other item hides them.
        /// </summary>
        private void onInspectorAddCommandBar(object sender, System.Object inspector, string folderName) {
            Microsoft.Office.Interop.Outlook.Inspector myInspector = (Microsoft.Office.Interop.Outlook.Inspector)inspector;

            if (myInspector.CurrentItem is Microsoft.Office.Interop.Outlook.ContactItem) {

                // CurrentItem is read a second time for the cast after the type test above.
                Microsoft.Office.Interop.Outlook.ContactItem myContactItem = (Microsoft.Office.Interop.Outlook.ContactItem)myInspector.CurrentItem;
                try {
                    if (myContactItem != null) {
                        // Buttons are made visible before setPopup fills the popup with the
                        // contact's numbers.
                        setInspectorButtons(true);
                        setPopup(myInspectorCommandBarCallPopup, myContactItem);
                        return;
                    }else {
                        setInspectorButtons(false);
                        return;
                    }
                } finally {
                    Marshal.ReleaseComObject(myContactItem);
                }
            }else {
                setInspectorButtons(false);
                return;
            }

        }

        /// <summary>
        /// Same pattern as setExplorerButtons: only connected inspector controls get the new state.
        /// </summary>
        private void setInspectorButtons(bool state) {
            if (myInspectorCommandBarCallButton.IsConnected) {
                myInspectorCommandBarCallButton.Visible = state;
            }
            if (myInspectorCommandBarCallPopup.IsConnected) {
                myInspectorCommandBarCallPopup.Visible = state;
            }
        }

        /// <summary>
        /// The context-menu button always acts on the active explorer's selection.
        /// </summary>
        private void onContextMenuButtonCallClick(object sender) {
		openCallDialog();
        }

        private void onCommandBarCallButtonClick(object sender) {
            // A click on the inspector button uses the contact open in the inspector. Every other
            // sender falls through to the explorer selection.
            if (sender == myInspectorCommandBarCallButton) {
                openInspectorCallDialog();
                return;
            }
            openCallDialog();
        }

        /// <summary>
        /// Does nothing when no inspector window is active. Otherwise the item is released before
        /// the inspector, in the nested finally blocks.
        /// </summary>
        private void openInspectorCallDialog() {
            Microsoft.Office.Interop.Outlook.Inspector myInspector = OutlookApp.ActiveInspector();
            if (myInspector == null) {
                return;
            }
            try
            {
                object myItem = myInspector.CurrentItem;
                try
                {
                    showCallDialog(myItem);
                }finally {
                    Marshal.ReleaseComObject(myItem);
                }
            }finally
            {
                Marshal.ReleaseComObject(myInspector);
            }
        }

        private void onRibbonContextButtonClick(System.Object sender, IRibbonControl control, bool pressed)
        {
            openCallDialog();
        }

        /// <summary>
        /// Shows the dialog for the first selected item only. An empty selection leads to no
        /// dialog, but the explorer is still released.
        /// </summary>
        private void openCallDialog() {
            Microsoft.Office.Interop.Outlook.Explorer myExplorer = OutlookApp.ActiveExplorer();
            try
            {
                if (myExplorer.Selection.Count > 0)
                {
                    object myItem = myExplorer.Selection[1];
                    try
                    {
                        showCallDialog(myItem);
                    }finally {
                        Marshal.ReleaseComObject(myItem);
                    }
                }
            }finally
            {
                Marshal.ReleaseComObject(myExplorer);
            }
        }

        /// <summary>
        /// Items that are not contacts are ignored. The dialog is shown modally only when init
        /// accepts the contact, and it is disposed whether or not it was shown.
        /// </summary>
        private void showCallDialog(object myItem) {
            if (myItem is ContactItem)
            {
                CallContact myDialog = new CallContact();
                if (myDialog.init((ContactItem)myItem)) {
                    myDialog.ShowDialog();
                }
                myDialog.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds the popup from the contact's numbers, with one button per helper entry. For
        /// example, a contact whose helper holds label "Home" with number "12345" at index 0 gets a
        /// button captioned "Home : 12345" whose Tag is "12345". The contact is released in the
        /// finally block even when the popup is not connected and nothing is rebuilt.
        /// </summary>
        private void setPopup(ADXCommandBarPopup popup, ContactItem contact) {

            try
            {
                if (popup.IsConnected)
                {
                    ContactItemHelper myContactItemHelper = new ContactItemHelper(contact);
                    // Clearing first keeps buttons from the previously selected contact from
                    // staying in the popup.
                    popup.Controls.Clear();

                    if (myContactItemHelper.getItemCount() > 0)
                    {
                        for (int i = 0; i < myContactItemHelper.getItemCount(); i++)
                        {
                            ADXCommandBarButton button = (ADXCommandBarButton)popup.Controls.Add(typeof(ADXCommandBarButton));
                            button.Caption = myContactItemHelper.getLabel(i) + " : " + myContactItemHelper.getNumber(i);
                            // Each added button gets a fresh GUID ControlTag.
                            button.ControlTag = Guid.NewGuid().ToString();
                            button.Id = 1;
                            // The Tag carries the number itself, which onPopupClick later sends
                            // without looking up the contact again.
                            button.Tag = myContactItemHelper.getNumber(i);
                            button.Click += new ADXClick_EventHandler(onPopupClick);
                        }
                    }
                    else
                    {
                        // With zero numbers, a single disabled button with the localized "no
                        // numbers" caption stands in for the list.
                        ADXCommandBarButton btnNoNumber = (ADXCommandBarButton)popup.Controls.Add(typeof(ADXCommandBarButton));
                        btnNoNumber.Caption = Language.getInstance().getString("Addin.Button.Caption.NoNumbers");
                        btnNoNumber.ControlTag = Guid.NewGuid().ToString();
                        btnNoNumber.Id = 1;
                        btnNoNumber.Enabled = false;
                    }
                }
            }
            finally {
                Marshal.ReleaseComObject(contact);
            }

        }

        /// <summary>
        /// Sends the number stored in the clicked button's Tag. A null Tag sends nothing.
        /// </summary>
        private void onPopupClick(System.Object sender) {
            if (sender is ADXCommandBarButton) {
               
                string number = ((ADXCommandBarButton)sender).Tag;
                if (number != null) {
                    Communication.getInstance().sendNumber(number);
                }
                
            }
        }

        /// <summary>
        /// Builds the dynamic ribbon menu when it is created. The menu is cleared and refilled only
        /// when the active inspector holds a contact. With no inspector, or with a non-contact
        /// item, nothing is changed.
        /// </summary>
        private void onRibbonCallMenuOpen(System.Object sender,AddinExpress.MSO.ADXRibbonCreateMenuEventArgs e){
            Microsoft.Office.Interop.Outlook.Inspector myInspector = OutlookApp.ActiveInspector();

            if(myInspector != null) {
                try
                {
                    if ((myInspector.CurrentItem is Microsoft.Office.Interop.Outlook.ContactItem)) {
                        e.Clear();

                        Microsoft.Office.Interop.Outlook.ContactItem myContactItem = (Microsoft.Office.Interop.Outlook.ContactItem)myInspector.CurrentItem;
                        try
                        {
                            ContactItemHelper myContactItemHelper = new ContactItemHelper(myContactItem);
                            if (myContactItemHelper.getItemCount() > 0)
                            {
                                for (int i = 0; i < myContactItemHelper.getItemCount(); i++)
                                {
                                    ADXRibbonButton button = new ADXRibbonButton();
                                    button.Caption = myContactItemHelper.getLabel(i) + " : " + myContactItemHelper.getNumber(i);
                                    // Ids are made unique by appending the index, so index 0 gives
                                    // "RibbonButton_23800" and index 1 gives "RibbonButton_23801".
                                    button.Id = "RibbonButton_2380" + i;
                                    // Unlike the command-bar popup, the Tag holds the index i and
                                    // not the number, so the click handler has to resolve the
                                    // number again.
                                    button.Tag = i;
                                    button.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(onRibbonCallButtonClick);
                                    e.AddControl(button);
                                }
                            }
                            else
                            {
                                // When the contact has no numbers, the menu gets one disabled
                                // placeholder with the localized caption.
                                ADXRibbonButton btnEmpty = new ADXRibbonButton();
                                btnEmpty.Caption = Language.getInstance().getString("Addin.Button.Caption.NoNumbers");
                                btnEmpty.Id = "zzEmpty_2380";
                                btnEmpty.Enabled = false;
                                e.AddControl(btnEmpty);
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(myContactItem);
                        }

                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(myInspector);
                }
            }
        }

        /// <summary>
        /// Resolves the clicked entry against the contact currently open in the active inspector. A
        /// new ContactItemHelper maps the button's Tag index back to a number. This selects the
        /// same entry as when the menu was built only while the contact lists its numbers in the
        /// same order.
        /// </summary>
        private void onRibbonCallButtonClick(System.Object sender,
         IRibbonControl control,
         bool pressed)
        {
            if (sender is ADXRibbonButton)
            {
                Microsoft.Office.Interop.Outlook.Inspector myInspector = OutlookApp.ActiveInspector();
                try
                {
                    if ((myInspector.CurrentItem is Microsoft.Office.Interop.Outlook.ContactItem))
                    {
                        Microsoft.Office.Interop.Outlook.ContactItem myContactItem = (Microsoft.Office.Interop.Outlook.ContactItem)myInspector.CurrentItem;
                        try
                        {
                            ADXRibbonButton button = (ADXRibbonButton)sender;
                            ContactItemHelper myContactItemHelper = new ContactItemHelper(myContactItem);
                            Communication.getInstance().sendNumber(myContactItemHelper.getNumber(button.Tag));
                        }finally
                        {
                            Marshal.ReleaseComObject(myContactItem);
                        }
                    }
                }finally
                {
                    Marshal.ReleaseComObject(myInspector);
                }
            }
        }

        /// <summary>
        /// Replaces designer texts with strings that Language looks up by key. The ribbon context
        /// button reuses the context-menu button's keys, and its ScreenTip and SuperTip share one
        /// key. Properties not set here, such as myRibbonMenu.ScreenTip, keep their designer
        /// values.
        /// </summary>
        private void globalizeText()
        {
            myContextMenuCallButton.Caption = Language.getInstance().getString("Addin.myContextMenuCallButton.Caption");
            myContextMenuCallButton.DescriptionText = Language.getInstance().getString("Addin.myContextMenuCallButton.DescriptionText");
            myContextMenuCallButton.TooltipText = Language.getInstance().getString("Addin.myContextMenuCallButton.TooltipText");
            myRibbonButton.Caption = Language.getInstance().getString("Addin.myContextMenuCallButton.Caption");
            myRibbonButton.Description = Language.getInstance().getString("Addin.myContextMenuCallButton.DescriptionText");
            myRibbonButton.ScreenTip = Language.getInstance().getString("Addin.myContextMenuCallButton.TooltipText");
            myRibbonButton.SuperTip = Language.getInstance().getString("Addin.myContextMenuCallButton.TooltipText");
            myRibbonTab.Caption = Language.getInstance().getString("Addin.myRibbonTab.Caption");
            myRibbonGroup.Caption = Language.getInstance().getString("Addin.myRibbonGroup.Caption");
            myRibbonGroup.SuperTip = Language.getInstance().getString("Addin.myRibbonGroup.SuperTip");
            myRibbonMenu.Caption = Language.getInstance().getString("Addin.myRibbonMenu.Caption");
            myRibbonMenu.Description = Language.getInstance().getString("Addin.myRibbonMenu.Description");
            myRibbonMenu.SuperTip = Language.getInstance().getString("Addin.myRibbonMenu.SuperTip");
            myRibbonMenu.Title = Language.getInstance().getString("Addin.myRibbonMenu.Title");
            myExplorerCommandBar.Description = Language.getInstance().getString("Addin.myExplorerCommandBar.Description");
            myExplorerCommandBarCallButton.Caption = Language.getInstance().getString("Addin.myExplorerCommandBarCallButton.Caption");
            myExplorerCommandBarCallButton.DescriptionText = Language.getInstance().getString("Addin.myExplorerCommandBarCallButton.DescriptionText");
            myExplorerCommandBarCallButton.TooltipText = Language.getInstance().getString("Addin.myExplorerCommandBarCallButton.TooltipText");
            myExplorerCommandBarCallPopup.Caption = Language.getInstance().getString("Addin.myExplorerCommandBarCallPopup.Caption");
            myExplorerCommandBarCallPopup.DescriptionText = Language.getInstance().getString("Addin.myExplorerCommandBarCallPopup.DescriptionText");
            myExplorerCommandBarCallPopup.TooltipText = Language.getInstance().getString("Addin.myExplorerCommandBarCallPopup.TooltipText");
            myInspectorCommandBar.Description = Language.getInstance().getString("Addin.myInspectorCommandBar.Description");
            myInspectorCommandBarCallButton.Caption = Language.getInstance().getString("Addin.myInspectorCommandBarCallButton.Caption");
            myInspectorCommandBarCallButton.DescriptionText = Language.getInstance().getString("Addin.myInspectorCommandBarCallButton.DescriptionText");
            myInspectorCommandBarCallButton.TooltipText = Language.getInstance().getString("Addin.myInspectorCommandBarCallButton.TooltipText");
            myInspectorCommandBarCallPopup.Caption = Language.getInstance().getString("Addin.myInspectorCommandBarCallPopup.Caption");
            myInspectorCommandBarCallPopup.DescriptionText = Language.getInstance().getString("Addin.myInspectorCommandBarCallPopup.DescriptionText");
            myInspectorCommandBarCallPopup.TooltipText = Language.getInstance().getString("Addin.myInspectorCommandBarCallPopup.TooltipText");
        }


        #endregion


    }
}
