// The start: the game on this machine as on a phone. Reads commands from standard input (typed or
// piped), one a line, and runs 30 frames a second in real time until the Back key quits the game
// or the input ends.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        const string Usage = "usage: Host [--lang ja|en] [--data DIR] [--debug] [--delete-all] [--no-ads] [--eea]";

        public static int Main(string[] args)
        {
            var o = new Options();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // Any value other than "ja" leaves japanese false; a missing value for --lang
                    // or --data falls through to the usage error and exit code 2.
                    case "--lang" when i + 1 < args.Length: o.japanese = args[++i] == "ja"; break;
                    case "--data" when i + 1 < args.Length: o.data = args[++i]; break;
                    case "--debug": o.debug = true; break;
                    case "--delete-all": o.deleteAll = true; break;
                    case "--no-ads": o.noAds = true; break;
                    case "--eea": o.eea = true; break;
                    default: Console.Error.WriteLine(Usage); return 2;
                }
            }

            var lines = new BlockingCollection<string>();
            // A background thread blocks on standard input, so frames keep running while no
            // command arrives; the null it adds last marks the end of input.
            new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.Add(null); }) { IsBackground = true }.Start();

            Phone.Start(o);
            var clock = Stopwatch.StartNew();
            long frames = 0;
            float resume = 0;
            bool ended = false;
            while (!PlayerLoop.quit)
            {
                // Each command's returned delay in seconds holds back the next one until game time
                // reaches it; after end of input, 0.2 s more of frames run before the loop stops.
                while (!ended && Time.time >= resume && lines.TryTake(out string line))
                {
                    if (line == null) { ended = true; resume = Time.time + 0.2f; }
                    else resume = Time.time + Phone.Command(line);
                }
                if (ended && Time.time >= resume) break;
                Phone.Frame();
                frames++;
                // Sleeps only while ahead of the wall clock: with a 1/30 s step, frame 30 targets
                // 1000 ms, so 900 ms elapsed sleeps 100.
                int ahead = (int)(frames * Phone.FrameStep * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
            }
            PlayerLoop.End();
            return 0;
        }
    }
}
