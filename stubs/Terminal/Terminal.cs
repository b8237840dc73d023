// Stands in for the native terminal engine (the terminal model) and its SIP user agent: the Module1
// members GarlaviaMMI and SocketThread call, Driver.Gateway, osSignalT and AmaMessage. The agent speaks
// to the PBX stand-in (stubs/Pbx, which describes the protocol) by UDP, one text message a datagram.
// Transport.doLogin calls Gateway.uaLogin, Transport.sendAtmModel calls Gateway.uaSendAtm;
// GarlaviaMMI.signalHandler hands a TM model to Module1.lje (which frees it), a keyboard character to
// lkg, a display line selection to ljh, a DKBM page to ljs, the language to ljl, SRTP on/off to ljt.
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Terminal.Tests")]

/// <summary>A message the model sends itself through a GarlaviaMMI timer: type 1 carries TM lines.</summary>
public unsafe struct AmaMessage { public int type; public void* data; }
/// <summary>A datagram from the PBX on its way to the Transport thread: length, then the bytes.</summary>
public struct osSignalT { public int length; }
/// <summary>The terminal model's state; language is the PBX's language number the model holds (-1: none yet).</summary>
public struct TerminalC { public int created, started, window, srtp, language; }
public struct ListenerC { public int registered; }
/// <summary>The user agent; chksum is not zero while it has its socket (SocketThread polls it then).</summary>
public struct IaSatUserAgentC { public int chksum; }

unsafe partial class Module1
{
    static TerminalC* terminal;
    static ListenerC* listeners;
    static IaSatUserAgentC* agent;
    static T* alloc<T>(int n) where T : unmanaged { T* p = (T*)Marshal.AllocHGlobal(sizeof(T) * n); for (int i = 0; i < n; i++) p[i] = default; return p; }

    internal static TerminalC* lin() { if (terminal == null) { terminal = alloc<TerminalC>(1); terminal->language = -1; } return terminal; }
    internal static IaSatUserAgentC* mip() { if (agent == null) agent = alloc<IaSatUserAgentC>(1); return agent; }
    static ListenerC* listener(int i) { if (listeners == null) listeners = alloc<ListenerC>(6); return listeners + i; }

    // The model's listeners: display, keys, LEDs, DKBM, ringer, audio; each is registered and removed.
    internal static ListenerC* hnk() { return listener(0); }
    internal static ListenerC* hov() { return listener(1); }
    internal static ListenerC* hph() { return listener(2); }
    internal static ListenerC* hpw() { return listener(3); }
    internal static ListenerC* hlz() { return listener(4); }
    internal static ListenerC* huc() { return listener(5); }
    internal static void hno(ListenerC* l) { l->registered = 1; }
    internal static void hoz(ListenerC* l) { l->registered = 1; }
    internal static void hpl(ListenerC* l) { l->registered = 1; }
    internal static void hpx(ListenerC* l) { l->registered = 1; }
    internal static void hmd(ListenerC* l) { l->registered = 1; }
    internal static void hug(ListenerC* l) { l->registered = 1; }
    internal static void hnp(ListenerC* l) { l->registered = 0; }
    internal static void hpa(ListenerC* l) { l->registered = 0; }
    internal static void hpm(ListenerC* l) { l->registered = 0; }
    internal static void hpy(ListenerC* l) { l->registered = 0; }
    internal static void hme(ListenerC* l) { l->registered = 0; }
    internal static void huh(ListenerC* l) { l->registered = 0; }

    /// <summary>Init: once, the display window, 34 characters wide, as many lines as the LCD holds.</summary>
    internal static void lio(TerminalC* t)
    {
        if (t->created != 0) return;
        Ui.Window w = new Ui.Window();
        t->window = w.create(new Rectangle(0, 0, Ui.Lcd.BITMAP_WIDTH / 7, Ui.Lcd.BITMAP_HEIGHT / w.getLineHeight()), false);
        w.Visible = true;
        Ui.Lcd.getInstance().addWindow(w);
        t->created = 1;
    }
    internal static void lip(TerminalC* t) { t->started = 1; }
    internal static void liq(TerminalC* t) { t->started = 0; }

    /// <summary>True for the keys of the three DKBM modules (1000-1045, 1100-1145, 1200-1245).</summary>
    internal static bool fsj(ushort keyId) { return keyId >= 1000 && keyId < 1246 && keyId % 100 <= 45; }

    static void toPbx(string s)
    {
        byte[] b = Encoding.ASCII.GetBytes(s);
        fixed (byte* p = b) App.SatMsgHandler.sendTmMessage(p, b.Length, false);
    }
    internal static void ljc(TerminalC* t, ushort keyId, ushort activation, ushort modifier)
    {
        if (t->started != 0 && hov()->registered != 0) toPbx("KEY " + keyId + " " + activation + " " + modifier);
    }
    internal static void lkg(TerminalC* t, sbyte c) { if (t->started != 0) toPbx("CHAR " + (char)c); }
    internal static void ljh(TerminalC* t, int line) { if (t->started != 0) toPbx("LINE " + line); }
    internal static void ljs(TerminalC* t, int page) { if (t->started != 0) toPbx("PAGE " + page); }
    internal static void ljl(TerminalC* t, int language) { if (t->started != 0) toPbx("LANG " + language); }
    internal static void ljt(TerminalC* t, bool active) { t->srtp = active ? 1 : 0; }

    /// <summary>A timer message of the model: runs the TM lines it carries, then frees it.</summary>
    internal static void ljb(TerminalC* t, AmaMessage* m)
    {
        if (m->type == 1) lje(t, (byte*)m->data, -1);
        Marshal.FreeHGlobal((IntPtr)m);
    }

    /// <summary>
    /// A TM model from the PBX: text lines (length -1: up to a zero byte), drawn and fired, then the
    /// buffer (from Marshal.AllocHGlobal) is freed. T row text | L led pattern color | R on | M on |
    /// U mute | A audio | K x y shown | D key symbol text | F/X key long double repeat pressed released |
    /// N key symbol text (menu entries) | W ms line (the line later, through a timer) | Q tone singleShot
    /// element... (a tone definition; an element is duration/frequency/level[/frequency/level], as the
    /// audio adapter defines it) | G language (the PBX's language number, kept by the model).
    /// </summary>
    internal static void lje(TerminalC* t, byte* data, int length)
    {
        string tm = length < 0 ? new string((sbyte*)data) : Encoding.ASCII.GetString(data, length);
        Marshal.FreeHGlobal((IntPtr)data);
        App.GarlaviaMMI mmi = App.GarlaviaMMI.getInstance();
        Ui.Window w = Ui.Lcd.getInstance().getWindow(t->window);
        var menu = new System.Collections.Generic.List<App.MenuInfo>();
        bool drawn = false;
        foreach (string line in tm.Split('\n'))
        {
            string[] a = line.Split(new[] { ' ' }, 4);
            Func<int, int> n = i => int.Parse(a[i]);
            switch (a[0])
            {
                case "T":
                    Rectangle r = new Rectangle(0, n(1), Ui.Lcd.BITMAP_WIDTH / 7, 1);
                    w.eraseRectangle(r, Ui.Window.FontType.Regular);
                    w.drawText(line.Length > 4 ? line.Substring(4) : "", System.Windows.Forms.TextFormatFlags.Default, Ui.Window.WINDOW_FG, Ui.Window.WINDOW_BG, r, Ui.Window.FontType.Regular);
                    drawn = true;
                    break;
                case "L": if (hph()->registered != 0) mmi.fireLed(new App.LedInfo((ushort)n(1), (ushort)n(2), (App.LedInfo.ColorEnu)n(3))); break;
                case "R": if (hlz()->registered != 0) mmi.fireRing(n(1) != 0); break;
                case "M": mmi.fireMessage(n(1) != 0); break;
                case "U": mmi.fireMute(n(1) != 0); App.Media.getInstance().setMute(n(1) != 0); break; // the mic switch, as the audio adapter sets it
                case "A": App.Media.getInstance().setLink(n(1) != 0); if (huc()->registered != 0) mmi.fireAudioState(n(1) != 0); break; // the media switch links the headset
                case "K": w.drawCursor(new Rectangle(n(1), n(2), 1, 1), n(3) != 0); break;
                case "D": if (hpw()->registered != 0) fixed (byte* s = Encoding.ASCII.GetBytes((a.Length > 3 ? a[3] : "") + "\0")) mmi.fireDkbm(n(1), n(2), (sbyte*)s); break;
                case "F":
                case "X":
                    string[] f = line.Split(' ');
                    if (a[0] == "F") mmi.fireFlexKey(n(1), f[2] == "1", f[3] == "1", f[4] == "1", f[5] == "1", f[6] == "1");
                    else mmi.fireFixedKey(n(1), f[2] == "1", f[3] == "1", f[4] == "1", f[5] == "1", f[6] == "1");
                    break;
                case "N": menu.Add(new App.MenuInfo { keyId = n(1), symbolId = n(2), text = a.Length > 3 ? a[3] : "" }); break;
                case "G": t->language = n(1); break;
                case "Q":
                    string[] q = line.Split(' ');
                    var tone = new MediaLib.ToneTable.Tone((MediaLib.ToneTable.ToneId)n(1), q[2] == "1");
                    for (int e = 3; e < q.Length; e++)
                    {
                        int[] v = Array.ConvertAll(q[e].Split('/'), int.Parse);
                        var element = new MediaLib.ToneTable.ToneElement(v[0], (v.Length - 1) / 2);
                        for (int i = 0; i < element.getFrequencies().Length; i++)
                            element.getFrequencies()[i] = new MediaLib.ToneTable.Frequency(v[1 + 2 * i], v[2 + 2 * i]);
                        tone.addElement(element);
                    }
                    App.Media.getInstance().defineTone((uint)n(1), tone);
                    break;
                case "W":
                    AmaMessage* m = (AmaMessage*)Marshal.AllocHGlobal(sizeof(AmaMessage));
                    m->type = 1;
                    m->data = (void*)Marshal.StringToHGlobalAnsi(a[2] + (a.Length > 3 ? " " + a[3] : ""));
                    mmi.startTimer(new App.GarlaviaMMI.TimerSignalWrapper(m), n(1));
                    break;
            }
        }
        if (menu.Count > 0) mmi.fireMenus(menu.ToArray());
        if (drawn && hnk()->registered != 0) Ui.Lcd.getInstance().commit();
    }

    /// <summary>The socket thread's poll: blocks on the agent's socket (a quarter second at most), hands
    /// what comes to the Transport thread, and keeps the registration's times. False once it is closed.</summary>
    internal static bool lyk(int chksum)
    {
        return Driver.Gateway.poll();
    }
}

namespace Driver
{
    static unsafe class Gateway
    {
        static Socket socket;
        static string number;
        static uint rtpPort;
        static bool waiting, registered;
        static DateTime sent, heard;

        static void send(string s) { try { socket.Send(Encoding.ASCII.GetBytes(s)); } catch (SocketException) { } }

        /// <summary>Registers at the PBX (address and SIP port of the login), from a port of the system's choice.</summary>
        public static void uaLogin(string phoneNumber, string pinCode, IPAddress pbxAddress, uint mediaPort, uint pbxSipPort)
        {
            lock (typeof(Gateway))
            {
                try
                {
                    if (socket == null) socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    socket.Connect(pbxAddress, (int)pbxSipPort);
                }
                catch (SocketException)
                {
                    Module1.OnRegisterReject(null, (TctlIfCause)0);
                    return;
                }
                number = phoneNumber; rtpPort = mediaPort;
                registered = false; waiting = true; sent = DateTime.Now;
                send("REGISTER " + number + " " + pinCode + " " + rtpPort);
                Module1.mip()->chksum = 1;
            }
            SocketThread.getInstance().wakeUp();
        }

        public static void uaSendAtm(byte* data, int length)
        {
            lock (typeof(Gateway)) if (registered) send("TM " + Encoding.ASCII.GetString(data, length));
        }

        public static void uaShutdown()
        {
            lock (typeof(Gateway))
            {
                if (socket == null) return;
                if (registered) send("UNREGISTER " + number);
                socket.Close();
                socket = null;
                registered = waiting = false;
                Module1.mip()->chksum = 0;
            }
        }

        static void post(string s)
        {
            byte[] b = Encoding.ASCII.GetBytes(s);
            osSignalT* sig = (osSignalT*)Marshal.AllocHGlobal(4 + b.Length);
            sig->length = b.Length;
            Marshal.Copy(b, 0, (IntPtr)(sig + 1), b.Length);
            Transport.getInstance().sendToUserAgent(sig);
        }

        internal static bool poll()
        {
            Socket s = socket;
            if (s == null) return false;
            try
            {
                if (s.Poll(250000, SelectMode.SelectRead))
                {
                    byte[] b = new byte[65536];
                    int n = s.Receive(b);
                    heard = DateTime.Now;
                    post(Encoding.ASCII.GetString(b, 0, n));
                }
            }
            catch (SocketException) { } // nothing listens at the PBX address
            catch (ObjectDisposedException) { return false; }
            lock (typeof(Gateway))
            {
                if (waiting && (DateTime.Now - sent).TotalSeconds > 3) { waiting = false; post("NOANSWER"); }
                if (registered && (DateTime.Now - heard).TotalSeconds > 4) { registered = false; post("LOST"); }
                if (registered && (DateTime.Now - sent).TotalSeconds >= 1) { sent = DateTime.Now; send("ALIVE " + number); }
            }
            return true;
        }

        /// <summary>On the Transport thread: one message from the PBX (or of the poll), then freed.</summary>
        public static void uaSignalhandler(osSignalT* sig)
        {
            string msg = Encoding.ASCII.GetString((byte*)(sig + 1), sig->length);
            Marshal.FreeHGlobal((IntPtr)sig);
            string[] a = msg.Split(new[] { ' ', '\n' }, 2);
            switch (a[0])
            {
                case "REGISTERED":
                    lock (typeof(Gateway)) { if (!waiting) return; waiting = false; registered = true; heard = DateTime.Now; }
                    Module1.OnRegisterConfirm(null);
                    break;
                case "REJECTED":
                    lock (typeof(Gateway)) waiting = false;
                    Module1.OnRegisterReject(null, (TctlIfCause)int.Parse(a[1]));
                    break;
                case "NOANSWER": Module1.OnRegisterReject(null, (TctlIfCause)3); break;
                case "LOST": Module1.OnDeregistered(null, (TctlIfCause)3); break;
                case "TM":
                    byte[] tm = Encoding.ASCII.GetBytes(a[1]);
                    byte* p = (byte*)Marshal.AllocHGlobal(tm.Length);
                    Marshal.Copy(tm, 0, (IntPtr)p, tm.Length);
                    Transport.getInstance().tellAboutAtm(p, tm.Length);
                    break;
                case "AD2":
                    byte[] ad2 = new byte[a[1].Length / 2];
                    for (int i = 0; i < ad2.Length; i++) ad2[i] = Convert.ToByte(a[1].Substring(2 * i, 2), 16);
                    fixed (byte* q = ad2) Transport.getInstance().tellAboutAd2(false, (sbyte*)q, ad2.Length);
                    break;
                case "MEDIA": // peer address, peer port, codec, frame length, telephone events (0/1), their payload type
                    string[] m = a[1].Split(' ');
                    uint peer = BitConverter.ToUInt32(IPAddress.Parse(m[0]).GetAddressBytes(), 0);
                    Module1.OnEstablishMedia(null, peer, ushort.Parse(m[1]), (ushort)rtpPort, null, byte.Parse(m[2]), byte.Parse(m[3]), byte.Parse(m[4]), byte.Parse(m[5]), 0);
                    break;
                case "ENDMEDIA": Module1.lwf(null, 0); break;
            }
        }
    }
}
