namespace MileTra
{
    using System;
    using System.Windows.Forms;

    public partial class CallContact : Form
    {
        private ContactItemHelper    myItems = null;

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private Button myCallButton;
        private Button myCancelButton;
        private ListView myListView;


        public CallContact()
        {
            this.InitializeComponent();

            this.globalizeText();
        }

        /// <summary> 
        /// Use windows Outlook contact item for init 
        /// </summary>
        public bool init(Microsoft.Office.Interop.Outlook.ContactItem contact)
        {
            this.myItems = new ContactItemHelper(contact);
            this.Text = Language.getInstance().getString("CallContact.Text") + " - " + contact.FullName;

            this.myListView.Columns.Add(Language.getInstance().getString("CallContact.myListView.Columns.NumberType"), -2, HorizontalAlignment.Left);
            this.myListView.Columns.Add(Language.getInstance().getString("CallContact.myListView.Columns.Number"), -2, HorizontalAlignment.Left);

            // add contact data to listview
            if (this.myItems.getItemCount() > 0)
            {
                // make sure dialog never shows if one number count is 1
                if (this.myItems.getItemCount() == 1)
                {
                    Communication.getInstance().sendNumber(this.myItems.getNumber(0));
                    return false;
                }

                // else iterate to show all markable entries 
                for (int i = 0; i < this.myItems.getItemCount(); i++)
                {
                    ListViewItem item = new ListViewItem(this.myItems.getLabel(i));
                    item.SubItems.Add(this.myItems.getNumber(i));
                    this.myListView.Items.Add(item);
                }
            }
            else
            {
                ListViewItem item = new ListViewItem(Language.getInstance().getString("CallContact.myListView.Items.NoNumbers"));
                this.myListView.Items.Add(item);
                this.myCallButton.Enabled = false;
            }

            // Return true to continue, false to stop
            return true;
        }

        public int getNumberCount()
        {
            return this.myItems.getItemCount();
        }

        public string getNumber(int index)
        {
            return this.myItems.getNumber(index);
        }

        /// <summary>
        /// Event handler for the dialog call button
        /// </summary>
        private void onCallClick(object sender, EventArgs e)
        {
            if (this.myListView.SelectedItems.Count > 0 && this.myListView.SelectedItems[0].SubItems.Count > 1)
            {
                string number = this.myListView.SelectedItems[0].SubItems[1].Text;
                Communication.getInstance().sendNumber(number);
            }

            this.Close();
        }

        /// <summary>
        /// Event handler for the dialog close button
        /// </summary>
        private void onCancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Event handler for the dialog show
        /// Set focus and highlight a list item
        /// </summary>
        private void onShown(object sender, EventArgs e)
        {
            this.myListView.Focus();

            if (this.myListView.Items.Count > 0)
            {
                this.myListView.SelectedIndexChanged -= onSelectionChanged;
                this.myListView.SelectedItems.Clear();
                this.myListView.Items[0].Selected = true;
                this.myListView.SelectedIndexChanged += onSelectionChanged;
            }
            else
            {
                this.myCallButton.Enabled = false;
            }
        }

        /// <summary>
        /// Event handler to en- or disable the call button
        /// </summary>
        private void onSelectionChanged(object sender, EventArgs e)
        {
            if (this.myListView.SelectedItems.Count > 0)
            {
                this.myCallButton.Enabled = true;
            }
            else
            {
                this.myCallButton.Enabled = false;
            }
        }

        /// <summary>
        /// Load all texts from language.
        /// </summary>
        private void globalizeText()
        {
            this.Text = Language.getInstance().getString("CallContact.Text");

            this.myCallButton.Text          = Language.getInstance().getString("CallContact.myCallButton.Text");
            this.myCancelButton.Text        = Language.getInstance().getString("CallContact.myCancelButton.Text");
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallContact));
            this.myCallButton = new System.Windows.Forms.Button();
            this.myCancelButton = new System.Windows.Forms.Button();
            this.myListView = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // myCallButton
            // 
            this.myCallButton.Location = new System.Drawing.Point(185, 144);
            this.myCallButton.Name = "myCallButton";
            this.myCallButton.Size = new System.Drawing.Size(75, 23);
            this.myCallButton.TabIndex = 0;
            this.myCallButton.Text = "Call";
            this.myCallButton.UseVisualStyleBackColor = true;
            this.myCallButton.Click += new System.EventHandler(this.onCallClick);
            // 
            // myCancelButton
            // 
            this.myCancelButton.Location = new System.Drawing.Point(266, 144);
            this.myCancelButton.Name = "myCancelButton";
            this.myCancelButton.Size = new System.Drawing.Size(75, 23);
            this.myCancelButton.TabIndex = 1;
            this.myCancelButton.Text = "Cancel";
            this.myCancelButton.UseVisualStyleBackColor = true;
            this.myCancelButton.Click += new System.EventHandler(this.onCancelClick);
            // 
            // myListView
            // 
            this.myListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.myListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.myListView.FullRowSelect = true;
            this.myListView.Location = new System.Drawing.Point(12, 12);
            this.myListView.MultiSelect = false;
            this.myListView.Name = "myListView";
            this.myListView.Size = new System.Drawing.Size(329, 126);
            this.myListView.TabIndex = 2;
            this.myListView.UseCompatibleStateImageBehavior = false;
            this.myListView.View = System.Windows.Forms.View.Details;
            this.myListView.SelectedIndexChanged += new System.EventHandler(this.onSelectionChanged);
            this.myListView.DoubleClick += new System.EventHandler(this.onCallClick);
            // 
            // CallContact
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 174);
            this.Controls.Add(this.myListView);
            this.Controls.Add(this.myCancelButton);
            this.Controls.Add(this.myCallButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CallContact";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Call Contact";
            this.Shown += new System.EventHandler(this.onShown);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
