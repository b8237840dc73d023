// Stands in for the Sennheiser SDK program: a local TCP server on the port of SecomSFSDK.dat (read as DriverLib's
// Sennheiser.connect reads it, else 8001) speaking the XML messages of DriverLib's TcpStructure.cs. It answers
// each ReqX with its AckX, keeps the headset's call and mute state, and sends the headset events typed on stdin:
// an Evt class name and optional Name=Value pairs, e.g. "EvtOffHook", "EvtOnHook",
// "EvtHeadsetConnected HeadsetName=SC660 HeadsetPath=wired". SFID, CallID and IDForResponse are filled in.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DriverLib;

namespace SennheiserSdk
{
    static class Program
    {
        static readonly Regex Message = new Regex(@"^\s*(<\?xml[^>]*\?>)?\s*<(\w+)[^>]*?(/>|>.*?</\2>)", RegexOptions.Singleline);
        static NetworkStream client;
        static int sfId = 1, callId = -1, idForResponse;
        static string state = "idle";
        static bool muted;

        static void Main()
        {
            int port = 8001;
            foreach (string dat in new[] {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Sennheiser\SDKCore\PDS\SecomSFSDK.dat"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Sennheiser\SDKCore\SecomSFSDK.dat") })
            {
                if (File.Exists(dat))
                {
                    port = Sennheiser.Deserialize<SeComSFSDK>(File.ReadAllText(dat)).PortNumber;
                    break;
                }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on " + port);
            new Thread(ReadCommands) { IsBackground = true }.Start();
            while (true)
            {
                client = listener.AcceptTcpClient().GetStream();
                Console.WriteLine("softphone connected");
                Send(new EvtSocketConnected { ReturnCode = 0 });
                Serve(client);
                Console.WriteLine("softphone disconnected");
            }
        }

        static void Serve(NetworkStream stream)
        {
            var text = new StringBuilder();
            var buffer = new byte[1024];
            int n;
            try
            {
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    text.Append(Encoding.UTF8.GetString(buffer, 0, n));
                    for (Match m; (m = Message.Match(text.ToString())).Success; text.Remove(0, m.Length))
                    {
                        Handle(m.Groups[2].Value, m.Value);
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        static void Handle(string name, string xml)
        {
            Console.WriteLine("recv " + name);
            Type type = typeof(Sennheiser).Assembly.GetType("DriverLib." + name);
            if (type == null)
            {
                return;
            }
            object req = typeof(Sennheiser).GetMethod("Deserialize").MakeGenericMethod(type).Invoke(null, new object[] { xml });
            switch (name)
            {
                case "ReqIncomingCall": callId = (int)Get(req, "CallID"); state = "ringing"; break;
                case "ReqOutgoingCall": case "ReqInCallAccepted": case "ReqOutCallAccepted": callId = (int)Get(req, "CallID"); state = "in call"; break;
                case "ReqCallEnded": case "ReqInCallRejected": case "ReqOutCallRejected": state = "idle"; break;
                case "ReqMuteHeadset": muted = true; break;
                case "ReqUnmuteHeadset": muted = false; break;
            }
            Type ackType = name.StartsWith("Req") ? type.Assembly.GetType("DriverLib.Ack" + name.Substring(3)) : null;
            if (ackType != null)
            {
                object ack = Activator.CreateInstance(ackType);
                foreach (var p in ackType.GetProperties().Where(p => type.GetProperty(p.Name) != null))
                {
                    p.SetValue(ack, Get(req, p.Name));
                }
                Set(ack, "SFID", sfId);
                Set(ack, "ReturnCode", 0);
                Send(ack);
            }
            Console.WriteLine("headset: " + state + (muted ? ", muted" : "") + ", call " + callId);
        }

        static void ReadCommands()
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Type type = words.Length > 0 ? typeof(Sennheiser).Assembly.GetType("DriverLib." + words[0]) : null;
                if (type == null || client == null)
                {
                    Console.WriteLine("no such event, or no softphone connected: " + line);
                    continue;
                }
                object evt = Activator.CreateInstance(type);
                Set(evt, "SFID", sfId);
                Set(evt, "CallID", callId);
                Set(evt, "IDForResponse", ++idForResponse);
                foreach (string[] pair in words.Skip(1).Select(w => w.Split('=')))
                {
                    Set(evt, pair[0], pair[1]);
                }
                Send(evt);
            }
        }

        static object Get(object o, string name) => o.GetType().GetProperty(name).GetValue(o);

        static void Set(object o, string name, object value)
        {
            var p = o.GetType().GetProperty(name);
            if (p != null)
            {
                p.SetValue(o, Convert.ChangeType(value, p.PropertyType));
            }
        }

        static void Send(object message)
        {
            string xml = (string)typeof(Sennheiser).GetMethod("Serialize").MakeGenericMethod(message.GetType()).Invoke(null, new[] { message });
            byte[] bytes = Encoding.UTF8.GetBytes(xml + "\r\n");
            lock (typeof(Program))
            {
                client.Write(bytes, 0, bytes.Length);
            }
            Console.WriteLine("sent " + message.GetType().Name);
        }
    }
}
