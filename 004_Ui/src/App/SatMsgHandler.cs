using Driver;
using System;

namespace App
{
    /// <summary>
    /// Static bridge between Transport messages and Media, Session and the MMI; the private
    /// constructor prevents instances.
    /// </summary>
    internal class SatMsgHandler
    {
        /// <summary>
        /// Last SRTP state passed on. It starts false, so an initial inactive report triggers
        /// nothing.
        /// </summary>
        private static bool srtpActive = false;

        /// <summary>
        /// Initialisation.
        /// </summary>
        public unsafe static void init()
        {
            // init is not guarded; a second call without shutdown delivers every message twice.
            Transport.getInstance().onAtmMessage += new Driver.AtmMessageHandler(handleTmMessage);
            Transport.getInstance().onAd2Message += new Driver.Ad2MessageHandler(handleAd2Message);
        }

        /// <summary>
        /// Shutdown.
        /// </summary>
        public static unsafe void shutdown()
        {
            // Removal with new delegates matches those added in init, since delegates compare
            // equal by target and method.
            Transport.getInstance().onAtmMessage -= new Driver.AtmMessageHandler(handleTmMessage);
            Transport.getInstance().onAd2Message -= new Driver.Ad2MessageHandler(handleAd2Message);
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public static void restart()
        {
        }

        /// <summary>
        /// Send tm message
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="len">Length in bytes.</param>
        public static unsafe void sendTmMessage(byte* data, int len, bool endCallFlag)
        {
            Transport.getInstance().sendAtmModel(data, len, endCallFlag);
        }

        /// <summary>
        /// Handles establishing of a media connection.
        /// </summary>
        /// <param name="id">DID.</param>
        /// <param name="peerMediaAddress">Peer media address.</param>
        /// <param name="peerMediaPort">Peer media port.</param>
        /// <param name="localMediaPort">Local media port.</param>
        /// <param name="codec">Codec.</param>
        /// <param name="framelength">Frame length for audio frame.</param>
        /// <param name="remoteKey">Key for inbound traffic.</param>
        public static unsafe void handleEstablishMedia(byte* id, uint peerMediaAddress, UInt16 peerMediaPort, UInt16 localMediaPort, byte codec, byte framelength, bool telephoneEventSupported, byte telephoneEventPayloadType, bool secureMedia, UInt16 suite, string localKey, string remoteKey)
        {
            // Stop an overringer tone or cease an error tone
            Media.getInstance().playTone(0, false, false);
            Media.getInstance().startVoice(peerMediaAddress, peerMediaPort, localMediaPort, codec, framelength, telephoneEventSupported, telephoneEventPayloadType, secureMedia, suite, localKey, remoteKey);
        }

        /// <summary>
        /// Handles termination of a media connection.
        /// </summary>
        /// <param name="id">DID.</param>
        public static unsafe void handleTerminateMedia(byte* id)
        {
            Media.getInstance().stopVoice();
        }

        ///<summary>
        /// This funtcion handles ShutdownRquest message
        /// is called when the ShutdownRequest has arrived.
        ///</summary>
        public static void terminalShutdownRequest()
        {
            Session.getInstance().tellAboutShutdownRequest();
        }

        /// <summary>
        /// Defines a tone.
        /// </summary>
        /// <param name="toneType">Tone type.</param>
        /// <param name="numElements">Number of tone elements.</param>
        /// <param name="elements">Elements as bits.</param>
        /// <param name="length">Number of bits.</param>
        public static unsafe void defineTone(uint toneType, uint numElements, byte* elements, uint length)
        {
        }

        /// <summary>
        /// Plays a tone.
        /// </summary>
        /// <param name="toneType">Tone type.</param>
        /// <param name="singleShot">Single shot.</param>
        /// <param name="transparent">If true, other tone cancels are not done.</param>
        public static void playTone(uint toneType, bool singleShot, bool transparent)
        {
            Media.getInstance().playTone(toneType, singleShot, transparent);
        }

        /// <summary>
        /// Generates a tone.
        /// </summary>
        /// <param name="toneType">Tone type.</param>
        /// <param name="singleShot">Single shot.</param>
        /// <param name="transparent">If true, other tone cancels are not done.</param>
        public static void generateTone(uint toneType, bool singleShot, bool transparent)
        {
            Media.getInstance().generateTone(toneType, singleShot, transparent);
        }

        /// <summary>
        /// Starts playing a ringing tone.
        /// </summary>
        /// <param name="rhythm">Rhythm.</param>
        /// <param name="melody">Melody.</param>
        /// <param name="melodyBase">Melody base.</param>
        public static void startRing(uint rhythm, uint melody, uint melodyBase)
        {
            // Casts to int: values above int.MaxValue become negative.
            Media.getInstance().startRing((int)melody, (int)melodyBase);
        }

        /// <summary>
        /// Stops playing a ringing tone.
        /// </summary>
        public static void stopRing()
        {
            Media.getInstance().stopRing();
        }

        /// <summary>
        /// Sets IP TOS.
        /// </summary>
        /// <param name="tos">TOS.</param>
        public static void setTos(uint tos)
        {
            Media.getInstance().setTos(tos);
        }

        /// <summary>
        /// Sets single shot parameter (for tones and rings).
        /// </summary>
        /// <param name="singleShot">Single shot.</param>
        public static void setSingleShot(bool singleShot)
        {
            Media.getInstance().setSingleShot(singleShot);
        }

        public static void setSrtpActivaction(bool active)
        {
            // Only a change is passed on, so the MMI and the Media listeners see each transition
            // once; the flag is updated after both calls.
            if (active != SatMsgHandler.srtpActive)
            {
                GarlaviaMMI.getInstance().setSrtpActive(active);
                Media.getInstance().fireSrtpActivation(active);
                SatMsgHandler.srtpActive = active;
            }
        }

        private SatMsgHandler()
        {
        }

        /// <summary>
        /// Processes an AD2 protocol message.
        /// </summary>
        private static unsafe void handleAd2Message(bool maintenance, sbyte* data, int len)
        {
            // Maintenance messages are dropped; only the others reach the parser.
            if (!maintenance)
            {
                // data and len come straight from Transport; the parser checks len before every
                // read.
                SatAd2Parser.parseMessage(data, len);
            }
        }

        /// <summary>
        /// Processes a TM message.
        /// </summary>
        private static unsafe void handleTmMessage(byte* data, int len)
        {
            GarlaviaMMI.getInstance().handleTmModel(data, len);
        }
    }
}
