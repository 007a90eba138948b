/*
 * Runs game audio: background music through one looping AudioSource made in Awake, sound effects
 * through the Android native audio pool, and volume and on/off settings kept in AppData. Play
 * finds a SoundInfo by id and sends music to musicAudio and effects to native playback, using the
 * file IDs that Start registers. Background tracks come from bgAudioClipList, keyed by clip name.
 * A track ending in _1 plays once, and PlayBG, run every frame, switches to the matching looping
 * _2 track when playTime reaches the _1 clip's length in endless or jump games.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager> {


    /// <summary>
    /// Setting volume stores it in AppData and applies it to musicAudio and to each AudioSource in
    /// effectAudios.
    /// </summary>
    public float volume {
        get { return AppData.Instance.volume; }
        set {
            AppData.Instance.volume = value;
            musicAudio.volume = value;
            foreach (AudioSource effect in effectAudios) {
                effect.volume = value;
            }
        }
    }

    /// <summary>
    /// Turning music on replays musicAudio's current clip from the start; turning it off stops the
    /// clip rather than pausing it.
    /// </summary>
    public bool isMusicOn {
        get { return AppData.Instance.isMusicOn; }
        set {
            AppData.Instance.isMusicOn = value;
            if (value) {
                musicAudio.Play();
            } else {
                musicAudio.Stop();
            }
        }
    }

    /// <summary>
    /// This setter only writes the flag, which Play checks before starting an effect.
    /// </summary>
    public bool isEffectOn {
        get { return AppData.Instance.isEffectOn; }
        set {
            AppData.Instance.isEffectOn = value;
        }
    }

    [SerializeField] private List<SoundInfo> soundInfos;
    private GameObject musicRoot;
    private AudioSource musicAudio;
    private GameObject effectRoot;
    private List<AudioSource> effectAudios = new List<AudioSource>();

    [Header("单独处理下落加速音效")] public AudioSource DownSound;
   
    public override void Awake() {
        base.Awake();
        musicRoot = new GameObject("MusicRoot");
        musicRoot.transform.parent = transform;
        musicRoot.transform.localPosition = Vector3.zero;
        // musicAudio is the single source for all background music; Play and PlayBGAudio both swap
        // its clip.
        musicAudio = musicRoot.AddComponent<AudioSource>();
        musicAudio.loop = true;

        effectRoot = new GameObject("EffectRoot");
        effectRoot.transform.parent = transform;
        effectRoot.transform.localPosition = Vector3.zero;

        // LoadAudio runs here so that _bgAudioClipDic is filled before any PlayBGAudio call.
        LoadAudio();
        DownSound.enabled = false;

    }

    void LoadAudio()
    {
        // Two clips with the same name in bgAudioClipList would make Add throw.
        _bgAudioClipDic = new Dictionary<string, AudioClip>();
        foreach (AudioClip a in bgAudioClipList)
        {
            _bgAudioClipDic.Add(a.name, a);
        }
    }
    private int fileID;
    private int soundID;
    private string soundName = string.Empty;
    Dictionary<string, int> clipFileIDs = new Dictionary<string, int>();
    private void Start()
    {
        // Runs before the native pool exists; MusicMerge is expected to be background music, and
        // an effect id would find no file ID in clipFileIDs yet and play nothing.
        Play(Enums.SoundId.MusicMerge, false);
        AndroidNativeAudio.makePool(16);
        for (int i = 0; i < soundInfos.Count; i++)
        {
            if (soundInfos[i].type == Enums.SoundType.SoundEffect)
            {
                // Each effect is loaded as SoundsEffect/<clip name>.wav, and the file ID that
                // comes back is stored under the clip name.
                soundName = "SoundsEffect/" + soundInfos[i].clip.name + ".wav";
                fileID = AndroidNativeAudio.load(soundName, false);
                clipFileIDs.Add(soundInfos[i].clip.name,fileID);
            }
        }

    }

    public void Play(Enums.SoundId id, bool isLoop = false, System.Action callback = null) {
        // Find returns the first SoundInfo with a matching id, or null, and then nothing plays.
        SoundInfo item = soundInfos.Find(info => info.id == id);
        if (item == null) {
            return;
        }
        

        if (item.type == Enums.SoundType.SoundMusic && AppData.Instance.isMusicOn) {
			// Music restarts only when the clip's name differs, so a repeat request for the
			// current track leaves it playing.
			if (musicAudio.clip == null || (musicAudio.clip != null && musicAudio.clip.name != item.clip.name))
			{
				musicAudio.clip = item.clip;
				musicAudio.Play();
			}

			if (callback != null)
			{
				// The callback fires after the clip's length in scaled game time, even if the
				// music has changed by then.
				StartCoroutine(AudioCallback(item.clip.length, callback));
			}

		}
		else if (item.type == Enums.SoundType.SoundEffect && AppData.Instance.isEffectOn)
		{
			AudioSource stopped = effectAudios.Find(source => !source.isPlaying);
            if (clipFileIDs.TryGetValue(item.clip.name,out fileID))
            {
                soundID = AndroidNativeAudio.play(fileID, 1, -1, 1,0,1); 
            }

            return;
		}
    }

    public IEnumerator AudioCallback(float time, System.Action callback) {
        Debug.Log("AudioCallback:" + time);
        yield return new WaitForSeconds(time);
        callback();
    }

    #region 背景音乐

   

    [Header("背景音乐")]
    public List<AudioClip> bgAudioClipList;
    public Dictionary<string, AudioClip> _bgAudioClipDic = new Dictionary<string, AudioClip>();

    private AudioSource bg1;
    private bool playBg2 = false;
    private float playTime = 0;

    private void Update()
    {
        
        // PlayBG acts only while a _1 track is waiting to be handed off.
        if (isMusicOn)
        {
            PlayBG();
        }
    }

    private string BgName="BG001_2";
    private string bgName = string.Empty;

    [Header("6组背景音乐随机播放")]
    public int BgSoundID = 1;

    public void PlayBG()
    {
        // Update does nothing until a GameInfo instance exists.
        if (MonoSingleton<GameInfo>.Instance == null)
        {
            return;
        }
        if (MonoSingleton<GameInfo>.Instance.isPlaying)
        {
            GameMode _gameMode = MonoSingleton<GameInfo>.Instance._gameMode;
            if (_gameMode == GameMode.EndlessGame || _gameMode == GameMode.JumpGame)
            {
                // playBg2 is set only after an intro clip starts; playTime is accumulated with
                // each frame's deltaTime, so the handoff follows the clip's length at any frame
                // rate.
                if (playBg2 && bg1 != null)
                {
                    playTime += Time.deltaTime;
                    // Example: with a 12.5 s _1 clip at 60 fps (about 0.0167 s per frame),
                    // playTime reaches 12.5 after roughly 750 frames, and then the switch happens.
                    if (playTime >= bg1.clip.length)
                    {
                        // BgSoundID picks the _2 track that pairs with the _1 track from RangeBg;
                        // a value outside 1 to 7 keeps the previous BgName.
                        switch (BgSoundID)
                        {
                            case 1:
                                 BgName="BG001_2";
                                 break;
                            case 2:
                                 BgName="BG002_2";
                                 break;
                            case 3:
                                 BgName="BG003_2";
                                 break;
                            case 4:
                                 BgName="BG004_2";
                                 break;
                            case 5:
                                 BgName="BG005_2";
                                 break;
                            case 6:
                                 BgName="BG006_2";
                                 break;
                            case 7:
                                 BgName="BG007_2";
                                 break;
                            default:
                                break;

                        }
                        PlayBGAudio(BgName);
                        // Clearing playBg2 stops further switches until another _1 track starts.
                        playBg2 = false;
                        musicAudio.loop = true;
                    }
                }
            }
        }

    }
    public void PlayBGAudio(string audioName)
    {
        if (_bgAudioClipDic.ContainsKey(audioName))
        {
            // Only a repeat request for a clip named Main is ignored; any other name, even the
            // current one, restarts from the beginning.
            if (bgName != string.Empty && bgName == audioName && bgName == "Main")
            {
                return;
            }
            this.bgName = audioName;
            musicAudio.clip = _bgAudioClipDic[audioName];
            musicAudio.Play();
            // A _1 track plays once and arms the switch: playTime resets and bg1 refers to
            // musicAudio, so PlayBG measures against the length of the clip now playing.
            if (audioName == "BG001_1" || audioName == "BG002_1" || audioName == "BG003_1" || audioName == "BG004_1" || audioName == "BG005_1" || audioName == "BG006_1"||audioName=="BG007_1")
            {
                playTime = 0;
                musicAudio.loop = false;
                bg1 = musicAudio;
                playBg2 = true;
            }
            if (audioName == "BG001_2" || audioName == "BG002_2" || audioName == "BG003_2" || audioName == "BG004_2" || audioName == "BG005_2" || audioName == "BG006_2" || audioName == "BG007_2")
            {

                musicAudio.loop = true;
            }
        }
        else
        {
            Debug.LogError("没有该音乐..." + audioName);
        }
    }


    public void RangeBg()
    {
        if (!isMusicOn)
        {
            return;
        }
        playTime = 0;
        // Random.Range with int arguments leaves out the maximum, so _id is 1 to 6; for example, 4
        // plays BG004_1, and PlayBG later moves to BG004_2.
        int _id = UnityEngine.Random.Range(1, 7);
        if (_id == 1)
        {
            PlayBGAudio("BG001_1");
        }
        else if (_id == 2)
        {
            PlayBGAudio("BG002_1");
        }
        else if (_id == 3)
        {
            PlayBGAudio("BG003_1");
        }
        else if (_id == 4)
        {
            PlayBGAudio("BG004_1");
        }
        else if (_id == 5)
        {
            PlayBGAudio("BG005_1");
        }
        else if (_id == 6)
        {
            PlayBGAudio("BG006_1");
        }
       
        // Storing _id lets PlayBG choose the matching _2 track.
        BgSoundID = _id;
      

    }
    public void PauseBG()
    {
        // Pause keeps the playback position, and RecoveryBG resumes from there only while music is
        // on.
        musicAudio.Pause();
    }
    public void RecoveryBG()
    {
        if (isMusicOn)
        {
            musicAudio.UnPause();
        }
    }
    #endregion
}
