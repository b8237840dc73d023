using System;
using System.Threading;
using System.Windows.Forms;

namespace App.Ipc
{
    /// <summary>
    /// Proxy for media control.
    /// </summary>
    public class MediaProxy : IDisposable
    {
        /// <summary>
        /// Set and cleared on the dialog thread; while a settings dialog is open, further requests
        /// are ignored.
        /// </summary>
        private bool mySettingsShown;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MediaProxy()
        {
            mySettingsShown = false;
        }

        /// <summary>
        /// Init.
        /// </summary>
        public void init()
        {
            // Add listeners
            Media.getInstance().onMuteEvent += new Media.MuteHandler(onMute);
            // init must run once per shutdown; calling it twice doubles every outgoing status
            // message.
            Media.getInstance().onHookEvent += new Media.HookHandler(onHook);
            Media.getInstance().onSpeakerEvent += new Media.SpeakerHandler(onSpeaker);
            Media.getInstance().onInputVolumeEvent += new Media.VolumeHandler(onInputVolume);
            Media.getInstance().onOutputVolumeEvent += new Media.VolumeHandler(onOutputVolume);
            Media.getInstance().onSrtpActivationEvent += new Media.SrtpActivationHandler(onSrtpActivation);
        }

        /// <summary>
        /// Shutdown.
        /// </summary>
        public void shutdown()
        {
            // Remove listeners
            Media.getInstance().onMuteEvent -= new Media.MuteHandler(onMute);
            // Removal with new delegates matches the ones added in init, since delegates compare
            // equal by target and method.
            Media.getInstance().onHookEvent -= new Media.HookHandler(onHook);
            Media.getInstance().onSpeakerEvent -= new Media.SpeakerHandler(onSpeaker);
            Media.getInstance().onInputVolumeEvent -= new Media.VolumeHandler(onInputVolume);
            Media.getInstance().onOutputVolumeEvent -= new Media.VolumeHandler(onOutputVolume);
            Media.getInstance().onSrtpActivationEvent -= new Media.SrtpActivationHandler(onSrtpActivation);
        }

        /// <summary>
        /// Event triggered when mute status is changed.
        /// </summary>
        /// <param name="muted">True if muted, false otherwise.</param>
        public void onMute(bool muted)
        {
            IpcProvider.getInstance().getConnection().send(XmlEncoder.mute(muted));
        }

        /// <summary>
        /// Event triggered when hook status is changed.
        /// </summary>
        /// <param name="hook">True if hook is up, false otherwise.</param>
        public void onHook(bool hook)
        {
            IpcProvider.getInstance().getConnection().send(XmlEncoder.hook(hook));
        }

        /// <summary>
        /// Event triggered when speaker status is changed.
        /// </summary>
        public void onSpeaker()
        {
            // The speaker message carries no state; the peer only learns that it changed.
            IpcProvider.getInstance().getConnection().send(XmlEncoder.speaker());
        }

        /// <summary>
        /// On input volume change event.
        /// </summary>
        /// <param name="level">Media volume level.</param>
        public void onInputVolume(int level)
        {
            // Scale to 0-100
            IpcProvider.getInstance().getConnection().send(XmlEncoder.inputVolumeChanged(level / 6500));
        }

        /// <summary>
        /// On output volume change event.
        /// </summary>
        /// <param name="level">Media volume level.</param>
        public void onOutputVolume(int level)
        {
            // Scale to 0-100
            IpcProvider.getInstance().getConnection().send(XmlEncoder.outputVolumeChanged(level / 6500));
        }

        public void onSrtpActivation(bool active)
        {
            IpcProvider.getInstance().getConnection().send(XmlEncoder.srtpActivationChanged(active));
        }

        private void _showSettings()
        {
            mySettingsShown = true;
            Ui.AudioSettings settings = new Ui.AudioSettings();
            settings.init();
            // ShowDialog blocks this thread until the dialog closes; only then is the flag
            // cleared.
            settings.ShowDialog(); // modal
            mySettingsShown = false;
        }

        private void _showSettingsExt()
        {
            mySettingsShown = true;
            Ui.AAudioSettings settings = new Ui.AAudioSettings();
            settings.init();
            settings.ShowDialog(); // modal
            mySettingsShown = false;
        }

        /// <summary>
        /// Show settings. Settings window is running in separate thread.
        /// </summary>
        public void showSettings()
        {
            // Both settings dialogs share this flag, so while either is open neither can be opened
            // again.
            if (!mySettingsShown)
            {
                Thread thread = new Thread(_showSettings);              
                // Windows Forms dialogs need a single-threaded apartment.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Name = "AudioSettings";
                // Culture is applied before Start so the dialog's texts follow the selected
                // language.
                Ui.Language.getInstance().setThreadCulture(thread);
                thread.Start();
            }
        }

        public void showSettingsExt()
        {
            if (!mySettingsShown)
            {
                // Same as showSettings, but with the extended audio settings dialog on its own
                // thread.
                Thread thread = new Thread(_showSettingsExt);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Name = "AudioSettingsExt";
                Ui.Language.getInstance().setThreadCulture(thread);
                thread.Start();
            }
        }

        /// <summary>
        /// Set input volume.
        /// </summary>
        /// <param name="level">Level val between 0-100.</param>
        public void setInputVolume(int level)
        {
            // Scale from 0-100
            Media.getInstance().setInputVolume(level * 6500);
        }

        /// <summary>
        /// Get input volume.
        /// </summary>
        public void getInputVolume()
        {
            // Scale to 0-100
            int volume = Media.getInstance().getInputVolume() / 6500;
            // Integer division truncates: a media volume of 286000 is reported as 44 and 649999 as
            // 99. setInputVolume(44) stores 44 * 6500 = 286000, so set and get round-trip exactly.
            IpcProvider.getInstance().getConnection().send(XmlEncoder.inputVolumeChanged(volume));
        }

        /// <summary>
        /// Set output volume.
        /// </summary>
        /// <param name="level">Level val between 0-100.</param>
        public void setOutputVolume(int level)
        {
            // Scale from 0-100
            Media.getInstance().setOutputVolume(level * 6500);
        }

        /// <summary>
        /// Get output volume.
        /// </summary>
        public void getOutputVolume()
        {
            // Scale to 0-100
            int volume = Media.getInstance().getOutputVolume() / 6500;
            // Same scaling as for input: 552500 is reported as 85.
            IpcProvider.getInstance().getConnection().send(XmlEncoder.outputVolumeChanged(volume));
        }

        /// <summary>
        /// Set mute.
        /// </summary>
        public void setMute()
        {
            // Send KBD_MUTE_KEY key
            GarlaviaMMI.getInstance().executeKey(204);
        }

        /// <summary>
        /// Get mute.
        /// </summary>
        public void getMute()
        {
            bool mute = Media.getInstance().getMute();
            // Reports the current state with the same message that onMute sends on a change.
            IpcProvider.getInstance().getConnection().send(XmlEncoder.mute(mute));
        }

        #region IDISPOSABLE

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDISPOSABLE
    }
}
