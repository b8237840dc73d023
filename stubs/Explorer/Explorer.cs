// Stands in for the Windows Explorer (explorer.exe), which call recording's Open folder starts with the folder
// of the recordings. It names the folder it got and lists what it holds: each file with its size and time,
// each folder marked as one; or says why it cannot.
using System;
using System.IO;
using System.Linq;

static class Explorer
{
    static void Main(string[] args)
    {
        string folder = string.Join(" ", args);
        Console.WriteLine("explorer: " + folder);
        try
        {
            foreach (FileSystemInfo e in new DirectoryInfo(folder).GetFileSystemInfos().OrderBy(e => e.Name, StringComparer.Ordinal))
                Console.WriteLine("explorer:   " + e.Name + (e is FileInfo f ? "  " + f.Length + " bytes" : "  (folder)") + "  " + e.LastWriteTime);
        }
        catch (Exception e)
        {
            Console.WriteLine("explorer: cannot list it: " + e.Message);
        }
    }
}
