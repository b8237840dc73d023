using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Management;
using System.Windows.Forms;
using System.Security;
using Microsoft.Win32;
using NLog;

namespace MediaLib
{
	/// <summary>
	/// Hidden message-only window that turns device arrival and removal broadcasts into a device
	/// refresh on the media wrapper.
	/// </summary>
	internal class DeviceManager:NativeWindow, System.IDisposable
	{
		static NLog.Logger ourLogger = NLog.LogManager.GetCurrentClassLogger();

		private const int WM_DEVICECHANGE = 0x0219;
		private const int DBT_DEVICEARRIVAL = 0x8000;
		private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
		private const int DBT_DEVTYP_DEVICEINTERFACE = 5;

		[DllImport("winmm.dll")]
		private static extern uint waveInGetNumDevs();

		[DllImport("winmm.dll")]
		private static extern uint waveOutGetNumDevs();

		public delegate void deviceRemovedHandler();
		private deviceRemovedHandler onDeviceRemovedEvent;
		public event deviceRemovedHandler onDeviceRemoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				onDeviceRemovedEvent = (deviceRemovedHandler) System.Delegate.Combine(onDeviceRemovedEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				onDeviceRemovedEvent = (deviceRemovedHandler) System.Delegate.Remove(onDeviceRemovedEvent, value);
			}
		}

		public DeviceManager()
		{
			// Hook to the device change messages
			CreateParams m = new CreateParams();
			// HWND_MESSAGE (-3) as parent makes a message-only window: it has no UI and still
			// receives WM_DEVICECHANGE.
			IntPtr HWND_MESSAGE = new IntPtr(-3);
			// Mono's X11 driver knows no message-only parent: there a plain hidden window, which needs a caption.
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) m.Parent = HWND_MESSAGE; else m.Caption = "";
			CreateHandle(m);
		}

		private void cleanUp()
		{
			// Releases the window handle so no further device messages reach WndProc after
			// disposal.
			ReleaseHandle(); // Free the handle
		}

		public void unregisterDeviceNotification()
		{
		}

		/// <summary>
		/// Returns the header line even when the WMI query fails, because exceptions are only
		/// logged. Properties missing on a device append as empty text.
		/// </summary>
		public string getAudioConfig()
		{
			ManagementObjectSearcher searcher = null; 
			ManagementObjectCollection colDevices = null;

			var sb = new StringBuilder();
			sb.Append("### Souncard config ###\n");

			try {
				searcher = new ManagementObjectSearcher("SELECT * FROM Win32_SoundDevice");
				colDevices = searcher.Get();

				foreach (ManagementObject objDevice in colDevices)
				{
					var deviceID = (string)(objDevice["DeviceID"]);
					var manufacturer = (string)( objDevice["Manufacturer"]);
					var name = (string)(objDevice["Name"]);
					var pnpDeviceId = (string)(objDevice["PNPDeviceID"]);
					var productName = (string)(objDevice["ProductName"]);

					sb.Append("\tDeviceID:" + deviceID + "\n");
					sb.Append("\tManufacturer:" + manufacturer + "\n");
					sb.Append("\tName:" + name + "\n");
					sb.Append("\tPNPDeviceID:" + pnpDeviceId + "\n");
					sb.Append("\tProductName:" + productName + "\n");
				}
			}
			catch (Exception e) {
				ourLogger.DebugException("Soundcard config exception", e);
			}
			return sb.ToString();
		}

		public int getInputDeviceCount()
		{
			// The winmm count is queried twice, once for the log and once for the result, so the
			// two values can differ if a device changes in between.
			ourLogger.Warn("DeviceManager::getInputDeviceCount() waveInGetNumDevs=" + waveInGetNumDevs());
			return (int) waveInGetNumDevs();
		}

		public int getOutputDeviceCount()
		{
			ourLogger.Warn("DeviceManager::getOutputDeviceCount() waveInGetNumDevs=" + waveOutGetNumDevs());
			return (int) waveOutGetNumDevs();
		}

		#region IDISPOSABLE
		/// <summary>Releases resources before the process object is reclaimed by GC. The
		/// <see cref="IDisposable"/> must not be reusable after the Dispose method has been called.</summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				cleanUp(); // Calls class instance clean-up
			}
		}

		public void Dispose()
		{
			// Dispose of the resources (clean up) and don't call Finalize() later on
			Dispose(true);

			// stops the garbage collector from calling Finalize
			GC.SuppressFinalize(this);
		}
		#endregion



		// wParam is Message (32 bit), lParam is Object (.Net 32/64 bit)
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if (m.Msg == WM_DEVICECHANGE)
			{
				switch (m.WParam.ToInt32())
				{
					// DBT_DEVICEREMOVECOMPLETE 
					// Device has been removed.
					case DBT_DEVICEREMOVECOMPLETE:
						// Offset 4 skips the size field of the broadcast header and reads its
						// device type. Only interface-class notifications trigger a refresh;
						// volume or port events are ignored.
						Int32 type = Marshal.ReadInt32(m.LParam, 4);
						if (type == DBT_DEVTYP_DEVICEINTERFACE) // Media type USB/Audio/Intern
						{
							MediaWrapper.getInstance().onDeviceChanged();
						}
						// Handled arrival and removal messages return without DefWndProc; all
						// other device-change codes fall through to default handling.
						return;
					// DBT_DEVICEARRIVAL
					// A device or piece of media has been inserted and is now available.
					case DBT_DEVICEARRIVAL:
						Int32 type_2 = Marshal.ReadInt32(m.LParam, 4);
						if (type_2 == DBT_DEVTYP_DEVICEINTERFACE)
						{
							MediaWrapper.getInstance().onDeviceChanged();
						}
						return;
				}

				DefWndProc(ref m);
			}
			else
				DefWndProc(ref m);
		}
	}
}
