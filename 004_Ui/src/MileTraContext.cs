/*
 * Starts the application and owns its one ApplicationContext. The constructor checks the command
 * line for "-q" to choose silent mode and then starts up. Without silent mode it shows the splash,
 * initialises the session, and runs the login. In silent mode it can watch a parent process given
 * by "-p", then initialises the session and IPC. stopApplication reverses the chosen path and ends
 * the message loop. Static accessors share the silent flag, client and unique id with the rest of
 * the program.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Common;

class MileTraContext : ApplicationContext
{
    private static string ourClient = null;


    private static MileTraContext ourInstance = null;
    private static bool ourSilentMode = false;
    private static string ourUniqueId = null;
    private Ui.Login theLogin;

    private Thread myThread;
    private Process myParent;

    private MileTraContext()
    {
        try
        {
            // A plain substring test on the whole command line string. The flag must be set before
            // doOnStartup, because Language.init and MediaInfo.load read it.
            if (System.Environment.CommandLine.Contains("-q"))
            {
                ourSilentMode = true;
            }
            doOnStartup();
        }
        catch
        {
            // The half-built context is disposed and the exception rethrown, so ourInstance stays
            // null and Application.Run in Main never starts.
            Dispose();
            throw;
        }
    }

    private void doOnStartup()
    {
        // Language is initialised first, so resources and the culture are ready before the splash
        // or login show any text.
        Ui.Language.getInstance().init();
        if (!ourSilentMode)
        {
            Ui.Splash.showSplash();
            // Session initialisation runs while the splash is visible; waitExit then blocks until
            // the splash is gone, before the login appears.
            App.Session.getInstance().init(false);
            Ui.Splash.waitExit();
            theLogin = new Ui.Login();
            theLogin.doLogin();
        }
        else
        {
            // The "-p" option only takes effect in silent mode.
            if (System.Environment.CommandLine.Contains("-p"))
            {
                attachToParent();
            }
            App.Session.getInstance().init(true);
            App.Ipc.IpcProvider.getInstance().init();
        }
    }

    /// <summary>
    /// Runs on the monitor thread and blocks there until the parent ends. EnableRaisingEvents must
    /// be true for Exited to fire.
    /// </summary>
    private void threadFunction()
    {
        myParent.EnableRaisingEvents = true;
        myParent.Exited += new System.EventHandler(onParentExit);
        myParent.WaitForExit();
    }


    //
    // static methods
    //

    [System.STAThread]
    static void Main()
    {
        Application.DoEvents(); // Mono posts ExitThread's quit to the first thread using Windows Forms: this one, not the splash thread
        Application.Run(getInstance());
    }

    /// <summary>
    /// The first call, from Main, builds the context and runs the whole startup inside the
    /// constructor.
    /// </summary>
    public static MileTraContext getInstance()
    {
        if (null == ourInstance)
            ourInstance = new MileTraContext();
        return ourInstance;
    }


    //
    // public methods
    //


    public void stopApplication()
    {
        // Each mode shuts down what its own startup path created. theLogin is null in silent mode
        // and when the login was never built.
        if (!ourSilentMode)
        {
            if (Ui.Main.isCreated())
            {
                Ui.Main.getInstance().doBeforeShutdown();
            }
            App.Session.getInstance().shutDown();
            theLogin?.Dispose();
            Ui.Main.shutDown();
        }
        else
        {
            App.Ipc.IpcProvider.getInstance().shutdown();
            App.Session.getInstance().shutDown();
        }
        // Ends the message loop that Application.Run started for this context.
        ExitThread();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool getSilentMode()
    {
        return ourSilentMode;
    }

    public static string getClient() { return ourClient; }
    public static void setClient(string client) { ourClient = client; }

    public static void setUniqueId(string uniqueId) { ourUniqueId = uniqueId; }
    public static string getUniqueId() { return ourUniqueId; }

    /// <summary>
    /// Parses everything after the first "-p" as the process id. For "app.exe -q -p1234" the text
    /// is "1234". Any text after the number, an unknown id or a parse error raises an exception
    /// that is swallowed, so startup continues without watching a parent.
    /// </summary>
    public void attachToParent()
    {
        try
        {
            int index = System.Environment.CommandLine.IndexOf("-p");
            Process p = Process.GetProcessById(int.Parse(System.Environment.CommandLine.Substring(index + 2)));
            myParent = p;
            if (null != p)
            {
                myThread = new Thread(new ThreadStart(this.threadFunction));
                myThread.ApartmentState = ApartmentState.STA;
                myThread.Name = "ProcessMonitor";
                myThread.Start();
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Runs off the main thread when the watched parent exits, and shuts the application down in
    /// silent-mode order.
    /// </summary>
    public void onParentExit(object o, System.EventArgs e)
    {
        this.stopApplication();
        Application.Exit(); // ExitThread on this thread does not end Mono's message loop on the main thread
    }
}
