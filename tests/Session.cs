using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host on a data folder of its own and runs typed commands, returning what they printed.
public class Session {
    public readonly string folder;

    public Session() : this(Path.Combine(Path.GetTempPath(), "pnamnam-" + Guid.NewGuid().ToString("N"))) {
    }

    public Session(string folder) {
        this.folder = folder;
        Capture(() => Game.Start(folder, 1));
    }

    public string Run(params string[] commands) {
        return Capture(() => { foreach (string c in commands) Game.Run(c); });
    }

    public static string Capture(Action action) {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try {
            action();
        } finally {
            Console.SetOut(old);
        }
        return output.ToString();
    }
}
