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
