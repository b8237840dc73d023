/*
 * Parses one received IPC message as XML and walks its nodes, turning each recognised element into
 * a call on the LoginProxy or MediaProxy held by the IpcProvider singleton. It runs on the
 * IpcConnection receive thread through IpcProvider.onHandleData, so every proxy call, login
 * included, runs on that thread. Several elements in one message are handled in document order.
 * Unknown elements and unmatched attribute values are skipped. An exception from the reader or
 * from parsing is not caught here, so it reaches the connection's receive loop.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;

namespace App.Ipc
{
    /// <summary>
    /// Decoder for receiving XML-messages.
    /// </summary>
    public class XmlDecoder
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        private XmlDecoder()
        {
        }

        /// <summary>
        /// Decode messages and calll corresponding handlers.
        /// </summary>
        /// <param name="data">Data bytes buffer.</param>
        public static void decode(string data)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(data));
            // With no resolver, DTDs and external entities named in the message are not fetched.
            reader.XmlResolver = null;
            // Read visits every node, nested ones included, so an element is handled wherever it
            // sits.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "login")
                    {
                        // GetAttribute returns null for an absent attribute, and these nulls pass
                        // to doLogin unchanged.
                        string username = reader.GetAttribute("username");
                        string uniqueId = reader.GetAttribute("unique-id");
                        string server = reader.GetAttribute("server");
                        string language = reader.GetAttribute("language");
                        string client = reader.GetAttribute("client");
                        string ftpServer = reader.GetAttribute("ftpserver");
                        string ftpUsername = reader.GetAttribute("ftpusername");
                        string ftpPassword = reader.GetAttribute("ftppassword");
                        string transportProto = reader.GetAttribute("transportprotocol");
                        string trustedCerts = reader.GetAttribute("trustedcerts");
                        string pbxSipPort = reader.GetAttribute("pbxsipport");
                        ushort _transportProtocol = 0;
                        // A missing or bad transportprotocol leaves 0: null, "abc" and "70000" all
                        // throw and are swallowed, while "2" gives 2.
                        try
                        {
                            _transportProtocol = ushort.Parse(transportProto);
                        }
                        catch (Exception exception)
                        {
                        }

                        IpcProvider.getInstance().getLoginProxy().doLogin(username, uniqueId, server, language, client, ftpServer, ftpUsername, ftpPassword, _transportProtocol, trustedCerts, pbxSipPort);
                    }
                    // Only the get operation is acted on, and LoginProxy.getIpAddress sends the
                    // reply.
                    if (reader.Name == "ipaddress" &&
                        reader.GetAttribute("operation") == "get")
                    {
                        string destination = reader.GetAttribute("value");
                        IpcProvider.getInstance().getLoginProxy().getIpAddress(destination);
                    }
                    // The login and ipaddress tests stand alone, and the else-if chain starts
                    // here. Since the names differ, at most one branch runs per element.
                    if (reader.Name == "language")
                    {
                        string language = reader.GetAttribute("value");
                        IpcProvider.getInstance().getLoginProxy().setLanguage(language);
                    }
                    else if (reader.Name == "volume")
                    {
                        if (reader.GetAttribute("operation") == "set")
                        {
                            // This parse has no try, so a missing or non-numeric value throws out
                            // of decode. A value of "50" becomes 325000 once MediaProxy multiplies
                            // by 6500.
                            int level = int.Parse(reader.GetAttribute("value"));
                            if (reader.GetAttribute("type") == "input")
                            {
                                IpcProvider.getInstance().getMediaProxy().setInputVolume(level);
                            }
                            else if (reader.GetAttribute("type") == "output")
                            {
                                IpcProvider.getInstance().getMediaProxy().setOutputVolume(level);
                            }
                        }
                        else if (reader.GetAttribute("operation") == "get")
                        {
                            // The reply is a volume message carrying the current media level
                            // divided by 6500.
                            if (reader.GetAttribute("type") == "input")
                            {
                                IpcProvider.getInstance().getMediaProxy().getInputVolume();
                            }
                            else if (reader.GetAttribute("type") == "output")
                            {
                                IpcProvider.getInstance().getMediaProxy().getOutputVolume();
                            }
                        }
                    }
                    else if (reader.Name == "mute")
                    {
                        // No value attribute is read. setMute sends the same key press each time,
                        // so "set" does not choose between muted and unmuted.
                        if (reader.GetAttribute("operation") == "set")
                        {
                            // Set mute
                            IpcProvider.getInstance().getMediaProxy().setMute();
                        }
                        else if (reader.GetAttribute("operation") == "get")
                        {
                            // Get mute
                            IpcProvider.getInstance().getMediaProxy().getMute();
                        }
                    }
                    else if (reader.Name == "settings")
                    {
                        // The dialog opens on its own STA thread, so decoding goes on. A request
                        // that arrives while the dialog is open is ignored.
                        IpcProvider.getInstance().getMediaProxy().showSettings();
                    }
                    else if (reader.Name == "settings-ext")
                    {
                        IpcProvider.getInstance().getMediaProxy().showSettingsExt();
                    }
                }
            }
            // Reached only when every node was read without an exception.
            reader.Close();
            if (reader != null) reader.Dispose();
        }
    }
}
