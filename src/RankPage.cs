/*
 * Drives the singleton world-ranking panel. Each enable resets the lists, slides the panel in,
 * fills the player's own row and requests the first page. Paging sends the number of rows already
 * loaded as the start index. Back parses a JSON page, appends it to the full list and instantiates
 * items only for the new rows. Update spins the loading indicator and hides the network-error
 * notice after a delay, and Out slides the panel away and destroys the items.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class RankPage : MonoSingleton<RankPage>
{
    [Header("动画")]
    public Animation statusBarInfoAnim;
    public GameObject bg;

    /// <summary>
    /// "In" means the panel is closed and "Out" means it is shown. OnBtnListener toggles between
    /// the two, and Out() resets the value to "In".
    /// </summary>
    public string statusBar = "In";
    [Header("预制Item")]
    public GameObject rankItem;
    [Header("父节点")]
    public Transform content;
    [Header("数据列表")]
    public List<RankData> _rankData = new List<RankData>();
    /// <summary>
    /// Set by Back when a page holds fewer than 20 rows. It stops WorldRankings from requesting
    /// again until InitInfo clears it.
    /// </summary>
    [Header("收到为空的数据的时候，不再获取了")]
    public bool YesNull = false;
    [Header("字体颜色")]
    public List<Color> colorList;
    /// <summary>
    /// Slot 0 is the player's own row and slot 1 is every other row.
    /// </summary>
    [Header("两种背景")]
    public List<Sprite> bgList;
    [Header("信息")]
    public RankItemInfo rankItemInfo;

    [Header("转圈圈")]
    public GameObject quanQuan;
    [Header("转圈圈白色")]
    public GameObject quanQuanBai;
    [Header("网络错误")]
    public GameObject noNet;

    [Header("中间过度的变量")]
    private List<RankData> _pageRankData = new List<RankData>();
    /// <summary>
    /// The loading icon turns 8 degrees about z every frame while quanQuan is active.
    /// </summary>
    private float rotationSpeed = 8f;
    private Vector3 rotationAxis = new Vector3(0, 0, 1);
    private int noNetFrames = 0;

    [Header("适配用的ScrollView")]
    public Transform rankScrollView;
    /// <summary>
    /// Position and size applied to the scroll view on long screens only.
    /// </summary>
    private Vector3 longScreenScrollPos = new Vector3(-119, -200, 0);
    private Vector2 longScreenScrollSize = new Vector2(476, 1184);

    private void Start()
    {
        if (App.Instance.longScreen)
        {
            Debug.Log("长屏...");
            rankScrollView.localPosition = longScreenScrollPos;
            rankScrollView.GetComponent<RectTransform>().sizeDelta = longScreenScrollSize;
        }
    }
    /// <summary>
    /// Every activation runs the full reset and reload, so reopening the panel starts again from
    /// the first page.
    /// </summary>
    private void OnEnable()
    {
        InitInfo();
    }
    public void OnBtnListener(GameObject btn)
    {
        switch (btn.name)
        {
            // Both button names share one toggle.
            case "RankingBtn":
            case "OpenBtn":
                if (statusBar == "In")
                {
                    Debug.Log(1);
                    statusBar = "Out";
                    statusBarInfoAnim.Play("StatusBarInfoIn");
                    bg.SetActive(true);
                }
                else
                {
                    Out();
                }
                break;
        }
    }
    public void Out()
    {
        statusBar = "In";
        statusBarInfoAnim.Play("StatusBarInfoOut");
        // Teardown runs in the callback handed to AnimListener together with the out-animation.
        // Destroy takes effect at the end of the frame, so childCount stays fixed and the index
        // loop reaches every child.
        StartCoroutine(UserData._instance.AnimListener(statusBarInfoAnim, "StatusBarInfoOut", () =>
        {
            _rankData = new List<RankData>();
            _pageRankData = new List<RankData>();
            if (content.childCount != 0)
            {
                for (int i = 0; i < content.childCount; i++)
                {
                    Destroy(content.GetChild(i).gameObject);
                }
            }
            bg.SetActive(false);
            gameObject.SetActive(false);
        }));
    }

    private void Update()
    {
        if (quanQuan.activeInHierarchy)//关
        {
            quanQuanBai.transform.Rotate(rotationAxis * rotationSpeed);
        }
        if (noNet.activeInHierarchy)
        {
            // The notice hides once the counter reaches 121, about 121 frames after it first
            // shows.
            noNetFrames++;
            if (noNetFrames > 120)
            {
                noNetFrames = 0;
                noNet.SetActive(false);
            }
        }
    }

    //初始化信息
    private void InitInfo()
    {
        _rankData = new List<RankData>();
        _pageRankData = new List<RankData>();
        statusBar = "Out";
        statusBarInfoAnim.Play("StatusBarInfoIn");
        bg.SetActive(true);
        //缓冲
        quanQuan.SetActive(false);
        noNet.SetActive(false);
        noNetFrames = 0;

        YesNull = false;
        RefreshSelf();
        WorldRankings();
    }

    //世界排名
    public  void WorldRankings()
    {
        // Loading stops at 100 rows or after a short page. For example, after 40 rows the request
        // asks for rankIndex "40".
        if (_rankData.Count < 100 && !YesNull)
        {
            noNet.SetActive(false);
            quanQuan.SetActive(true);
            Net.RankRequest req = new Net.RankRequest
            {
                rankIndex = _rankData.Count.ToString(),
            };
            // The response callback acts only when error is null or empty, and then it only logs
            // rankInfos.
            Net.HTTP.Instance.Send<Net.RankResponse>(Net.RPC.RPCRanking, req, (data) =>
            {
                if (string.IsNullOrEmpty(data.error))
                {
                   
                Debug.Log(data.rankInfos);
                }

            });
        }
        else
        {
            quanQuan.SetActive(false);
        }
    }

    //创建Item
    private void CreateItem()
    {
        // An empty page creates no items.
        if (_pageRankData.Count != 0)
        {
            for (int i = 0; i < _pageRankData.Count; i++)
            {
                var item = Instantiate(rankItem);
                item.SetActive(true);
                item.transform.SetParent(content);
                // Scale is reset after SetParent because reparenting keeps the world scale by
                // default, which can leave the item scaled to match its old parent.
                item.transform.localScale = new Vector3(1, 1, 1);
                // Names restart at 0 on every page, so the second page's items are also named "0",
                // "1" and so on.
                item.name = "" + i;

                item.GetComponent<RankItem>().InitInfo(_pageRankData[i]);
            }
        }
    }

    public void Back(string str)
    {
        quanQuan.SetActive(false);
        //解析json
        JsonData data = JsonMapper.ToObject(str);
        // _pageRankData holds only this page so only new rows are created, while _rankData keeps the
        // whole count for paging.
        _pageRankData = new List<RankData>();
        JsonData rows = data["rankingData"];
        // A short page is taken as the last one. For example, 13 rows sets YesNull and ends
        // paging.
        if (rows.Count < 20)
        {
            YesNull = true;
        }
        for (int i = 0; i < rows.Count; i++)
        {
            RankData row = new RankData();
            // Each field is read as text and parsed with int.Parse, which throws if a value isn't
            // an integer.
            row.rankIndex = int.Parse(rows[i]["rankIndex"].ToString());
            row.nickName = rows[i]["nickName"].ToString();
            row.headId = int.Parse(rows[i]["headId"].ToString());
            row.kill = int.Parse(rows[i]["kill"].ToString());
            row.successNum = int.Parse(rows[i]["successNum"].ToString());
            row.gameNum = int.Parse(rows[i]["gameNum"].ToString());
            _rankData.Add(row);
            _pageRankData.Add(row);
        }
        CreateItem();
    }

    //刷新自己
    public void RefreshSelf()
    {
        // The stored index is zero-based, so 0 is shown as rank "1".
        rankItemInfo.rankIndex.text = (AppData.Instance.rankIndex + 1).ToString();
        // Uses the same random-avatar fallback as RankItem when headId is out of range.
        if (AppData.Instance.headId >= MonoSingleton<GameInfo>.Instance._touxiangList.Count)
        {
            rankItemInfo.headImg.sprite = MonoSingleton<GameInfo>.Instance._touxiangList[Random.Range(0, MonoSingleton<GameInfo>.Instance._touxiangList.Count)];
        }
        else
        {
            rankItemInfo.headImg.sprite = MonoSingleton<GameInfo>.Instance._touxiangList[AppData.Instance.headId];
        }
        rankItemInfo.successNum.text = AppData.Instance.successNum.ToString();
        rankItemInfo.kill.text = AppData.Instance.kill.ToString();
        rankItemInfo.nickName.text = "自己";
        rankItemInfo.gameName.text = AppData.Instance.gameNum.ToString();
    }

}
