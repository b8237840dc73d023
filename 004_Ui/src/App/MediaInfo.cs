/*
 * Holds the media settings that are edited in the UI, stored in the registry's media subkey, and
 * handed to the Media singleton. The constructor sets plain defaults and allocates an unmanaged
 * buffer of 48 ints. load fills every field from the registry through Properties.getProperty,
 * which writes the default back for any value not yet stored. save writes the fields back and then
 * calls the Media singleton's setter methods in a fixed order. getInputDevices and
 * getOutputDevices build name lists from the Media singleton's device count and names.
 */
namespace App
{
    using System;
    using System.Runtime.InteropServices;
    using Common;

    unsafe class MediaInfo
    {
        public bool useAec;
        public bool useAgc;
        public bool useNr;
        public bool usePassband;
        public bool useVad;
        public bool useDirectSound;
        public string inputDevice;
        public string outputDevice;
        public string ringDevice;

        /// <summary>
        /// Not set by the constructor, so it stays false until load runs. In silent mode load
        /// forces it to true.
        /// </summary>
        public bool disableRinger;
        public bool useFileRingtone;
        public string ringFilename;
        /// <summary>
        /// Points to the unmanaged block of 48 ints allocated in the constructor. load fills all 48
        /// entries. save does not write them back.
        /// </summary>
        public int* toneCorrectionP;
        public int duckingPreference;

        public MediaInfo()
        {
            string dEmpty = "";

            useAec = false;
            useAgc = false;
            useNr = false;
            usePassband = false;
            useVad = false;
            useDirectSound = false;

            inputDevice = dEmpty;
            outputDevice = dEmpty;
            ringDevice = dEmpty;

            useFileRingtone = false;
            ringFilename = dEmpty;

            // 4 * 48 bytes is 48 four-byte ints, indexed 0 to 47 by load.
            toneCorrectionP = (int*)Marshal.AllocHGlobal(4 * 48);
            duckingPreference = 0;
        }

        /// <summary>
        /// The defaults passed here are not all the constructor's: UseAec, UsePassband and
        /// UseDirectSound default to true. On the first run, each missing value is written to the
        /// registry with that default.
        /// </summary>
        public void load()
        {
            int i;

            useAgc = Properties.getProperty(Properties.MEDIA_KEY, "UseAgc", false).toBool();
            useAec = Properties.getProperty(Properties.MEDIA_KEY, "UseAec", true).toBool();
            useNr = Properties.getProperty(Properties.MEDIA_KEY, "UseNr", false).toBool();
            usePassband = Properties.getProperty(Properties.MEDIA_KEY, "UsePassband", true).toBool();
            useVad = Properties.getProperty(Properties.MEDIA_KEY, "UseVad", false).toBool();
            useDirectSound = Properties.getProperty(Properties.MEDIA_KEY, "UseDirectSound", true).toBool();

            inputDevice = Properties.getProperty(Properties.MEDIA_KEY, "InputDevice", "").toString();
            outputDevice = Properties.getProperty(Properties.MEDIA_KEY, "OutputDevice", "").toString();
            ringDevice = Properties.getProperty(Properties.MEDIA_KEY, "RingDevice", "").toString();
            ringFilename = Properties.getProperty(Properties.MEDIA_KEY, "RingFileName", "").toString();
            useFileRingtone = Properties.getProperty(Properties.MEDIA_KEY, "UseFileRingtone", false).toBool();
            // In silent mode the stored DisableRinger value is neither read nor created, and the
            // ringer is disabled regardless.
            if (MileTraContext.getSilentMode())
            {
                disableRinger = true;
            }
            else
            {
                disableRinger = Properties.getProperty(Properties.MEDIA_KEY, "DisableRinger", false).toBool();
            }

            // Entry 0 uses the bare name. Entries 1 to 47 add a two-digit suffix: for i = 5, "D2"
            // gives "ToneCorrection05", and for i = 47 it gives "ToneCorrection47".
            toneCorrectionP[0] = Properties.getProperty(Properties.MEDIA_KEY, "ToneCorrection", 0).toInt();
            for (i = 1; i < 48; i++)
            {
                toneCorrectionP[i] =
                    Properties.getProperty(Properties.MEDIA_KEY,
                        "ToneCorrection" + i.ToString("D2"),
                        0
                        ).toInt();
            }

            duckingPreference = Properties.getProperty(Properties.MEDIA_KEY, "UserDuckingPreference", 0).toInt();
        }

        /// <summary>
        /// The registry writes come first, so the Media calls below run after the new values are
        /// stored. The tone correction buffer is not saved here.
        /// </summary>
        public void save()
        {
            Properties.setProperty(Properties.MEDIA_KEY, "UseAgc", useAgc);
            Properties.setProperty(Properties.MEDIA_KEY, "UseAec", useAec);
            Properties.setProperty(Properties.MEDIA_KEY, "UseNr", useNr);
            Properties.setProperty(Properties.MEDIA_KEY, "UsePassband", usePassband);
            Properties.setProperty(Properties.MEDIA_KEY, "UseVad", useVad);
            Properties.setProperty(Properties.MEDIA_KEY, "UseDirectSound", useDirectSound);
            Properties.setProperty(Properties.MEDIA_KEY, "InputDevice", inputDevice);
            Properties.setProperty(Properties.MEDIA_KEY, "OutputDevice", outputDevice);
            Properties.setProperty(Properties.MEDIA_KEY, "RingDevice", ringDevice);
            // File.Exists is false for an empty or missing path. In that case the stored
            // RingFileName keeps its previous value instead of being overwritten.
            if (System.IO.File.Exists(ringFilename))
            {
                Properties.setProperty(Properties.MEDIA_KEY, "RingFileName", ringFilename);
            }
            Properties.setProperty(Properties.MEDIA_KEY, "DisableRinger", disableRinger);
            Properties.setProperty(Properties.MEDIA_KEY, "UseFileRingtone", useFileRingtone);
            Properties.setProperty(Properties.MEDIA_KEY, "UserDuckingPreference", duckingPreference);

            Media.getInstance().updateData();
            Media.getInstance().setInputDevice();
            Media.getInstance().setOutputDevice();
            Media.getInstance().setRingDevice();
            Media.getInstance().setRingerData();
            Media.getInstance().setModules();
        }

        public string[] getInputDevices()
        {
            int i;
            int num;
            string[] result;

            num = Media.getInstance().getInputDeviceCount();
            // With no devices the result is a one-element placeholder array, not an empty one, so
            // a list built from it always has an entry. The placeholder is told apart from a
            // device only by its text.
            if (num == 0)
            {
                result = new string[] { "<No devices available>" };
            }
            else
            {
                // Array index i matches the device index passed to Media, so a selected position
                // maps straight back to a device number.
                result = new string[num];
                for (i = 0; i < num; i++)
                {
                    result[i] = Media.getInstance().getInputDeviceName(i);
                }
            }
            return result;
        }

        public string[] getOutputDevices()
        {
            int i;
            int num;
            string[] result;

            num = Media.getInstance().getOutputDeviceCount();
            if (num == 0)
            {
                result = new string[] { "<No devices available>" };
            }
            else
            {
                // Built the same way as getInputDevices, including the one-element placeholder
                // when the count is zero.
                result = new string[num];
                for (i = 0; i < num; i++)
                {
                    String aName = Media.getInstance().getOutputDeviceName(i);
                    result[i] = aName;
                }
            }
            return result;
        }
    }
}
