// Stand-in for Koreographer (SonicBloom.Koreo, SonicBloom.Koreo.Players): a music player that advances with the frames
// and fires the callbacks registered for an event id when the playing Koreography passes that event's start sample.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SonicBloom.Koreo
{
    public delegate void KoreographyEventCallback(KoreographyEvent koreoEvent);

    // An event's time is StartSample, in samples of its Koreography (SampleRate samples a second).
    public class KoreographyEvent
    {
        public int StartSample { get; set; }
        public int EndSample { get; set; }
    }

    public class KoreographyTrack : ScriptableObject
    {
        internal readonly List<KoreographyEvent> events = new List<KoreographyEvent>();
        public string EventID { get; set; } = string.Empty;

        public bool AddEvent(KoreographyEvent addEvent)
        {
            if (addEvent == null || events.Contains(addEvent)) return false;
            int i = events.Count;
            while (i > 0 && events[i - 1].StartSample > addEvent.StartSample) i--;
            events.Insert(i, addEvent);
            return true;
        }
    }

    public class Koreography : ScriptableObject
    {
        internal readonly List<KoreographyTrack> tracks = new List<KoreographyTrack>();
        public int SampleRate { get; set; } = 44100;

        public bool AddTrack(KoreographyTrack track)
        {
            if (track == null || tracks.Contains(track)) return false;
            tracks.Add(track);
            return true;
        }
    }

    public class Koreographer : Behaviour
    {
        static Koreographer instance;
        readonly List<(string id, KoreographyEventCallback callback)> registered = new List<(string, KoreographyEventCallback)>();

        // The scene's Koreographer; one is made (kept across scenes) when the scene has none.
        public static Koreographer Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("Koreographer");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Koreographer>();
                }
                return instance;
            }
        }

        internal override void OnEngineCreated() { if (instance == null) instance = this; }

        public void RegisterForEvents(string eventID, KoreographyEventCallback callback)
        {
            if (string.IsNullOrEmpty(eventID) || callback == null) return;
            registered.Add((eventID, callback));
        }

        public void UnregisterForAllEvents(object obj)
        {
            registered.RemoveAll(r => ReferenceEquals(r.callback.Target, obj));
        }

        public void ClearEventRegister() { registered.Clear(); }

        // Fires the events of every track whose start sample lies in [fromSample, toSample).
        internal void Process(Koreography koreo, int fromSample, int toSample)
        {
            if (koreo == null || toSample <= fromSample) return;
            foreach (var track in koreo.tracks.ToArray())
                foreach (var e in track.events.ToArray())
                {
                    if (e.StartSample < fromSample) continue;
                    if (e.StartSample >= toSample) break;
                    foreach (var r in registered.ToArray())
                        if (r.id == track.EventID)
                            try { r.callback(e); }
                            catch (Exception ex) { Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }
                }
        }
    }
}

namespace SonicBloom.Koreo.Players
{
    public class SimpleMusicPlayer : Behaviour
    {
        Koreography koreo;
        double seconds;
        bool playing;

        public void LoadSong(Koreography koreo, int startSampleTime = 0, bool autoPlay = true)
        {
            this.koreo = koreo;
            seconds = koreo == null ? 0 : startSampleTime / (double)koreo.SampleRate;
            playing = autoPlay && koreo != null;
        }

        public void Play() { if (koreo != null) playing = true; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; seconds = 0; }

        // Audio runs in real time, so the song advances by the unscaled frame time.
        internal override void EngineTick()
        {
            if (!playing || koreo == null) return;
            int from = (int)Math.Round(seconds * koreo.SampleRate);
            seconds += Time.unscaledDeltaTime;
            int to = (int)Math.Round(seconds * koreo.SampleRate);
            Koreographer.Instance.Process(koreo, from, to);
        }
    }
}
