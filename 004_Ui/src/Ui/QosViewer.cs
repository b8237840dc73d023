/*
 * Shows a fixed-size dialog of RTP statistics read from the shared Media instance, as read-only
 * text boxes in a two-column table. The constructor builds the controls and fills them once. The
 * Refresh button reads the statistics again and updates the boxes only while the statistics report
 * active, so values from the last active reading stay on screen. The Close button and the Enter
 * key both close the form through the same handler.
 */
using System.Windows.Forms;

namespace Ui
{
    public class QosViewer : Form
    {
        public QosViewer()
        {
            // Stays false if InitializeComponent or the statistics read throws; the finally block
            // then disposes the base form before the exception leaves the constructor, since the
            // caller never receives a reference it could dispose.
            bool succeeded=false;

            try {
                InitializeComponent();

                App.Media.Statistics statistics = App.Media.getInstance().getStatistics();
                // Unlike onRefresh, the constructor fills the boxes without checking
                // statistics.active. Latency is converted as it is, while the other values are
                // cast to ulong first.
                myBytesReceivedTextBox.Text = System.Convert.ToString((ulong)statistics.bytesReceived);
                myBytesSentTextBox.Text = System.Convert.ToString((ulong)statistics.bytesSent);
                myJitterTextBox.Text = System.Convert.ToString((ulong)statistics.jitter);
                myLatePacketsTextBox.Text = System.Convert.ToString((ulong)statistics.latePackets);
                myLatencyTextBox.Text = System.Convert.ToString(statistics.latency);
                myPacketsOutOfOrderTextBox.Text = System.Convert.ToString((ulong)statistics.outOfOrderPackets);
                myPacketsReceivedTextBox.Text = System.Convert.ToString((ulong)statistics.receivedPackets);
                myPacketsSentTextBox.Text = System.Convert.ToString((ulong)statistics.sentPackets);
        
                succeeded = true;
            }
            finally {
                if (!succeeded) {
                    base.Dispose(true);
                }
            }
        }

        #region Klassendekorationen 
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                try {
                    disposeComponents();
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                base.Dispose(false);
            }
        }
        #endregion 
        /// <summary>
        /// Disposes the designer component container; does nothing while components is null.
        /// </summary>
        private void disposeComponents()
        {
            System.ComponentModel.Container container = components;
            if (container != null) {
                container.Dispose();
            }
        }
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.myBytesReceivedLabel = new System.Windows.Forms.Label();
            this.myBytesSentLabel = new System.Windows.Forms.Label();
            this.myJitterLabel = new System.Windows.Forms.Label();
            this.myLatePacketsLabel = new System.Windows.Forms.Label();
            this.myLatencyLabel = new System.Windows.Forms.Label();
            this.myPacketsOutOfOrderLabel = new System.Windows.Forms.Label();
            this.myPacketsReceivedLabel = new System.Windows.Forms.Label();
            this.myPacketsSentLabel = new System.Windows.Forms.Label();
            this.myBytesReceivedTextBox = new System.Windows.Forms.TextBox();
            this.myBytesSentTextBox = new System.Windows.Forms.TextBox();
            this.myJitterTextBox = new System.Windows.Forms.TextBox();
            this.myLatePacketsTextBox = new System.Windows.Forms.TextBox();
            this.myPacketsOutOfOrderTextBox = new System.Windows.Forms.TextBox();
            this.myPacketsSentTextBox = new System.Windows.Forms.TextBox();
            this.myPacketsReceivedTextBox = new System.Windows.Forms.TextBox();
            this.myLatencyTextBox = new System.Windows.Forms.TextBox();
            this.myLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.myCloseButton = new System.Windows.Forms.Button();
            this.myRefreshButton = new System.Windows.Forms.Button();
            this.myLayoutPanel.SuspendLayout();
            this.myFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBytesReceivedLabel
            // 
            this.myBytesReceivedLabel.AutoSize = true;
            this.myBytesReceivedLabel.Location = new System.Drawing.Point(3, 7);
            this.myBytesReceivedLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.myBytesReceivedLabel.Name = "myBytesReceivedLabel";
            this.myBytesReceivedLabel.Size = new System.Drawing.Size(77, 13);
            this.myBytesReceivedLabel.TabIndex = 0;
            this.myBytesReceivedLabel.Text = "Bytes received";
            // 
            // myBytesSentLabel
            // 
            this.myBytesSentLabel.AutoSize = true;
            this.myBytesSentLabel.Location = new System.Drawing.Point(3, 33);
            this.myBytesSentLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.myBytesSentLabel.Name = "myBytesSentLabel";
            this.myBytesSentLabel.Size = new System.Drawing.Size(56, 13);
            this.myBytesSentLabel.TabIndex = 1;
            this.myBytesSentLabel.Text = "Bytes sent";
            // 
            // myJitterLabel
            // 
            this.myJitterLabel.AutoSize = true;
            this.myJitterLabel.Location = new System.Drawing.Point(3, 59);
            this.myJitterLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.myJitterLabel.Name = "myJitterLabel";
            this.myJitterLabel.Size = new System.Drawing.Size(51, 13);
            this.myJitterLabel.TabIndex = 2;
            this.myJitterLabel.Text = "Jitter (ms)";
            // 
            // myLatePacketsLabel
            // 
            this.myLatePacketsLabel.AutoSize = true;
            this.myLatePacketsLabel.Location = new System.Drawing.Point(3, 85);
            this.myLatePacketsLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.myLatePacketsLabel.Name = "myLatePacketsLabel";
            this.myLatePacketsLabel.Size = new System.Drawing.Size(69, 13);
            this.myLatePacketsLabel.TabIndex = 3;
            this.myLatePacketsLabel.Text = "Late packets";
            // 
            // myLatencyLabel
            // 
            this.myLatencyLabel.AutoSize = true;
            this.myLatencyLabel.Location = new System.Drawing.Point(3, 111);
            this.myLatencyLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.myLatencyLabel.Name = "myLatencyLabel";
            this.myLatencyLabel.Size = new System.Drawing.Size(67, 13);
            this.myLatencyLabel.TabIndex = 4;
            this.myLatencyLabel.Text = "Latency (ms)";
            // 
            // myPacketsOutOfOrderLabel
            // 
            this.myPacketsOutOfOrderLabel.AutoSize = true;
            this.myPacketsOutOfOrderLabel.Location = new System.Drawing.Point(3, 137);
            this.myPacketsOutOfOrderLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.myPacketsOutOfOrderLabel.Name = "myPacketsOutOfOrderLabel";
            this.myPacketsOutOfOrderLabel.Size = new System.Drawing.Size(103, 13);
            this.myPacketsOutOfOrderLabel.TabIndex = 5;
            this.myPacketsOutOfOrderLabel.Text = "Packets out of order";
            // 
            // myPacketsReceivedLabel
            // 
            this.myPacketsReceivedLabel.AutoSize = true;
            this.myPacketsReceivedLabel.Location = new System.Drawing.Point(3, 163);
            this.myPacketsReceivedLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.myPacketsReceivedLabel.Name = "myPacketsReceivedLabel";
            this.myPacketsReceivedLabel.Size = new System.Drawing.Size(90, 13);
            this.myPacketsReceivedLabel.TabIndex = 6;
            this.myPacketsReceivedLabel.Text = "Packets received";
            // 
            // myPacketsSentLabel
            // 
            this.myPacketsSentLabel.AutoSize = true;
            this.myPacketsSentLabel.Location = new System.Drawing.Point(3, 189);
            this.myPacketsSentLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.myPacketsSentLabel.Name = "myPacketsSentLabel";
            this.myPacketsSentLabel.Size = new System.Drawing.Size(69, 13);
            this.myPacketsSentLabel.TabIndex = 7;
            this.myPacketsSentLabel.Text = "Packets sent";
            // 
            // myBytesReceivedTextBox
            // 
            this.myBytesReceivedTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myBytesReceivedTextBox.Enabled = false;
            this.myBytesReceivedTextBox.Location = new System.Drawing.Point(112, 3);
            this.myBytesReceivedTextBox.Name = "myBytesReceivedTextBox";
            this.myBytesReceivedTextBox.ReadOnly = true;
            this.myBytesReceivedTextBox.Size = new System.Drawing.Size(100, 20);
            this.myBytesReceivedTextBox.TabIndex = 8;
            // 
            // myBytesSentTextBox
            // 
            this.myBytesSentTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myBytesSentTextBox.Enabled = false;
            this.myBytesSentTextBox.Location = new System.Drawing.Point(112, 29);
            this.myBytesSentTextBox.Name = "myBytesSentTextBox";
            this.myBytesSentTextBox.ReadOnly = true;
            this.myBytesSentTextBox.Size = new System.Drawing.Size(100, 20);
            this.myBytesSentTextBox.TabIndex = 9;
            // 
            // myJitterTextBox
            // 
            this.myJitterTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myJitterTextBox.Enabled = false;
            this.myJitterTextBox.Location = new System.Drawing.Point(112, 55);
            this.myJitterTextBox.Name = "myJitterTextBox";
            this.myJitterTextBox.ReadOnly = true;
            this.myJitterTextBox.Size = new System.Drawing.Size(100, 20);
            this.myJitterTextBox.TabIndex = 10;
            // 
            // myLatePacketsTextBox
            // 
            this.myLatePacketsTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myLatePacketsTextBox.Enabled = false;
            this.myLatePacketsTextBox.Location = new System.Drawing.Point(112, 81);
            this.myLatePacketsTextBox.Name = "myLatePacketsTextBox";
            this.myLatePacketsTextBox.ReadOnly = true;
            this.myLatePacketsTextBox.Size = new System.Drawing.Size(100, 20);
            this.myLatePacketsTextBox.TabIndex = 11;
            // 
            // myPacketsOutOfOrderTextBox
            // 
            this.myPacketsOutOfOrderTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myPacketsOutOfOrderTextBox.Enabled = false;
            this.myPacketsOutOfOrderTextBox.Location = new System.Drawing.Point(112, 133);
            this.myPacketsOutOfOrderTextBox.Name = "myPacketsOutOfOrderTextBox";
            this.myPacketsOutOfOrderTextBox.ReadOnly = true;
            this.myPacketsOutOfOrderTextBox.Size = new System.Drawing.Size(100, 20);
            this.myPacketsOutOfOrderTextBox.TabIndex = 12;
            // 
            // myPacketsSentTextBox
            // 
            this.myPacketsSentTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myPacketsSentTextBox.Enabled = false;
            this.myPacketsSentTextBox.Location = new System.Drawing.Point(112, 185);
            this.myPacketsSentTextBox.Name = "myPacketsSentTextBox";
            this.myPacketsSentTextBox.ReadOnly = true;
            this.myPacketsSentTextBox.Size = new System.Drawing.Size(100, 20);
            this.myPacketsSentTextBox.TabIndex = 13;
            // 
            // myPacketsReceivedTextBox
            // 
            this.myPacketsReceivedTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myPacketsReceivedTextBox.Enabled = false;
            this.myPacketsReceivedTextBox.Location = new System.Drawing.Point(112, 159);
            this.myPacketsReceivedTextBox.Name = "myPacketsReceivedTextBox";
            this.myPacketsReceivedTextBox.ReadOnly = true;
            this.myPacketsReceivedTextBox.Size = new System.Drawing.Size(100, 20);
            this.myPacketsReceivedTextBox.TabIndex = 14;
            // 
            // myLatencyTextBox
            // 
            this.myLatencyTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.myLatencyTextBox.Enabled = false;
            this.myLatencyTextBox.Location = new System.Drawing.Point(112, 107);
            this.myLatencyTextBox.Name = "myLatencyTextBox";
            this.myLatencyTextBox.ReadOnly = true;
            this.myLatencyTextBox.Size = new System.Drawing.Size(100, 20);
            this.myLatencyTextBox.TabIndex = 15;
            // 
            // myLayoutPanel
            // 
            this.myLayoutPanel.AutoSize = true;
            this.myLayoutPanel.ColumnCount = 2;
            this.myLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myLayoutPanel.Controls.Add(this.myBytesReceivedLabel, 0, 0);
            this.myLayoutPanel.Controls.Add(this.myLatencyTextBox, 1, 4);
            this.myLayoutPanel.Controls.Add(this.myPacketsReceivedLabel, 0, 6);
            this.myLayoutPanel.Controls.Add(this.myPacketsSentLabel, 0, 7);
            this.myLayoutPanel.Controls.Add(this.myPacketsSentTextBox, 1, 7);
            this.myLayoutPanel.Controls.Add(this.myBytesReceivedTextBox, 1, 0);
            this.myLayoutPanel.Controls.Add(this.myPacketsReceivedTextBox, 1, 6);
            this.myLayoutPanel.Controls.Add(this.myLatePacketsTextBox, 1, 3);
            this.myLayoutPanel.Controls.Add(this.myPacketsOutOfOrderLabel, 0, 5);
            this.myLayoutPanel.Controls.Add(this.myLatePacketsLabel, 0, 3);
            this.myLayoutPanel.Controls.Add(this.myPacketsOutOfOrderTextBox, 1, 5);
            this.myLayoutPanel.Controls.Add(this.myJitterTextBox, 1, 2);
            this.myLayoutPanel.Controls.Add(this.myBytesSentLabel, 0, 1);
            this.myLayoutPanel.Controls.Add(this.myBytesSentTextBox, 1, 1);
            this.myLayoutPanel.Controls.Add(this.myJitterLabel, 0, 2);
            this.myLayoutPanel.Controls.Add(this.myLatencyLabel, 0, 4);
            this.myLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.myLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.myLayoutPanel.Name = "myLayoutPanel";
            this.myLayoutPanel.RowCount = 8;
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myLayoutPanel.Size = new System.Drawing.Size(218, 208);
            this.myLayoutPanel.TabIndex = 16;
            // 
            // myFlowLayoutPanel
            // 
            this.myFlowLayoutPanel.Controls.Add(this.myCloseButton);
            this.myFlowLayoutPanel.Controls.Add(this.myRefreshButton);
            this.myFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.myFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.myFlowLayoutPanel.Location = new System.Drawing.Point(0, 224);
            this.myFlowLayoutPanel.Name = "myFlowLayoutPanel";
            this.myFlowLayoutPanel.Size = new System.Drawing.Size(218, 31);
            this.myFlowLayoutPanel.TabIndex = 17;
            // 
            // myCloseButton
            // 
            this.myCloseButton.Location = new System.Drawing.Point(140, 3);
            this.myCloseButton.Name = "myCloseButton";
            this.myCloseButton.Size = new System.Drawing.Size(75, 23);
            this.myCloseButton.TabIndex = 0;
            this.myCloseButton.Text = "Close";
            this.myCloseButton.UseVisualStyleBackColor = true;
            this.myCloseButton.Click += new System.EventHandler(this.onClose);
            // 
            // myRefreshButton
            // 
            this.myRefreshButton.Location = new System.Drawing.Point(59, 3);
            this.myRefreshButton.Name = "myRefreshButton";
            this.myRefreshButton.Size = new System.Drawing.Size(75, 23);
            this.myRefreshButton.TabIndex = 1;
            this.myRefreshButton.Text = "Refresh";
            this.myRefreshButton.UseVisualStyleBackColor = true;
            this.myRefreshButton.Click += new System.EventHandler(this.onRefresh);
            // 
            // QosViewer
            // 
            this.AcceptButton = this.myCloseButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(218, 255);
            this.Controls.Add(this.myFlowLayoutPanel);
            this.Controls.Add(this.myLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QosViewer";
            this.Text = "RTP Statistics";
            this.myLayoutPanel.ResumeLayout(false);
            this.myLayoutPanel.PerformLayout();
            this.myFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #region Methoden 

        private void onClose(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Takes a fresh statistics snapshot on each click; an inactive snapshot leaves every box
        /// unchanged.
        /// </summary>
        private void onRefresh(object sender, System.EventArgs e)
        {
            App.Media.Statistics statistics = App.Media.getInstance().getStatistics();
            if (statistics.active)
            {
                myBytesReceivedTextBox.Text = System.Convert.ToString((ulong)statistics.bytesReceived);
                myBytesSentTextBox.Text = System.Convert.ToString((ulong)statistics.bytesSent);
                myJitterTextBox.Text = System.Convert.ToString((ulong)statistics.jitter);
                myLatePacketsTextBox.Text = System.Convert.ToString((ulong)statistics.latePackets);
                myLatencyTextBox.Text = System.Convert.ToString(statistics.latency);
                myPacketsOutOfOrderTextBox.Text = System.Convert.ToString((ulong)statistics.outOfOrderPackets);
                myPacketsReceivedTextBox.Text = System.Convert.ToString((ulong)statistics.receivedPackets);
                myPacketsSentTextBox.Text = System.Convert.ToString((ulong)statistics.sentPackets);
            }
        }
        #endregion
        #region Felder 
        private System.Windows.Forms.Label myBytesReceivedLabel;

        private System.Windows.Forms.Label myBytesSentLabel;

        private System.Windows.Forms.Label myJitterLabel;

        private System.Windows.Forms.Label myLatePacketsLabel;

        private System.Windows.Forms.Label myLatencyLabel;

        private System.Windows.Forms.Label myPacketsOutOfOrderLabel;

        private System.Windows.Forms.Label myPacketsReceivedLabel;

        private System.Windows.Forms.Label myPacketsSentLabel;

        private System.Windows.Forms.TextBox myBytesReceivedTextBox;

        private System.Windows.Forms.TextBox myBytesSentTextBox;

        private System.Windows.Forms.TextBox myJitterTextBox;

        private System.Windows.Forms.TextBox myLatePacketsTextBox;

        private System.Windows.Forms.TextBox myPacketsOutOfOrderTextBox;

        private System.Windows.Forms.TextBox myPacketsSentTextBox;

        private System.Windows.Forms.TextBox myPacketsReceivedTextBox;

        private System.Windows.Forms.TextBox myLatencyTextBox;

        private System.Windows.Forms.TableLayoutPanel myLayoutPanel;

        private System.Windows.Forms.FlowLayoutPanel myFlowLayoutPanel;

        private System.Windows.Forms.Button myCloseButton;

        private System.Windows.Forms.Button myRefreshButton;

        /// <summary>
        /// Container for designer components, released by disposeComponents; null means there is
        /// nothing to dispose.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion 
    }
}
