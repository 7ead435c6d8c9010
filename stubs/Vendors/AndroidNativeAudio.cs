// Stand-in for the Android Native Audio plug-in: files get ids, loads report on the next frame,
// and play prints the file and the game time.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The device's sound pool.
/// </summary>
public static class AndroidNativeAudio
{
    private static readonly List<string> _files = new List<string>();
    private static int _lastStream;

    public static void makePool(int maxStreams)
    {
        Console.WriteLine("[AndroidNativeAudio] makePool(" + maxStreams + ")");
    }

    /// <summary>
    /// Gives the file an id (from 1) and calls back with it on the next frame.
    /// </summary>
    public static int load(string audioFile, bool usePersistentDataPath, Action<int> callback)
    {
        _files.Add(audioFile);
        int id = _files.Count;
        Player.NextFrame(() => callback?.Invoke(id));
        return id;
    }

    /// <summary>
    /// Prints the file and the game time; gives a new stream id.
    /// </summary>
    public static int play(int fileId, float leftVolume = 1, float rightVolume = -1, int priority = 1, int loop = 0, float rate = 1)
    {
        string file = fileId >= 1 && fileId <= _files.Count ? _files[fileId - 1] : "?";
        int stream = ++_lastStream;
        Console.WriteLine("[AndroidNativeAudio] play " + file + " at " + Time.time.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + "s stream " + stream);
        return stream;
    }

    public static void stop(int streamId)
    {
        Console.WriteLine("[AndroidNativeAudio] stop stream " + streamId);
    }

    public static void pauseAll()
    {
        Console.WriteLine("[AndroidNativeAudio] pauseAll");
    }
}
