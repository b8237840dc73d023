// Stands in for Windows Media Player (wmplayer.exe), which call recording's Play starts with the path of a
// recording. It names the file it got and reads its WAV header: the format and the length in milliseconds
// (data bytes over bytes a second), or says why it cannot.
using System;
using System.IO;
using System.Text;

static class MediaPlayer
{
    static void Main(string[] args)
    {
        string file = string.Join(" ", args);
        Console.WriteLine("wmplayer: " + file);
        try
        {
            using (var r = new BinaryReader(File.OpenRead(file)))
            {
                byte[] riff = r.ReadBytes(12);
                if (riff.Length < 12 || Encoding.ASCII.GetString(riff, 0, 4) != "RIFF" || Encoding.ASCII.GetString(riff, 8, 4) != "WAVE")
                    throw new InvalidDataException("no RIFF WAVE header");
                short tag = 0, channels = 0, bits = 0;
                int rate = 0, bytesPerSecond = 0;
                for (;;)
                {
                    string chunk = Encoding.ASCII.GetString(r.ReadBytes(4));
                    int size = r.ReadInt32();
                    if (chunk == "fmt ")
                    {
                        tag = r.ReadInt16(); channels = r.ReadInt16(); rate = r.ReadInt32(); bytesPerSecond = r.ReadInt32();
                        r.ReadInt16(); bits = r.ReadInt16();
                        r.BaseStream.Seek(size - 16 + (size & 1), SeekOrigin.Current);
                    }
                    else if (chunk == "data")
                    {
                        string format = tag == 1 ? "PCM" : tag == 6 ? "A-law" : tag == 7 ? "u-law" : "format tag " + tag;
                        Console.WriteLine("wmplayer: " + format + ", " + channels + " channel(s), " + rate + " Hz, " + bits + " bit, "
                            + (long)size * 1000 / bytesPerSecond + " ms");
                        return;
                    }
                    else
                        r.BaseStream.Seek(size + (size & 1), SeekOrigin.Current);
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("wmplayer: cannot read its WAV header: " + e.Message);
        }
    }
}
