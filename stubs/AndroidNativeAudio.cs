// Stand-in for the Android Native Audio plug-in (global class AndroidNativeAudio): keeps the loaded file names, hands out ids and logs plays.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeAudio
{
    static readonly List<string> files = new List<string>();
    static int nextStream;

    public static void makePool(int maxStreams = 16)
    {
        Debug.Log("AndroidNativeAudio.makePool " + maxStreams);
    }

    public static int load(string audioFile, bool usePersistentDataPath = false)
    {
        files.Add(audioFile);
        return files.Count;
    }

    public static int play(int fileID, float leftVolume = 1, float rightVolume = -1, int priority = 1, int loop = 0, float rate = 1)
    {
        if (fileID < 1 || fileID > files.Count) { Debug.Log("AndroidNativeAudio.play: no file " + fileID); return -1; }
        int id = ++nextStream;
        Debug.Log("AndroidNativeAudio.play " + files[fileID - 1] + " (file " + fileID + ", stream " + id + ")");
        return id;
    }
}
