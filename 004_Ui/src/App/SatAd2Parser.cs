using Driver;

namespace App
{
    /// <summary>
    /// Parsing AD2 message from media server(s).
    /// </summary>
    internal class SatAd2Parser
    {
        private SatAd2Parser()
        {
        }

        private static NLog.Logger ourLogger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// One AD2 message: byte 0 is 0 for a stimulus (Ad2Stim) or 1 for an extended one
        /// (Ad2XStim), byte 1 the stimulus, then its parameters. Ring melody (melody, base; melody 0
        /// stops the ringer), play and generate tone (tone type, single shot), type of service and
        /// the shutdown request go to Media and Session; the others are logged.
        /// </summary>
        public static unsafe void parseMessage(sbyte* data, int len)
        {
            // Logs a warning when the message has fewer than n bytes; every parameter read below
            // is preceded by this check.
            bool tooShort(int n)
            {
                if (len < n)
                    ourLogger.Warn("AD2 message too short: " + len + " bytes");
                return len < n;
            }
            // Read as unsigned so bytes 0x80 and above match the enum values; as sbyte they would
            // be negative and 0xa3 could never match.
            byte* d = (byte*)data;
            if (tooShort(2))
                return;
            // The key is kind * 256 + stimulus: RingMel gives 0x00a3 and extended PlayTone gives
            // 0x0191. A first byte other than 0 or 1 always falls to default.
            switch (d[0] << 8 | d[1])
            {
                case (int)Ad2Stim.RingMel:
                    if (tooShort(4))
                        return;
                    if (d[2] == 0)
                        Media.getInstance().stopRing();
                    else
                        Media.getInstance().startRing(d[2], d[3]);
                    break;
                case 0x100 | (int)Ad2XStim.PlayTone:
                    if (!tooShort(4))
                        Media.getInstance().playTone(d[2], d[3] != 0, false);
                    break;
                case 0x100 | (int)Ad2XStim.GenerateTone:
                    if (!tooShort(4))
                        Media.getInstance().generateTone(d[2], d[3] != 0, false);
                    break;
                case 0x100 | (int)Ad2XStim.TypeOfService:
                    if (!tooShort(3))
                        Media.getInstance().setTos(d[2]);
                    break;
                // Needs no parameters, so two bytes suffice.
                case 0x100 | (int)Ad2XStim.ShutdownRequest:
                    Session.getInstance().tellAboutShutdownRequest();
                    break;
                default:
                    // Logged as kind/stimulus, for example "1/0x93".
                    ourLogger.Debug("AD2 stimulus not handled: " + d[0] + "/0x" + d[1].ToString("x2"));
                    break;
            }
        }

        private enum Ad2Stim
        {
            LevelRing = 0x31, // xRingLevel
            ConfigAudio = 0x41, // xAudioMode
            LevelAudio = 0x51,  // xAudioLevel
            ConfigChan = 0x61, // xRtpMode
            SetStatus = 0x92, // xButtonStatus
            ProgRhythm = 0x93, // xProgRhythm or cancel: xRhythm
            RingMel = 0xa3  // xRingMel
        }

        private enum Ad2XStim
        {
            TypeOfService = 0x31,
            VlanConfig = 0x33,
            SWUpdateControl = 0x41,
            L3Error = 0x4a,
            PlayTone = 0x91,
            GenerateTone = 0x92,
            DefineTone = 0x93,
            L2TerminalReset = 0xcc,
            ShutdownRequest = 0xdc
        }
    }
}
