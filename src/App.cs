/*
 * Boots the game and handles app-level events for the lifetime of the app. Before any scene logic,
 * a static hook redirects to LoadScene. Start classifies the screen shape and then asks UIMgr to
 * change. On focus loss it saves AppData and pauses music, and on focus return it resumes music.
 * Escape closes an open dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

    public class App : MonoSingleton<App>
    {
        public float _width;
        public float _height;
        private float aspect;

        [Header("设备是否是长屏")]
        public bool longScreen = true;

        /// <summary>
        /// Unity calls this static method once on startup without any instance. It switches to
        /// LoadScene unless that is already the active scene.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        static void Initialize()
        {
            if (SceneManager.GetActiveScene().name == "LoadScene") return;
            SceneManager.LoadScene("LoadScene");
        }

        void Start()
        {
            _width = Screen.width;
            _height = Screen.height;
            // Width divided by height, for example 1080x1920 gives 0.5625 and 1080x2340 gives
            // about 0.4615.
            aspect = (_width / _height);
            // Only ratios of 0.562 or more clear longScreen. So 1080x1920 sets it false, while
            // 1080x2340 keeps the serialized default of true.
            if (aspect >= 0.562f)
            {
                longScreen = false;
            }

            UIMgr.Instance.Change();
        }

        private void OnApplicationFocus(bool focus)
        {
            // Losing focus saves before anything else. The Goal player is paused whenever the mode
            // is Goal, but on return it resumes only if isMusicOn is set.
            if (!focus)
            {
                AppData.Instance.SaveData();          
                if (SoundManager.Instance != null)
                {
                    if (SoundManager.Instance.isMusicOn)
                    {
                        SoundManager.Instance.PauseBG();  
                    }
                    if (GameInfo.Instance._gameMode == GameMode.Goal)
                    {
                        GoalControl._instance.musicPlayer.Pause();
                    }

                }

            }
            else
            {
                if (SoundManager.Instance != null)
                {
                    if (SoundManager.Instance.isMusicOn)
                    {
                        SoundManager.Instance.RecoveryBG(); 
                        if (GameInfo.Instance._gameMode == GameMode.Goal)
                        {
                            GoalControl._instance.musicPlayer.Play();
                        }
                    }
                }

            }
        }

        void OnApplicationQuit()
        {
            AppData.Instance.SaveData();

        }

        void Update()
        {
            // On Android the back button arrives as KeyCode.Escape, so it also closes the open
            // dialog.
            if (Input.GetKeyDown(KeyCode.Escape) && UIMgr.Instance.IsShowDlg())
            {
                UIMgr.Instance.HideDlg(false);
            }


        }
    }
