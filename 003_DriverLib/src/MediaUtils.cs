/*
 * Lowers or mutes other programs' audio through the Windows Core Audio session API, controlled by
 * a per-user registry preference. duckingOptOut walks every endpoint in every state and asks
 * Windows not to auto-duck the program's own sessions, meaning those whose process name contains a
 * fixed filter string. onDuck finds the first active playback device whose name contains the given
 * text and, depending on the preference, lowers or mutes every other process's session on it. Both
 * methods return at once on Windows below major version 6, or when the preference is missing,
 * unreadable or zero.
 */
using System;
using CSCore.CoreAudioAPI;
using Microsoft.Win32;
using System.Diagnostics;
using CSCore.Win32;

namespace DriverLib
{

    public class MediaUtils
    {
        /// <summary>
        /// Holds the last direction applied by onDuck to a matched device, so preference 1 does not
        /// lower or raise volume twice. It is shared by all callers and left unchanged when no
        /// device matches.
        /// </summary>
        private static bool ourDucked;

        public static void duckingOptOut()
        {
            // Core Audio session interfaces exist from Windows major version 6 onward, so older
            // systems skip the work.
            if (System.Environment.OSVersion.Version.Major < 6)
            {
                return;
            }

            RegistryKey mediaKey = Registry.CurrentUser.OpenSubKey(@"Software\Elderix\MileTra\Media");
            UInt32 preference = 0;
            try
            {
                // If the key is missing, OpenSubKey yields null and GetValue throws, which the
                // catch turns into preference 0; a missing value converts to 0 as well.
                preference = (UInt32)Convert.ToInt32(mediaKey.GetValue("UserDuckingPreference"));
            }
            catch (Exception )
            {

            }
            // Zero means no ducking behaviour was chosen, so no session is touched.
            if (preference == 0)
            {
                return;
            }

            using (MMDeviceEnumerator deviceEnumerator = new MMDeviceEnumerator())
            {
                // Covers every data-flow direction and every device state, including disabled or
                // unplugged endpoints.
                foreach (var device in deviceEnumerator.EnumAudioEndpoints(DataFlow.All, DeviceState.All))
                {
                    // A failure on one device abandons its remaining sessions, but the loop still
                    // moves on to the next device.
                    try
                    {
                        using (var audioSessionManager2 = AudioSessionManager2.FromMMDevice(device))
                        {
                            using (var sessionEnumerator = audioSessionManager2.GetSessionEnumerator())
                            {
                                foreach (var session in sessionEnumerator)
                                {
                                    using (var SimpleAudioVolume = session.QueryInterface<SimpleAudioVolume>())
                                    {
                                        using (var AudioSessionControl2 = session.QueryInterface<AudioSessionControl2>())
                                        {
                                            // Sessions with no owning process have a null Process
                                            // and are skipped.
                                            if (AudioSessionControl2.Process != null && AudioSessionControl2.Process.ProcessName.Contains("MileTra"))
                                            {
                                                // Opts this session out of Windows' automatic
                                                // ducking, so communication activity does not lower
                                                // the program's own audio.
                                                AudioSessionControl2.SetDuckingPreferenceNative(NativeBool.True);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception )
                    {
                    }
                }
            }

        }

        /// <summary>
        /// Applies the stored preference to other programs' sessions on the first active output
        /// device whose name contains name: 1 lowers or restores volume, 2 mutes or unmutes, by duckOn; any
        /// other value does nothing.
        /// </summary>
        public static void onDuck(String name, bool duckOn)
        {
            if (System.Environment.OSVersion.Version.Major < 6)
            {
                return;
            }
            RegistryKey mediaKey = Registry.CurrentUser.OpenSubKey(@"Software\Elderix\MileTra\Media");
            UInt32 preference = 0;
            try
            {
                preference = (UInt32)Convert.ToInt32(mediaKey.GetValue("UserDuckingPreference"));
            }
            catch (Exception )
            {

            }
            
            if (preference == 0)
            {
                return;
            }

            try
            {
                using (MMDeviceEnumerator deviceEnumerator = new MMDeviceEnumerator())
                {
                    // Only active render endpoints, that is playback devices, are searched.
                    foreach (var device in deviceEnumerator.EnumAudioEndpoints(DataFlow.Render, DeviceState.Active))
                    {
                        // A case-sensitive substring match; the first matching device is processed
                        // and the method then returns, so later matches are ignored.
                        if (device.FriendlyName.Contains(name) == true)
                        {
                            using (var audioSessionManager2 = AudioSessionManager2.FromMMDevice(device))
                            {
                                using (var sessionEnumerator = audioSessionManager2.GetSessionEnumerator())
                                {
                                    foreach (var session in sessionEnumerator)
                                    {
                                        using (var simpleAudioVolume = session.QueryInterface<SimpleAudioVolume>())
                                        {
                                            using (var audioSessionControl2 = session.QueryInterface<AudioSessionControl2>())
                                            {
                                                // A failure on one session is ignored so the
                                                // device's remaining sessions are still handled.
                                                try
                                                {
                                                    // The program's own sessions, identified by the
                                                    // filter string, are left alone; only other
                                                    // processes are ducked.
                                                    if (audioSessionControl2.Process != null && audioSessionControl2.Process.ProcessName.Contains("MileTra") == false)
                                                    {
                                                        switch (preference)
                                                        {
                                                            case 1:
                                                                {
                                                                    // Takes 80% of the volume away, e.g. 0.5 becomes
                                                                    // 0.1, and gives it back when ducking is turned
                                                                    // off; a repeated call changes nothing.
                                                                    if (duckOn == ourDucked)
                                                                        break;
                                                                    // MasterVolume is a 0-1 scalar, so a level of 0.5
                                                                    // gives tmp = 0.4.
                                                                    float tmp = ((float)simpleAudioVolume.MasterVolume / (float)100) * 80;
                                                                    // Math.Min keeps a restore inside the valid range: a
                                                                    // session raised to 0.3 while ducked comes back as 1
                                                                    // rather than 1.5.
                                                                    simpleAudioVolume.MasterVolume = duckOn ? simpleAudioVolume.MasterVolume - tmp : Math.Min(1f, simpleAudioVolume.MasterVolume * 5);
                                                                    break;
                                                                }
                                                            case 2:
                                                                {
                                                                    // Sets mute directly, so repeating the call is
                                                                    // harmless and ourDucked is not consulted.
                                                                    simpleAudioVolume.IsMuted = duckOn;
                                                                    break;
                                                                }

                                                            default:
                                                                break;
                                                        }
                                                    }
                                                }
                                                catch (Exception )
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Recorded after every session on the matched device, whatever the
                            // preference; enumeration failures reach the outer catch and leave
                            // ourDucked unchanged.
                            ourDucked = duckOn;
                            return;
                        }
                    }
                }
            }
            catch (Exception )
            {
            }
        }

    }
}
