// Stands in for the PBX the phone registers at. Usage: mono Pbx.exe <accounts file> [port, default 5060]
// The accounts file holds one "<number> <PIN>" a line. Commands on stdin: "ring <number>" (a call from
// outside), "shutdown <number>" (the PBX asks the phone to shut down), "quit".
// Protocol (UDP on the loopback network, one ASCII text message a datagram):
//   phone -> PBX: REGISTER <number> <PIN> <rtp port> | ALIVE <number> (every second) | UNREGISTER <number>
//                 | TM KEY <key> <activation> <modifier> | TM CHAR <c> | TM LINE <n> | TM PAGE <n> | TM LANG <n>
//   PBX -> phone: REGISTERED | REJECTED <cause: 1 unknown number, 2 wrong PIN> | ALIVE
//                 | TM <lines for the terminal model, see Module1.lje in stubs/Terminal> | AD2 <bytes in hex>
//                 | MEDIA <peer address> <peer port> <codec> <frame ms> <telephone events 0/1> <their payload type>
//                 | ENDMEDIA
// Tones: the dial tone is defined after registration, played off hook with nothing dialled and stopped at
// the first digit or on hook; a digit typed in a call generates its DTMF tone. A phone's language (a number of
// the terminal model, 0 English) is kept while the PBX runs, reported at registration and confirmed when set.
// A phone that hears nothing for 4 seconds has lost its registration; so does the PBX after 5 seconds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class Pbx
{
    class Phone
    {
        public string number, typed = "";
        public IPEndPoint endPoint;
        public DateTime alive;
        public bool ringing, muted, absent, offHook;
        public UdpClient media; // the loopback peer of a call
        public string caller;
        public int page; // the DKBM page the phone shows: its 15 keys come as 1000..1014
        public Dictionary<int, string> labels = new Dictionary<int, string>();
        public HashSet<int> lit = new HashSet<int>();
    }

    static UdpClient socket;
    static Timer expiry;
    static Dictionary<string, string> accounts = new Dictionary<string, string>();
    static Dictionary<string, Phone> phones = new Dictionary<string, Phone>();
    static Dictionary<string, int> languages = new Dictionary<string, int>();

    static void Main(string[] args)
    {
        foreach (string line in File.ReadAllLines(args[0]))
        {
            string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length > 0) accounts[a[0]] = a.Length > 1 ? a[1] : ""; // a number alone: no PIN (silent mode logs in without one)
        }
        socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 5060));
        Console.WriteLine("PBX listening on " + socket.Client.LocalEndPoint + ", " + accounts.Count + " accounts");
        new Thread(receive) { IsBackground = true }.Start();
        expiry = new Timer(expire, null, 1000, 1000);
        string cmd;
        while ((cmd = Console.ReadLine()) != null && cmd != "quit")
        {
            string[] a = cmd.Split(' ');
            lock (phones)
            {
                if (a.Length < 2 || !phones.TryGetValue(a[1], out Phone p)) { Console.WriteLine("no phone " + (a.Length > 1 ? a[1] : "")); continue; }
                if (a[0] == "ring" && p.media == null)
                {
                    p.ringing = true;
                    p.caller = a.Length > 2 ? a[2] : "Extern";
                    tm(p, "R 1", "T 1 Call from " + p.caller);
                    send(p, "AD2 00A30101"); // the ringer: melody 1, base 1
                }
                else if (a[0] == "shutdown") send(p, "AD2 01DC"); // an extended stimulus: shutdown request
            }
        }
    }

    static void send(Phone p, string s)
    {
        byte[] b = Encoding.ASCII.GetBytes(s);
        socket.Send(b, b.Length, p.endPoint);
    }

    static void tm(Phone p, params string[] lines) { send(p, "TM " + string.Join("\n", lines)); }

    static void expire(object state)
    {
        lock (phones)
            foreach (Phone p in new List<Phone>(phones.Values))
                if ((DateTime.Now - p.alive).TotalSeconds > 5) { Console.WriteLine(p.number + " lost"); hangUp(p, false); phones.Remove(p.number); }
    }

    static void receive()
    {
        while (true)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            byte[] b;
            try { b = socket.Receive(ref from); } catch (SocketException) { continue; } // a phone went away
            string[] a = Encoding.ASCII.GetString(b).Split(' ');
            lock (phones)
            {
                if (a[0] == "REGISTER")
                {
                    string pin;
                    if (!accounts.TryGetValue(a[1], out pin)) { socket.Send(Encoding.ASCII.GetBytes("REJECTED 1"), 10, from); continue; }
                    if (pin != a[2]) { socket.Send(Encoding.ASCII.GetBytes("REJECTED 2"), 10, from); continue; }
                    Phone p = new Phone { number = a[1], endPoint = from, alive = DateTime.Now };
                    phones[p.number] = p;
                    Console.WriteLine(p.number + " registered from " + from);
                    send(p, "REGISTERED");
                    languages.TryGetValue(p.number, out int language);
                    tm(p, "Q 2 0 1000/425/-13", "G " + language); // the dial tone: 425 Hz, repeated
                    idle(p);
                    for (int k = 1001; k <= 1005; k++) p.labels[k] = "Line " + (k - 1000);
                    dkbm(p, 2000); // once the main window is up
                    continue;
                }
                Phone q = null;
                foreach (Phone p in phones.Values) if (p.endPoint.Equals(from)) q = p;
                if (q == null) continue;
                q.alive = DateTime.Now;
                if (a[0] == "ALIVE") send(q, "ALIVE");
                else if (a[0] == "UNREGISTER") { hangUp(q, false); phones.Remove(q.number); Console.WriteLine(q.number + " unregistered"); }
                else if (a[0] == "TM") { Console.WriteLine(q.number + ": " + string.Join(" ", a, 1, a.Length - 1)); key(q, a); }
            }
        }
    }

    static void dkbm(Phone p, int wait) // wait > 0: each line later, 10 ms apart so they come in order
    {
        List<string> lines = new List<string>();
        Func<string> prefix = () => wait > 0 ? "W " + (wait + 10 * lines.Count) + " " : "";
        foreach (var l in p.labels) lines.Add(prefix() + "D " + l.Key + " 0 " + l.Value);
        foreach (int k in p.lit) lines.Add(prefix() + "L " + k + " 1 2");
        tm(p, lines.ToArray());
    }

    static void idle(Phone p)
    {
        tm(p, "T 1 " + p.number, "T 2 ", "T 3 Ready", "A 0", "F 300 0 0 0 0 0", "N 300 0 Redial", "N 301 0 Journal");
    }

    /// <summary>A key or character from the phone: digits dial, green/speaker/enter call or answer, red ends.</summary>
    static void key(Phone p, string[] a)
    {
        if (a[1] == "PAGE") { p.page = int.Parse(a[2]); dkbm(p, 0); return; }
        if (a[1] == "LANG") { languages[p.number] = int.Parse(a[2]); tm(p, "G " + a[2]); Console.WriteLine(p.number + " language " + a[2] + " confirmed"); return; }
        int k = a[1] == "CHAR" ? (a[2] == "" ? ' ' : a[2][0]) : a[1] == "KEY" ? int.Parse(a[2]) : -1;
        if (a[1] == "KEY" && a[3] != "1" && (a[3] != "3" || k < 1000)) return; // clicks, and DKBM programming
        if (k >= 1000)
        {
            k += 1 + 15 * p.page;
            if (a[3] == "3" || !p.labels.ContainsKey(k)) p.labels[k] = "Key " + (k - 1000); // programmed
            else if (!p.lit.Remove(k)) p.lit.Add(k);
            tm(p, "D " + k + " 0 " + p.labels[k], "L " + k + " 1 " + (p.lit.Contains(k) ? 2 : 0), "T 3 " + p.labels[k]);
        }
        else if ((k >= '0' && k <= '9') || k == '*' || k == '#')
        {
            if (p.media != null) send(p, "AD2 0192" + (k == '*' ? 46 : k == '#' ? 47 : 32 + k - '0').ToString("X2") + "01"); // its DTMF tone
            else if (!p.ringing)
            {
                if (p.offHook && p.typed == "") send(p, "AD2 01910000"); // the dial tone stops
                p.typed += (char)k;
                tm(p, "T 2 " + p.typed, "K " + p.typed.Length * 7 + " 2 1");
            }
        }
        else if (k == 8 && p.typed.Length > 0) { p.typed = p.typed.Substring(0, p.typed.Length - 1); tm(p, "T 2 " + p.typed); }
        else if (k == 206) { p.absent = !p.absent; tm(p, "L 206 0 " + (p.absent ? 1 : 2), "T 3 " + (p.absent ? "Absent" : "Ready")); }
        else if (k == 204 && p.media != null) { p.muted = !p.muted; tm(p, "U " + (p.muted ? 1 : 0)); }
        else if (k == 201 || (k == 205 && (p.media != null || p.offHook))) hangUp(p, true);
        else if ((k == 200 || k == 205 || k == 209) && p.media == null && (p.ringing || p.typed.Length > 0))
        {
            p.media = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            echo(p.number, p.media);
            tm(p, "R 0", "T 1 " + (p.ringing ? "Connected " + p.caller : "Calling " + p.typed), "T 2 ", "K 0 2 0", "A 1", "W 1500 T 3 Connected");
            send(p, "MEDIA 127.0.0.1 " + ((IPEndPoint)p.media.Client.LocalEndPoint).Port + " 8 20 1 101");
            if (p.ringing) send(p, "AD2 00A30000");
            p.ringing = false;
        }
        else if ((k == 200 || k == 205) && p.media == null && !p.ringing) { p.offHook = true; send(p, "AD2 01910200"); } // off hook: the dial tone
    }

    /// <summary>The far end of a call: each datagram of the phone's media goes back to it, as the far end's own voice.</summary>
    static void echo(string number, UdpClient media)
    {
        new Thread(() =>
        {
            int n = 0;
            try { for (IPEndPoint from = null; ; n++) { byte[] b = media.Receive(ref from); media.Send(b, b.Length, from); } }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { Console.WriteLine(number + " media: " + n + " datagrams echoed"); } // the call ended
        }) { IsBackground = true }.Start();
    }

    static void hangUp(Phone p, bool tell)
    {
        if (p.media != null) { p.media.Close(); p.media = null; if (tell) send(p, "ENDMEDIA"); }
        if (tell) tm(p, "R 0", "U 0", "M " + (p.ringing ? 1 : 0)); // a call not answered leaves a message
        if (tell && p.ringing) send(p, "AD2 00A30000");
        if (tell && p.offHook) send(p, "AD2 01910000"); // the dial tone stops
        p.ringing = p.muted = p.offHook = false;
        p.typed = "";
        if (tell) idle(p);
    }
}
