/*
 * Snaps a horizontal ScrollRect of ball skins to whole pages and updates whichever of the check or
 * merge layers is showing with the settled page's ball. On enable it waits 0.2 seconds, takes the
 * skin list from the visible layer, builds the normalized page positions and aims at the current
 * ball. Update eases the scroll position toward m_targetPos whenever no drag is active, so the
 * drag handlers, arrow buttons and ToTarPage only need to change that target. OnEndDrag also
 * chooses the page index, plays a random sound, enlarges the chosen skin and fills in names,
 * magnetic range and the choose button.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    // 平滑速度  非拖拽速度  高速滑动速度
    float smooting = 4f,
        normalSpeed = 5f, highSpeed = 100f;
    /// <summary>
    /// 页数
    /// </summary>
    int pageCount = 1;
    /// <summary>
    /// 皮肤列表节点
    /// </summary>
    public GameObject listItem;
    /// <summary>
    /// 滚动矩形
    /// </summary>
    ScrollRect sRect;
    /// <summary>
    /// 最后一页的索引
    /// </summary>
    float pageIndex;
    /// <summary>
    /// 是否拖拽
    /// </summary>
    bool isDrag;
    /// <summary>
    /// 所有页面值
    /// </summary>
    List<float> listPageValue = new List<float>() { 0 };
    /// <summary>
    /// 目标坐标  当前页码
    /// </summary>
    public float m_targetPos; public int nowindex;
    /// <summary>
    /// 拖拽开始点  结束点
    /// </summary>
    float beginDragPos, endDragPos;
    /// <summary>
    /// 灵敏度
    /// </summary>
    public float sensitivity = 0.03f;

    public List<GameObject> skinInfoList = new List<GameObject>();

    private void Awake()
    {
        sRect = GetComponent<ScrollRect>();
    }

    IEnumerator Out()
    {
        // After the delay it checks IsShowLayer; if both layers show, MergeLayer's list wins
        // because it is assigned last.
        yield return new WaitForSeconds(0.2f);
        if (MonoSingleton<UIMgr>.Instance.IsShowLayer(CheckLayer._instance))
        {
            skinInfoList = CheckLayer._instance.skinInfoList;
        }
        if (MonoSingleton<UIMgr>.Instance.IsShowLayer(MergeLayer._instance))
        {
            skinInfoList = MergeLayer._instance.skinInfoList;
        }
        sRect = GetComponent<ScrollRect>();
        //数据初始化
        ListPageValueInit();
        smooting = normalSpeed;
        ShowNowPlayer();
    }

    private void OnEnable()
    {
        StartCoroutine(Out());
    }

    /// <summary>
    /// 页面长度差
    /// </summary>
    private void ListPageValueInit()
    {
        // With pageCount 1 the last page index is the child count minus one. Five children give
        // pageIndex 4, and the loop appends 0.25, 0.5, 0.75 and 1 after the initial 0 using float
        // division. One child gives pageIndex 0, and the list stays {0}.
        pageIndex = (listItem.transform.childCount / pageCount) - 1;
        if (listItem != null && listItem.transform.childCount != 0)
        {
            for (int i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add(i / (pageIndex));
            }
        }
    }

    /// <summary>
    /// 协程  让 滑动平滑
    /// </summary>
    /// <param name="tarIndex"></param>
    public IEnumerator ToTarPage(int tarIndex)
    {
        m_targetPos = listPageValue[tarIndex];

        // For one frame the Lerp factor becomes deltaTime times 100, which reaches 1 at 100 fps or
        // less, so the view jumps to the target; after one yield the normal rate returns.
        smooting = highSpeed;
        yield return null;

        smooting = normalSpeed;
    }

    private void Update()
    {
        if (!isDrag)
            if (sRect != null)
            {
                // This is exponential easing: at 60 fps with smoothing 5, each frame covers about
                // 8% of the remaining gap. It is skipped while dragging so the ScrollRect follows
                // the finger.
                sRect.horizontalNormalizedPosition = Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
            }
    }

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        beginDragPos = sRect.horizontalNormalizedPosition;
    }

    /// <summary>
    /// 拖拽完成
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;

        endDragPos = sRect.horizontalNormalizedPosition;

        // Pushes the release point by sensitivity in the drag direction so a short swipe can reach
        // the next page. With pages at 0, 0.25 and 0.5, a drag from 0.25 to 0.36 gives 0.39, which
        // is nearer 0.5 (0.11) than 0.25 (0.14), so page 2 is chosen; unpushed, 0.36 would settle
        // on page 1.
        if (endDragPos > beginDragPos)
            endDragPos = endDragPos + sensitivity;
        else
            endDragPos = endDragPos - sensitivity;


        int outIndex = 0;
        float longMin = Mathf.Abs(listPageValue[outIndex] - endDragPos);
        // Nearest-page search; the strict comparison keeps the lower index on a tie.
        for (int i = 1; i < listPageValue.Count; i++)
        {
            float distance = Mathf.Abs(endDragPos - listPageValue[i]);
            if (distance < longMin)
            {
                outIndex = i;
                longMin = distance;
            }
        }

        m_targetPos = listPageValue[outIndex];
        nowindex = outIndex;
        UnityEngine.Debug.Log("nowindex..." + nowindex);
        Debug.LogError(skinInfoList.Count);
        // Entry i stands for page i - 1, so the first and last entries are never visited.
        for (int i=1;i<=skinInfoList.Count-2;i++)
        {
            // This tests nowindex, not i, so in one call every item takes the same branch. It is
            // the unlocked branch if ball level nowindex + 1 is at most MaxBallLv, and the locked
            // branch otherwise.
            if (nowindex + 1 <= AppData.Instance.MaxBallLv)
            {
                if (i - 1 == nowindex)
                {
                    SkinInfo skin = skinInfoList[i].GetComponent<SkinInfo>();
                    // The int overload of Random.Range excludes the upper bound, so each of the
                    // six sounds is equally likely.
                    switch(Random.Range(0,6))
                    {
                        case 0:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S1);
                            break;
                        case 1:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S2);
                            break;
                        case 2:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S3);
                            break;
                        case 3:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S4);
                            break;
                        case 4:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S5);
                            break;
                        case 5:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S6);
                            break;
                    }
                    skin.info.DOScale(1.6f, 0.2f);
                    Debug.LogError("????");
                    if (MonoSingleton<UIMgr>.Instance.IsShowLayer(CheckLayer._instance))
                    {
                        Debug.LogError("????");
                        skin.choose.SetActive(true);
                        // On the check layer, landing on an unlocked page selects it at once;
                        // curTank is 1-based, so page 0 is tank 1.
                        AppData.Instance.curTank = nowindex + 1;
                        CheckLayer._instance.skinName.text = UserData._instance.ballInfoNames[AppData.Instance.curTank - 1];
                        // Magnetic range is the length of the vector (0.68 + 0.05 × curTank, 0.75)
                        // times 100, truncated: curTank 1 gives sqrt(0.73² + 0.75²) ≈ 1.0466,
                        // shown as 104, and curTank 2 gives 108.
                        int curMagneticField = (int)(Mathf.Pow(Mathf.Pow(0.68f + 0.05f * AppData.Instance.curTank, 2f) + Mathf.Pow(0.75f, 2f), 0.5f) * 100);
                        CheckLayer._instance.ciliT.text = "磁力范围:" + curMagneticField.ToString();
                        ShowBallInfo._instance.CheckInfo();
                    }
                    if (MonoSingleton<UIMgr>.Instance.IsShowLayer(MergeLayer._instance))
                    {
                        MergeLayer._instance._ballName.text = UserData._instance.ballInfoNames[nowindex];
                        MergeLayer._instance._ballWord.text = UserData._instance.balllInfoWords[nowindex];
                        // On the merge layer the page is selected only through the choose button;
                        // if it is already the current tank, the selected marker shows instead.
                        if (nowindex + 1 == AppData.Instance.curTank)
                        {
                            skin.choose.SetActive(true);
                            MergeLayer._instance.ChooseBtn.gameObject.SetActive(false);
                            MergeLayer._instance.YixuanObj.SetActive(true);
                        }
                        else
                        {
                            skin.choose.SetActive(false);
                            MergeLayer._instance.YixuanObj.SetActive(false);
                            MergeLayer._instance.ChooseBtn.gameObject.SetActive(true);
                            MergeLayer._instance.ChooseBtn.onClick.RemoveAllListeners();
                            // The page is taken now, so the button chooses the ball this swipe
                            // showed even after the arrow buttons move nowindex.
                            int chosenIndex = nowindex;
                            MergeLayer._instance.ChooseBtn.onClick.AddListener(() =>
                            {
                                AppData.Instance.curTank = (chosenIndex+1);
                                // Every visited skin's marker is cleared before the captured skin
                                // is marked, so only one shows as chosen.
                                for (int j = 1; j <= skinInfoList.Count - 2; j++)
                                {
                                    skinInfoList[j].GetComponent<SkinInfo>().choose.SetActive(false);
                                }
                                skin.choose.SetActive(true);
                                ShowBallInfo._instance.CheckInfo();
                                MergeLayer._instance.ChooseBtn.gameObject.SetActive(false);
                                MergeLayer._instance.YixuanObj.SetActive(true);
                            });
                        }
                    }
                }
                else
                {
                    SkinInfo skin = skinInfoList[i].GetComponent<SkinInfo>();
                    skin.info.DOScale(1f, 0.2f);
                    if (MonoSingleton<UIMgr>.Instance.IsShowLayer(CheckLayer._instance))
                    {
                        skin.choose.SetActive(false);
                    }
                }
            }
            else
            {
                // A locked ball is still enlarged and announced, but its details read ??? and the
                // merge layer offers neither a choose button nor a selected marker.
                if (i - 1 == nowindex)
                {
                    switch (Random.Range(0, 6))
                    {
                        case 0:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S1);
                            break;
                        case 1:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S2);
                            break;
                        case 2:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S3);
                            break;
                        case 3:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S4);
                            break;
                        case 4:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S5);
                            break;
                        case 5:
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.S6);
                            break;
                    }
                    SkinInfo skin = skinInfoList[i].GetComponent<SkinInfo>();
                    skin.info.DOScale(1.6f, 0.2f);
                    if (MonoSingleton<UIMgr>.Instance.IsShowLayer(CheckLayer._instance))
                    {
                        CheckLayer._instance.skinName.text = "???";
                        CheckLayer._instance.ciliT.text = "磁力范围:???";
                    }
                    if (MonoSingleton<UIMgr>.Instance.IsShowLayer(MergeLayer._instance))
                    {
                        MergeLayer._instance._ballName.text = "???";
                        MergeLayer._instance._ballWord.text = "?????????????????";
                        MergeLayer._instance.YixuanObj.SetActive(false);
                        MergeLayer._instance.ChooseBtn.gameObject.SetActive(false);
                    }
                }
                else
                {
                    SkinInfo skin = skinInfoList[i].GetComponent<SkinInfo>();
                    skin.info.DOScale(1f, 0.2f);
                }
            }
        }       
    }

    public void BtnLeftGo()
    {
        // The float from Clamp is cast back to an index in 0..pageIndex. The arrows move only the
        // target and nowindex, so the highlight and texts from OnEndDrag stay as they were.
        nowindex = (int)Mathf.Clamp(nowindex - 1, 0, pageIndex);
        m_targetPos = listPageValue[nowindex];
    }
    public void BtnRightGo()
    {
        nowindex = (int)Mathf.Clamp(nowindex + 1, 0, pageIndex);
        m_targetPos = listPageValue[nowindex];
    }

    public void ShowNowPlayer()
    {
        // curTank is 1-based and must lie between 1 and listPageValue.Count for this lookup. The
        // page shown is the current tank, so the merge layer shows YixuanObj rather than the
        // choose button.
        nowindex = AppData.Instance.curTank - 1;
        
        m_targetPos = listPageValue[nowindex];
        if (MonoSingleton<UIMgr>.Instance.IsShowLayer(MergeLayer._instance))
        {
            MergeLayer._instance.ChooseBtn.gameObject.SetActive(false);
            MergeLayer._instance.YixuanObj.SetActive(true);
            MergeLayer._instance._ballName.text = UserData._instance.ballInfoNames[nowindex];
            MergeLayer._instance._ballWord.text = UserData._instance.balllInfoWords[nowindex];
        }
    }
}
