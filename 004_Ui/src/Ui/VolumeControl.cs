/*
 * Shows a borderless popup with microphone and speaker sliders on a 0 to 100 scale. They read and
 * set the media singleton's input and output volume, which uses a 0 to 0xffff scale. display
 * positions the popup and fills the sliders before showing it; the skip flags stop that
 * programmatic fill from being written back as a volume change. setMute swaps the microphone icon,
 * marshalling to the UI thread. The popup hides when it loses activation or focus. Opacity is
 * loaded on load and saved in doBeforeShutdown, which also detaches the slider handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using NLog;
using Elderix.Suite.GuiLib;
using MediaLib;
using Common;

namespace Ui
{
	/// <summary>
	/// Summary description for VolumeControl.
	/// </summary>
	public class VolumeControl : APopup
	{
		/// <summary>
		/// Full device volume. The trackbars run only to 100, so every value is scaled by this
		/// constant in both directions.
		/// </summary>
		private const int MAX_VOLUME = 0xffff;
		
		public VolumeControl() : base()
		{
			mySkipInputEvent = false;
			mySkipOutputEvent = false;
			
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			ResourceManager resources = new ResourceManager("Ui.Images", Assembly.GetExecutingAssembly());
			Icon icon;
			// The first microphone icon follows the current mute state.
			if (App.Media.getInstance().getMute())
			{
				icon = new Icon((Icon) (resources.GetObject("mic_mute")), 24, 24);
			}
			else
			{
				icon = new Icon((Icon) (resources.GetObject("mic")), 24, 24);
			}
			
			myInputPicturebox.Image = icon.ToBitmap();
			
			icon = new Icon((Icon) (resources.GetObject("spkr")), 24, 24);
			myOutputPicturebox.Image = icon.ToBitmap();
			
			myInputTrackbar.ValueChanged += new System.EventHandler(onInputVolumeChanged);
			myOutputTrackbar.ValueChanged += new System.EventHandler(onOutputVolumeChanged);
		}
		
		public void  doBeforeShutdown()
		{
			myInputTrackbar.ValueChanged -= new System.EventHandler(onInputVolumeChanged);
			myOutputTrackbar.ValueChanged -= new System.EventHandler(onOutputVolumeChanged);
			
			FormUtil.saveSettings(this, FormUtil.OPACITY);
		}
		
		public void  display(Point p)
		{
			try
			{
				// Places the popup's bottom-right corner at p.
				Location = new Point(p.X - this.Width, p.Y - this.Height);
				
				mySkipInputEvent = true;
				float inVol = (float) App.Media.getInstance().getInputVolume();
				// Example: an input volume of 32768 gives 32768 / 65535 * 100 = 50.0008, which
				// truncates to slider value 50.
				int value1 = (int) ((inVol / (double)MAX_VOLUME) * 100.0);
				myInputTrackbar.Value = value1;
				
				mySkipOutputEvent = true;
				float outVol = (float) (App.Media.getInstance().getOutputVolume());
				int value2 = (int) ((outVol / (double)MAX_VOLUME) * 100.0);
				myOutputTrackbar.Value = value2;
				
				// Show sits inside the try, so a MonitorException while reading the volumes leaves
				// the popup hidden and is only logged at debug level.
				Show();
			}
			catch (App.Media.MonitorException e)
			{
				NLog.LogManager.GetLogger("VolumeControl").Debug("e->InnerException=" + e.InnerException + " e->StackTrace" + e.StackTrace);
			}
		}
		
		public void  setMute([MarshalAs(UnmanagedType.U1)] bool mute)
		{
			// When called off the UI thread, the call is reposted through BeginInvoke before the
			// picture box is changed.
			if (InvokeRequired)
			{
				this.BeginInvoke(new MuteDelegate(setMute), new object[]{mute});
				return ;
			}
			ResourceManager resources = new ResourceManager("Ui.Images", Assembly.GetExecutingAssembly());
			Icon icon;
			if (mute)
			{
				icon = new Icon((Icon) (resources.GetObject("mic_mute")), 24, 24);
			}
			else
			{
				icon = new Icon((Icon) (resources.GetObject("mic")), 24, 24);
			}
			
			myInputPicturebox.Image = icon.ToBitmap();
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox myInputPicturebox;
		private System.Windows.Forms.PictureBox myOutputPicturebox;
		private Elderix.Suite.GuiLib.ATrackBar myInputTrackbar;
		private Elderix.Suite.GuiLib.ATrackBar myOutputTrackbar;

		/// <summary>
		/// display sets these just before it assigns a slider value, and the next ValueChanged
		/// clears them. That event then skips the device call instead of writing the displayed
		/// value back.
		/// </summary>
		private bool mySkipInputEvent;
		private bool mySkipOutputEvent;
		
		private void  disposeComponents()
		{
			IContainer container = this.components;
			if (container != null)
				container.Dispose();
		}
		
		private void  InitializeComponent()
		{
			this.myInputPicturebox = new System.Windows.Forms.PictureBox();
			this.myOutputPicturebox = new System.Windows.Forms.PictureBox();
			this.myInputTrackbar = new Elderix.Suite.GuiLib.ATrackBar();
			this.myOutputTrackbar = new Elderix.Suite.GuiLib.ATrackBar();
			((System.ComponentModel.ISupportInitialize)(this.myInputPicturebox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myOutputPicturebox)).BeginInit();
			this.SuspendLayout();
			//
			// myInputPicturebox
			//
			this.myInputPicturebox.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (217)))), ((int) (((byte) (229)))), ((int) (((byte) (235)))));
			this.myInputPicturebox.Location = new System.Drawing.Point(12, 12);
			this.myInputPicturebox.Name = "myInputPicturebox";
			this.myInputPicturebox.Size = new System.Drawing.Size(24, 24);
			this.myInputPicturebox.TabIndex = 0;
			this.myInputPicturebox.TabStop = false;
			this.myInputPicturebox.Click += new System.EventHandler(this.onMuteClick);
			//
			// myOutputPicturebox
			//
			this.myOutputPicturebox.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (217)))), ((int) (((byte) (229)))), ((int) (((byte) (235)))));
			this.myOutputPicturebox.Location = new System.Drawing.Point(12, 43);
			this.myOutputPicturebox.Name = "myOutputPicturebox";
			this.myOutputPicturebox.Size = new System.Drawing.Size(24, 24);
			this.myOutputPicturebox.TabIndex = 1;
			this.myOutputPicturebox.TabStop = false;
			//
			// myInputTrackbar
			//
			this.myInputTrackbar.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (217)))), ((int) (((byte) (229)))), ((int) (((byte) (235)))));
			this.myInputTrackbar.LargeChange = 10;
			this.myInputTrackbar.Location = new System.Drawing.Point(39, 12);
			this.myInputTrackbar.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.myInputTrackbar.Maximum = 100;
			this.myInputTrackbar.Name = "myInputTrackbar";
			this.myInputTrackbar.Size = new System.Drawing.Size(127, 26);
			this.myInputTrackbar.SmallChange = 5;
			this.myInputTrackbar.TabIndex = 2;
			this.myInputTrackbar.TabStop = true;
			this.myInputTrackbar.TickFrequency = 0;
			this.myInputTrackbar.TickStyle = System.Windows.Forms.TickStyle.None;
			//
			// myOutputTrackbar
			//
			this.myOutputTrackbar.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (217)))), ((int) (((byte) (229)))), ((int) (((byte) (235)))));
			this.myOutputTrackbar.LargeChange = 10;
			this.myOutputTrackbar.Location = new System.Drawing.Point(39, 44);
			this.myOutputTrackbar.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.myOutputTrackbar.Maximum = 100;
			this.myOutputTrackbar.Name = "myOutputTrackbar";
			this.myOutputTrackbar.Size = new System.Drawing.Size(127, 24);
			this.myOutputTrackbar.SmallChange = 5;
			this.myOutputTrackbar.TabIndex = 3;
			this.myOutputTrackbar.TabStop = true;
			this.myOutputTrackbar.TickFrequency = 0;
			this.myOutputTrackbar.TickStyle = System.Windows.Forms.TickStyle.None;
			//
			// VolumeControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(170, 80);
			this.Controls.Add(this.myInputTrackbar);
			this.Controls.Add(this.myInputPicturebox);
			this.Controls.Add(this.myOutputPicturebox);
			this.Controls.Add(this.myOutputTrackbar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "VolumeControl";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Deactivate += new System.EventHandler(this.onLeave);
			this.Load += new System.EventHandler(this.onLoad);
			this.Leave += new System.EventHandler(this.onLeave);
			((System.ComponentModel.ISupportInitialize)(this.myInputPicturebox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myOutputPicturebox)).EndInit();
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Hiding on deactivation or focus loss makes the form disappear like a popup when the user
		/// clicks elsewhere.
		/// </summary>
		private void  onLeave(object sender, System.EventArgs e)
		{
			Hide();
		}
		
		private void  onInputVolumeChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (mySkipInputEvent)
				{
					mySkipInputEvent = false;
					return ;
				}
				
				// MAX_VOLUME / 100 is integer 655, so slider 100 sets 65500 and slider 50 sets
				// 32750. The full 65535 is never sent from the slider.
				int vol = myInputTrackbar.Value * (MAX_VOLUME / 100);
				App.Media.getInstance().setInputVolume(vol);
			}
			catch (App.Media.MonitorException ex)
			{
				NLog.LogManager.GetLogger("VolumeControl").Debug("e->InnerException=" + ex.InnerException + " e->StackTrace" + ex.StackTrace);
			}
		}
		
		private void  onOutputVolumeChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (mySkipOutputEvent)
				{
					mySkipOutputEvent = false;
					return ;
				}
				
				int vol = myOutputTrackbar.Value * (MAX_VOLUME / 100);
				App.Media.getInstance().setOutputVolume(vol);
			}
			catch (App.Media.MonitorException ex)
			{
				NLog.LogManager.GetLogger("VolumeControl").Debug("e->InnerException=" + ex.InnerException + " e->StackTrace" + ex.StackTrace);
			}
		}
		
		private void  onLoad(object sender, System.EventArgs e)
		{
			FormUtil.loadAndApplySettings(this, FormUtil.OPACITY);
		}
		
		private void  onMuteClick(object sender, System.EventArgs e)
		{
			// The icon is not changed here; only setMute swaps it.
			App.GarlaviaMMI.getInstance().executeKey(App.KeyCode.KEY_SPEAKER);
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
					// Runs in finally, so the base form is disposed even if disposing the
					// component container throws.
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
