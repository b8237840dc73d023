/*
 * Shows a countdown dialog after the connection is lost, then restarts the session when the count
 * runs out or when the user asks. A one-second timer counts mySecondsLeft down from
 * RESTART_INTERVAL. At the end, or on the connect button, doConnect stops the timer, shows a busy
 * display and calls the session's restart. The login result event, subscribed in the constructor,
 * hides the form on success and starts a new countdown on failure. Exit or closing the form stops
 * the application; doBeforeShutdown stops the timer and removes the subscription.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using NLog;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Elderix.Suite.GuiLib;

namespace Ui
{
	/// <summary>
	/// Summary description for ReConnecting.
	/// </summary>
	public class ReConnecting : ASuiteForm
	{
		
		static ReConnecting()
		{
			ourLogger = LogManager.GetCurrentClassLogger();
		}
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private static NLog.Logger ourLogger;
		/// <summary>
		/// Countdown length in seconds. With the timer's 1000 ms interval, the connect attempt
		/// starts about 60 ticks after _start.
		/// </summary>
		private static uint RESTART_INTERVAL = 60;

		private uint mySecondsLeft;

		private System.Windows.Forms.Panel myPanel;
		private Elderix.Suite.GuiLib.ALabel myLabel1;
		private Elderix.Suite.GuiLib.ALabel myLabel2;
		private Elderix.Suite.GuiLib.ALabel mySecondLabel;
		private System.Windows.Forms.ProgressBar myProgressBar;
		private Elderix.Suite.GuiLib.AButton myExitButton;
		private Elderix.Suite.GuiLib.AButton myReconnectButton;
		private System.Windows.Forms.Timer myTimer;
		private FlowLayoutPanel layoutPanel;
		
		public ReConnecting() : base(FormManager.getInstance().getFormManager())
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			globalizeText();
			init();
		}
		
		/// <summary>
		/// Each call resets the countdown, but the form is shown, owned by parent, only when it is
		/// hidden. Repeated calls while it is visible just restart the count.
		/// </summary>
		public void  start(System.Windows.Forms.Form parent)
		{
			if (!Visible)
			{
				_start();
				Show(parent);
			}
			else
			{
				_start();
			}
		}
		
		public void  stop()
		{
			myTimer.Stop();
			Hide();
		}
		
		public void  doBeforeShutdown()
		{
			myTimer.Stop();
			// Removes the handler added in init, so the session event no longer references this
			// form.
			App.Session.getInstance().onLoginResult -= new App.Session.LoginResultHandler(loginResultHandler);
		}
		
		private void  globalizeText()
		{
			Text = Language.getInstance().getString("Reconnection.Title");
			myReconnectButton.Text = Language.getInstance().getString("Reconnection.Button.ConnectNow");
			myExitButton.Text = Language.getInstance().getString("Reconnection.Button.Exit");
			myLabel1.Text = Language.getInstance().getString("Reconnection.MessagePart1");
			myLabel2.Text = Language.getInstance().getString("Reconnection.MessagePart2");
		}
		
		private void  init()
		{
			App.Session.getInstance().onLoginResult += new App.Session.LoginResultHandler(loginResultHandler);
		}
		
		private void  _start()
		{
			mySecondsLeft = RESTART_INTERVAL;
			myTimer.Start();
			myProgressBar.Style = ProgressBarStyle.Blocks;
			myReconnectButton.Enabled = true;
			// Restores the texts that doConnect replaced with the connecting message.
			globalizeText();
		}
		
		private void  loginResultHandler(App.LoginResult result)
		{
			// When the result arrives off the UI thread, the call is reposted to the UI thread
			// before any control is touched.
			if (InvokeRequired)
			{
				this.BeginInvoke(new LoginInvokeDelegate(loginResultHandler), new object[]{result});
				return ;
			}
			
			// Results that arrive while the form is hidden are ignored.
			if (!Visible)
				return ;
			
			if (result.type == App.LoginResult.LoginResultEnu.Succeed)
			{
				ourLogger.Info("Reconnection successful");
				stop();
			}
			else
			{
				// A failed attempt starts another full countdown.
				_start();
			}
		}
		private void  doConnect()
		{
			myTimer.Stop();
			// The marquee style replaces the countdown blocks while the restart runs. The
			// reconnect button stays disabled until _start enables it again.
			myProgressBar.Style = ProgressBarStyle.Marquee;
			
			myLabel1.Text = Language.getInstance().getString("Reconnection.Message");
			myLabel2.Text = "";
			mySecondLabel.Text = "";
			myReconnectButton.Enabled = false;
			
			App.Session.getInstance().restart();
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void  InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReConnecting));
			this.myPanel = new System.Windows.Forms.Panel();
			this.layoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.mySecondLabel = new Elderix.Suite.GuiLib.ALabel();
			this.myLabel2 = new Elderix.Suite.GuiLib.ALabel();
			this.myExitButton = new Elderix.Suite.GuiLib.AButton();
			this.myReconnectButton = new Elderix.Suite.GuiLib.AButton();
			this.myProgressBar = new System.Windows.Forms.ProgressBar();
			this.myLabel1 = new Elderix.Suite.GuiLib.ALabel();
			this.myTimer = new System.Windows.Forms.Timer(this.components);
			this.myPanel.SuspendLayout();
			this.layoutPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// myPanel
			//
			this.myPanel.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
			this.myPanel.Controls.Add(this.layoutPanel);
			this.myPanel.Controls.Add(this.myExitButton);
			this.myPanel.Controls.Add(this.myReconnectButton);
			this.myPanel.Controls.Add(this.myProgressBar);
			this.myPanel.Controls.Add(this.myLabel1);
			this.myPanel.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.myPanel.Location = new System.Drawing.Point(3, 24);
			this.myPanel.Name = "myPanel";
			this.myPanel.Padding = new System.Windows.Forms.Padding(10, 10, 10, 10);
			this.myPanel.Size = new System.Drawing.Size(280, 131);
			this.myPanel.TabIndex = 0;
			//
			// layoutPanel
			//
			this.layoutPanel.Controls.Add(this.mySecondLabel);
			this.layoutPanel.Controls.Add(this.myLabel2);
			this.layoutPanel.Location = new System.Drawing.Point(105, 31);
			this.layoutPanel.Name = "layoutPanel";
			this.layoutPanel.Size = new System.Drawing.Size(109, 24);
			this.layoutPanel.TabIndex = 7;
			//
			// mySecondLabel
			//
			this.mySecondLabel.AutoSize = true;
			this.mySecondLabel.Location = new System.Drawing.Point(3, 3);
			this.mySecondLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.mySecondLabel.Name = "mySecondLabel";
			this.mySecondLabel.Size = new System.Drawing.Size(0, 14);
			this.mySecondLabel.TabIndex = 3;
			this.mySecondLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// myLabel2
			//
			this.myLabel2.AutoSize = true;
			this.myLabel2.Location = new System.Drawing.Point(9, 3);
			this.myLabel2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.myLabel2.Name = "myLabel2";
			this.myLabel2.Size = new System.Drawing.Size(49, 14);
			this.myLabel2.TabIndex = 4;
			this.myLabel2.Text = "seconds";
			this.myLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// myExitButton
			//
			this.myExitButton.Location = new System.Drawing.Point(165, 92);
			this.myExitButton.Name = "myExitButton";
			this.myExitButton.Size = new System.Drawing.Size(89, 23);
			this.myExitButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
			this.myExitButton.StringAlignment = System.Drawing.StringAlignment.Center;
			this.myExitButton.TabIndex = 6;
			this.myExitButton.Text = "Exit";
			this.myExitButton.UseVisualStyleBackColor = true;
			this.myExitButton.Click += new System.EventHandler(this.onExitClick);
			//
			// myReconnectButton
			//
			this.myReconnectButton.Location = new System.Drawing.Point(25, 92);
			this.myReconnectButton.Name = "myReconnectButton";
			this.myReconnectButton.Size = new System.Drawing.Size(134, 23);
			this.myReconnectButton.State = Elderix.Suite.GuiLib.AButtonState.Normal;
			this.myReconnectButton.StringAlignment = System.Drawing.StringAlignment.Center;
			this.myReconnectButton.TabIndex = 5;
			this.myReconnectButton.Text = "Connect now";
			this.myReconnectButton.UseVisualStyleBackColor = true;
			this.myReconnectButton.Click += new System.EventHandler(this.onConnectNowClick);
			//
			// myProgressBar
			//
			this.myProgressBar.Location = new System.Drawing.Point(14, 56);
			this.myProgressBar.MarqueeAnimationSpeed = 50;
			this.myProgressBar.Name = "myProgressBar";
			this.myProgressBar.Size = new System.Drawing.Size(250, 15);
			this.myProgressBar.Step = 20;
			this.myProgressBar.TabIndex = 2;
			//
			// myLabel1
			//
			this.myLabel1.AutoSize = true;
			this.myLabel1.Location = new System.Drawing.Point(47, 11);
			this.myLabel1.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
			this.myLabel1.Name = "myLabel1";
			this.myLabel1.Size = new System.Drawing.Size(167, 14);
			this.myLabel1.TabIndex = 1;
			this.myLabel1.Text = "Connection lost. Reconnection in ";
			//
			// myTimer
			//
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new System.EventHandler(this.onTimerExpire);
			//
			// ReConnecting
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(288, 179);
			this.Controls.Add(this.myPanel);
			this.DoNotClose = true;
			this.Icon = (System.Drawing.Icon) (resources.GetObject("$this.Icon"));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReConnecting";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TelviTec 2380";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.onFormClosed);
			this.Controls.SetChildIndex(this.myPanel, 0);
			this.myPanel.ResumeLayout(false);
			this.myPanel.PerformLayout();
			this.layoutPanel.ResumeLayout(false);
			this.layoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
		private void  onConnectNowClick(System.Object sender, System.EventArgs e)
		{
			doConnect();
		}
		
		private void  onExitClick(System.Object sender, System.EventArgs e)
		{
			stop();
			MileTraContext.getInstance().stopApplication();
		}
		
		private void  onTimerExpire(System.Object sender, System.EventArgs e)
		{
			uint value = mySecondsLeft;
			// Ticks take the count from 60 to 59 and so on down to 1, showing each new value. The
			// tick that finds 1 calls doConnect instead, which stops the timer.
			if (value > 1)
			{
				mySecondsLeft = value-1;
				mySecondLabel.Text = mySecondsLeft.ToString();
			}
			else
			{
				doConnect();
			}
		}
		
		private void  onFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			stop();
			MileTraContext.getInstance().stopApplication();
		}

		private void  disposeComponents()
		{
			IDisposable timer = this.myTimer;
			if (timer != null)
				timer.Dispose();
			IContainer container = this.components;
			if (container != null)
				container.Dispose();
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected override void  Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					disposeComponents();
				}
				finally
				{
					// Runs in finally, so the base form is disposed even if disposing the timer or
					// the container throws.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
