namespace App.Ipc
{
    /// <summary>
    /// Profile for transmitting messages.
    /// </summary>
    public class XmlEncoder
    {
        /// <summary>
        /// Protocol version announced in the initialised message as "3.2".
        /// </summary>
        static string MAJOR = "3";
        static string MINOR = "2";

        /// <summary>
        /// Constructor.
        /// </summary>
        private XmlEncoder()
        {
        }

        /// <summary>
        /// Build message and send to client when connection successfully initialized.
        /// <example>
        /// <initialised version="3.2" />
        /// </example>
        /// </summary>
        public static string initialised()
        {
            return "<initialised version=\"" + MAJOR + "." + MINOR + "\" />";
        }

        /// <summary>
        /// Build message telling the local IP address.
        /// <example>
        /// <ipaddress operation="set" value="192.168.1.1" />
        /// </example>
        /// </summary>
        public static string ipaddress(string source)
        {
            // Values are inserted without escaping; callers must pass text free of quotes, '<' and
            // '&', or the message is no longer well-formed XML.
            return "<ipaddress operation=\"set\" value=\"" + source + "\" />";
        }

        /// <summary>
        /// Build message and send to client telling login result.
        /// <example>
        /// <login result="Succeed" />
        /// </example>
        /// </summary>
        /// <param name="result">Login result class.</param>
        public static string loginResult(LoginResult result)
        {
            // The enum member name is sent, for example "Succeed"; renaming a LoginResultEnu
            // member changes the message.
            return "<login result=\"" + result.type.ToString() + "\" />";
        }

        /// <summary>
        /// Build message and send to client telling about shutdown request.
        /// <example>
        /// <shutdown />
        /// </example>
        /// </summary>
        public static string shutdown()
        {
            return "<shutdown />";
        }

        /// <summary>
        /// Build message and send to client telling connection is lost.
        /// <example>
        /// <connection-lost />
        /// </example>
        /// </summary>
        public static string connectionLost()
        {
            return "<connection-lost />";
        }

        /// <summary>
        /// Build message and send to client telling mute status.
        /// <example>
        /// <mute value="True" />
        /// </example>
        /// </summary>
        /// <param name="muteValue">Mute value.</param>
        public static string mute(bool muteValue)
        {
            // A bool concatenates as "True" or "False", capitalised, so the peer must compare
            // accordingly.
            return "<mute value=\"" + muteValue + "\" />";
        }

        /// <summary>
        /// Build message and send to client telling hook status.
        /// <example>
        /// <hook value="True" />
        /// </example>
        /// </summary>
        /// <param name="hookValue">Hook value.</param>
        public static string hook(bool hookValue)
        {
            return "<hook value=\"" + hookValue + "\" />";
        }

        /// <summary>
        /// Build message and send to client telling speaker status changed.
        /// <example>
        /// <speaker />
        /// </example>
        /// </summary>
        public static string speaker()
        {
            return "<speaker />";
        }

        /// <summary>
        /// Build message and send to client telling value for input volume slider.
        /// <example>
        /// <volume type="input" value="44" />
        /// </example>
        /// </summary>
        /// <param name="level">Volume level value.</param>
        public static string inputVolumeChanged(int level)
        {
            // The level is sent as the already scaled 0-100 value; MediaProxy divides by 6500
            // before calling.
            return "<volume type=\"input\" value=\"" + level + "\" />";
        }

        /// <summary>
        /// Build message and send to client telling value for output volume slider.
        /// <example>
        /// <volume type="output" value="85" />
        /// </example>
        /// </summary>
        /// <param name="level">Volume level value.</param>
        public static string outputVolumeChanged(int level)
        {
            return "<volume type=\"output\" value=\"" + level + "\" />";
        }

        public static string srtpActivationChanged(bool active)
        {
            // The value is "True" or "False", as for mute and hook.
            return "<srtp value=\"" + active + "\" />";
        }
    }
}
