using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from an empty engine and its own save folder.
public abstract class EngineTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("UNITY_WEB_BASE", null);
        Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", null);
        EngineHost.Reset();
        UnityEngine.Purchasing.StandInStore.Reset();
        UnityEngine.Advertisements.Advertisement.StandInReset();
        // The game's own statics live for a whole run: each test starts them as a new run would.
        f.InTimeSave = true;
        f.DebugMode = false;
        LanguageSystem.NowLanguage = "ChineseTraditional";
        DataCenter.GlobalDataBoolTable.Clear();
        DataCenter.GlobalDataFloatTable.Clear();
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null);
    }

    // One line of the start's commands (run/Program.cs), as typed into it.
    protected static void Host(string line) { Program.Run(line.Split(' ')); }

    public void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }
}

static class TestData
{
    // A silent mono 8-bit WAV of the given length, so that a clip's length comes from its header.
    public static void Wav(string folder, string name, float seconds, int rate = 1000)
    {
        Directory.CreateDirectory(folder);
        int n = (int)(seconds * rate);
        using (var w = new BinaryWriter(File.Create(Path.Combine(folder, name + ".wav"))))
        {
            w.Write("RIFF".ToCharArray()); w.Write(36 + n); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate); w.Write((short)1); w.Write((short)8);
            w.Write("data".ToCharArray()); w.Write(n); w.Write(new byte[n]);
        }
    }
}
