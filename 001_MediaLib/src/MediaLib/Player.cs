using System;
using System.Media;
using NLog;

namespace MediaLib
{
    /// <summary>
    /// Plays a sound file (the ring file, a recording) once or in a loop until stopped.
    /// </summary>
    class Player
    {
        private static Logger ourLogger = LogManager.GetCurrentClassLogger();
        private SoundPlayer mySound;

        /// <summary>False when the file cannot be read as a sound.</summary>
        public bool play(string filename, bool loop)
        {
            try
            {
                mySound = new SoundPlayer(filename);
                mySound.Load();
                if (loop) mySound.PlayLooping(); else mySound.Play();
                return true;
            }
            catch (Exception e)
            {
                ourLogger.Warn("Cannot play " + filename + ": " + e.Message);
                close();
                return false;
            }
        }

        public void stop()
        {
            if (mySound != null) mySound.Stop();
        }

        public void close()
        {
            if (mySound != null) mySound.Dispose();
            mySound = null;
        }
    }
}
