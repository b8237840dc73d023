using System.ComponentModel;

namespace Ui
{
    partial class DkbmItem
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private System.ComponentModel.ComponentResourceManager resources;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				try
				{
					if (components != null) 
						components.Dispose();
				}
				finally
				{
					base.Dispose( true );
				}
				return;
			}
			base.Dispose( false );
		}

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label = new Ui.DkbmLabel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemColor = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoEllipsis = true;
            this.label.BackColor = System.Drawing.Color.Transparent;
            this.label.Location = new System.Drawing.Point(49, 4);
            this.label.Margin = new System.Windows.Forms.Padding(0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(114, 34);
            this.label.TabIndex = 1;
            this.label.Text = "Label";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.label.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.label.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemConfig,
            this.menuItemColor});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(153, 70);
            // 
            // menuItemConfig
            // 
            this.menuItemConfig.Name = "menuItemConfig";
            this.menuItemConfig.Size = new System.Drawing.Size(152, 22);
            this.menuItemConfig.Text = "Configure...";
            this.menuItemConfig.Click += new System.EventHandler(this.OnMenuConfig);
            // 
            // menuItemColor
            // 
            this.menuItemColor.Name = "menuItemColor";
            this.menuItemColor.Size = new System.Drawing.Size(152, 22);
            this.menuItemColor.Text = "Color...";
            this.menuItemColor.Click += new System.EventHandler(this.OnMenuColor);
            // 
            // DkbmItem
            // 
            this.ClientSize = new System.Drawing.Size(184, 38);
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DkbmItem";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
