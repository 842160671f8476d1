// Does the ElraRix host's part: loads the plug-in, shows what it tells of itself, and asks it for an article.
using System;
using System.Collections.Generic;
using ElraRix;
using ElraRix.Data;
using ElraRix.Plugin;

static class Program
{
    /// <summary>
    /// Runs on a single-threaded apartment because GetArtikelInfo can open the plug-in's WinForms
    /// dialog on this thread.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        WSSelsatiaPlugin plugin = new WSSelsatiaPlugin();
        // The same plug-in object is used through each of the three host interfaces, so they all
        // share its state.
        IWSPlugin2 info = plugin;
        IWSPlugin_Updater updater = plugin;
        IWS_Plugin_ArtikelGetter getter = plugin;
        // The example's own assembly version stands for the host version that the updater builds
        // its addresses from.
        Version appVersion = typeof(Program).Assembly.GetName().Version;

        info.Init();
        Console.WriteLine("{0}: {1} (ID {2}, version {3}, {4})", info.Name, info.Description, info.ID, info.VersionInfo, info.Author);
        Console.WriteLine("Activated: {0}", info.Activated);
        Console.WriteLine("Version info: {0}", updater.VersionInfoURL(appVersion));
        Console.WriteLine("Package: {0}", updater.PackageURL(appVersion));

        // "activate" or "deactivate" only stores the new Activated value and exits without asking
        // for an article.
        if (args.Length > 0 && (args[0] == "activate" || args[0] == "deactivate"))
        {
            info.Activated = args[0] == "activate";
            return;
        }
        if (!info.Activated)
        {
            Console.WriteLine("The plug-in is not activated.");
            return;
        }

        // Any other first argument must be an absolute URI, or new Uri throws; without arguments
        // no page is preselected.
        foreach (KeyValuePair<WSCADFIELDID, string> field in getter.GetArtikelInfo(null, args.Length > 0 ? new Uri(args[0]) : null))
            Console.WriteLine("{0}: {1}", field.Key, field.Value);
        Console.WriteLine("Return info: {0}", getter.GetReturnInfo());
    }
}
