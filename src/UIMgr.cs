/*
 * Manages the game's screens: one full-screen layer at a time, plus a list of dialogs over it,
 * each cached by its concrete type. Start runs LoadUI, which registers every layer and dialog
 * already placed under the two roots, hides them and opens SplashLayer. When a type is not cached,
 * ShowLayer and ShowDlg load a prefab named after it through ResourceManager and cache the new
 * instance. Each frame Update copies the player's totals from UserData into the counter texts.
 * CollectCoin flies reward pieces to a target and credits UserData or AppData as each piece lands.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Enums;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面的管理
/// </summary>
public class UIMgr : MonoSingleton<UIMgr> {
    //Layer根节点
    [SerializeField] private Transform _layerRoot;
    //Dlg根节点
    [SerializeField] private Transform _dlgRoot;
    [Header("大招")]
    public GameObject propObj;
    [Header("大招收集终点位置")]
    public GameObject propEnd;
    [Header("钥匙预设")]
    public GameObject keyObj;
    [Header("钥匙终点位置")]
    public GameObject keyEnd;
    [Header("爱心预制")]
    public GameObject xinObj;
    [Header("金币预制")]
    public GameObject coinObj;
    [Header("钻石预制")]
    public GameObject diamondsObj;
    [Header("爱心移动的终点位置")]
    public GameObject xinEnd;
    [Header("金币移动终点位置")]
    public GameObject coinEnd;
    [Header("钻石移动终点位置")]
    public GameObject diamondEnd;
    /// <summary>
    /// Update overwrites all these texts every frame, so a value set on them elsewhere lasts only
    /// until the next frame.
    /// </summary>
    public Text coinText;
    public Text diamondText;
    public Text getSpeedText;
    public Text xinText;
    [Header("任务界面爱心和钻石数量显示")]
    public Text _xinText;
    public Text _diamondText;
    [Header("开宝箱接界面爱心和钻石显示")]
    public Text openXin;
    public Text openDia;

    [Header("升级到最大等级")]
    public GameObject advancedDlg;
    [Header("当前id")]
    public int nowId;
    [Header("三个更多玩法人数")] 
    public List<int> morePlayers = new List<int>();

    [Header("排行界面")]
    public GameObject rankingPage;
    [Header("2个按钮")]
    public List<GameObject> openBtnList;
    
    

    //记录所有存储的Layer
    private Dictionary<Type, BaseLayer> _layers = new Dictionary<Type, BaseLayer>();
    //记录所有存储的Dlg
    private Dictionary<Type, BaseDlg> _dlgs = new Dictionary<Type, BaseDlg>();
    //记录所有显示的Dlg
    private readonly List<BaseDlg> _showDlgs = new List<BaseDlg>();
    //当前显示的layer
    private BaseLayer _showLayer = null;

    /// <summary>
    /// Shared by every flight CollectCoin starts: it is true during the target's 0.2 s pulse, so
    /// pieces landing in that window skip the pulse instead of stacking scale tweens.
    /// </summary>
    private bool isScaleCoin = false;
    

    private void Start() {
        LoadUI();
        // When CheckLastLogIn returns 1, the per-day counters in AppData go back to zero and
        // isGetMask is replaced with five zeros; any other result keeps them.
        if (UserData._instance.CheckLastLogIn() == 1)
        {
            AppData.Instance.FirstAD_Merge = 0;
            AppData.Instance.getXinNum = 0;
            AppData.Instance.getDiamondNum = 0;
            AppData.Instance.getNiudanNum = 0;
            AppData.Instance.mergeTimes_20 = 0;
            AppData.Instance.war_Rank = 0;
            AppData.Instance.getBoxes = 0;
            AppData.Instance.getADTimes_5 = 0;
            AppData.Instance.useDiaTimes_5 = 0;
            AppData.Instance.isGetMask=new List<int>(){0,0,0,0,0};
        }
        else
        {
            
        }
        // The ranking page starts hidden, whatever its state in the scene.
        RankingPageShowHide(false);
    }

    /// <summary>
    /// xinText shows the raw number while the other texts go through SetNumGUI, and getSpeedText
    /// gets a per-second suffix.
    /// </summary>
    private void Update() {
        coinText.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        xinText.text =  UserData._instance._xinNum.ToString();
        diamondText.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
        getSpeedText.text = UserData._instance.SetNumGUI(UserData._instance.getSpeed) + "/秒";
        _xinText.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        _diamondText.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
        openXin.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        openDia.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
    }

    /// <summary>
    /// 金币动画 
    /// </summary>
    public void CollectCoin(Transform startPos, GameObject endPos, int count, double coin, int type, Action action = null)
    {
        // The count argument is ignored: the piece count is the coin amount truncated and capped
        // at 10. Example: coin 25 gives 10 pieces worth 2.5 each, coin 3.7 gives 3 pieces worth
        // about 1.233 each, and coin 0.5 gives 0.
        count = coin >= 10 ? 10 : (int)coin;
        float startAngle = 0;
        // Pieces are spread evenly round a circle: 10 pieces sit 36 degrees apart, 4 sit 90
        // degrees apart.
        float angleStep = Mathf.PI * 2 / count;
        int landed = 0;
        // With coin below 1 no piece is spawned and nothing is credited; action, if given, runs at
        // once.
        if (count <= 0 && action != null){
            action.Invoke();
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                GameObject go = null;
                // type picks the prefab: 0 coin, 1 diamond, 2 xinObj, 3 key, and any other value
                // the prop prefab.
                if (type == 0)
                {
                    go = Instantiate(coinObj, startPos.transform.parent);
                }
                else if (type == 1)
                {
                    go = Instantiate(diamondsObj, startPos.transform.parent);
                }
                else if (type == 2)
                {
                    go = Instantiate(xinObj, startPos.transform.parent);
                }
                else if (type == 3)
                {
                    go = Instantiate(keyObj, startPos.transform.parent);
                }
                else
                {
                    go = Instantiate(propObj, startPos.transform.parent);
                }
                // Each piece starts at startPos's local position moved 1000 units back on z, under
                // startPos's parent.
                go.transform.localPosition = startPos.localPosition + new Vector3(0, 0, -1000);
                go.SetActive(true);
                // A random radius for each piece makes the burst ring uneven.
                float radius = UnityEngine.Random.Range(0.5f, 1.2f);
                Sequence sc = DOTween.Sequence();
                // The piece pops to scale 35 and settles to 20 over 1 s, running alongside the
                // movement sequence.
                sc.Append(go.transform.DOScale(35f, 0.5f));
                sc.Append(go.transform.DOScale(20, 0.5f));

                // Every type except 4 spins about y with endless loops until the piece is
                // destroyed, so other unknown types get the prop prefab but still spin.
                if (type != 4)
                {
                    go.transform.DORotate(new Vector3(0, 180, 0), UnityEngine.Random.Range(0.25f, 0.35f))
                    .SetLoops(-1);
                }
                
                Sequence seq = DOTween.Sequence();
                // First leg bursts out to angle angleStep*i at its radius in 0.33s, then the piece
                // flies to the target, speeding up as it goes.
                seq.Append(go.transform.DOMove(go.transform.position + new Vector3(radius * (float)Math.Sin(startAngle + angleStep * i),
                    radius * (float)Math.Cos(startAngle + angleStep * i),
                    0), 0.33f));
                // The flight time is random for each piece, so pieces reach the target at
                // different moments.
                seq.Append(go.transform.DOMove(endPos.transform.position,
                    UnityEngine.Random.Range(0.55f, 1.05f)).SetEase(Ease.InSine));

                seq.AppendCallback(() =>
                {
                    if (!isScaleCoin)
                    {
                        isScaleCoin = true;
                        Sequence seq2 = DOTween.Sequence();
                        seq2.Append(endPos.transform.DOScale(1.5f, 0.1f));
                        seq2.Append(endPos.transform.DOScale(1f, 0.1f));
                        seq2.AppendCallback(()=>
                        {
                            isScaleCoin = false;
                        });
                    }
                    // Unity defers Destroy to the end of the frame, so the rest of this callback
                    // still runs.
                    Destroy(go);
                    // The callback fires when the last piece lands. It
                    // runs before that piece's share is added below.
                    landed++;
                    if (landed == count && action != null)
                    {
                        action.Invoke();
                    }

                    // Each landing credits an equal share, so once all count pieces have landed
                    // the whole coin amount has been added; with coin 25 each piece adds 2.5.
                    if (type == 0)
                    {
                        UserData._instance.CoinNum += coin / count;
                        SoundManager.Instance.Play(SoundId.Coin);
                    }
                    else if (type == 1)
                    {
                        UserData._instance.DiamondNum += coin / count;
                        SoundManager.Instance.Play(SoundId.Coin);
                    }
                    else if (type == 2)
                    {
                        UserData._instance._xinNum += coin / count;
                        SoundManager.Instance.Play(SoundId.Coin);
                    }
                    else if (type == 3)
                    {
                        // Keys ignore the share: each landed piece adds one key, and the total is
                        // capped at 3.
                        UserData._instance._keyNum += 1;
                        if (UserData._instance._keyNum >= 3)
                        {
                            UserData._instance._keyNum = 3;
                        }
                        SoundManager.Instance.Play(SoundId.CollectKey);
                    }
                    else
                    {
                        // Any other type adds its share to R_propNum and copies the total into
                        // OpenBoxDlg's prop label, which needs OpenBoxDlg._instance to be set.
                        AppData.Instance.R_propNum += coin / count;
                        OpenBoxDlg._instance.propNum.text = AppData.Instance.R_propNum.ToString();

                    }
                });
            }
        }
        
    }
    /// <summary>
    /// 加载所有的UI
    /// </summary>
    public void LoadUI() {
        //加载所有的layer
        var layers = _layerRoot.GetComponentsInChildren<BaseLayer>(true);
        // GetComponentsInChildren(true) includes inactive objects. For each concrete type only the
        // first one found is registered and deactivated; later ones of the same type are left as
        // they are. Layers are registered before SplashLayer is shown, so a splash layer already
        // in the scene is used from the cache.
        foreach (var item in layers) {
            //判断是否存储了该Layer
            if (!_layers.ContainsKey(item.GetType())) {
                //设置为关闭状态
                item.gameObject.SetActive(false);
                //添加到集合
                _layers.Add(item.GetType(), item);
            }
        }
        //默认显示启动界面
        this.ShowLayer<SplashLayer>();
        //加载所有的Dlg
        var dlgs = _dlgRoot.GetComponentsInChildren<BaseDlg>(true);
        // Dialogs are gathered the same way, after SplashLayer is already showing.
        foreach (var item in dlgs) {
            //判断是否存储了该Dlg
            if (!_dlgs.ContainsKey(item.GetType())) {
                //设置为关闭状态
                item.gameObject.SetActive(false);
                //添加到集合
                _dlgs.Add(item.GetType(), item);
            }
        }
    }

    /// <summary>
    /// 显示一个Layer
    /// </summary>
    public void ShowLayer<T>(object obj = null) where T : BaseLayer {
        //步骤
        //判断是否有正在显示的Layer
        if (_showLayer != null) {
            // The current layer is hidden and cleared even when it is of type T, so showing it
            // again calls OnHide and then OnShow on the same object. If the prefab load below
            // fails, no layer is left showing.
            _showLayer.OnHide();
            _showLayer = null;
        }
        //判断是否有缓存
        if (_layers.ContainsKey(typeof(T))) {
            //存储正在显示的layer
            _showLayer = _layers[typeof(T)];
            _showLayer.OnShow(obj);
        } else {
            //没有缓存，需要实例化
            var prefab = ResourceManager.Instance.GetResource<GameObject>(typeof(T).Name);
            // On a cache miss the prefab is found by the type's class name, instantiated under
            // _layerRoot and kept in _layers for reuse.
            if (prefab != null) {
                _showLayer = Instantiate(prefab, _layerRoot).GetComponent<T>();
                //存储Layer
                _layers.Add(typeof(T), _showLayer);
                _showLayer.OnShow(obj);
            } else {
                Debug.LogError("Not Find Layer:" + typeof(T).Name);
            }
        }
    }

    /// <summary>
    /// 关闭一个Layer
    /// </summary>
    public void HideLayer<T>(bool isDestroy = false) where T : BaseLayer {
        //判断关闭的界面是否是显示的界面
        if (_showLayer && _showLayer.GetType() == typeof(T)) {
            _showLayer.OnHide();
            //判断是否要销毁UI
            if (isDestroy) {
                //从缓存中移除
                _layers.Remove(typeof(T));
                // After a destroy, the next ShowLayer<T> has to load the prefab again.
                Destroy(_showLayer.gameObject);
            }
            //清空正在显示的layer
            _showLayer = null;
        } else if (_layers.ContainsKey(typeof(T))) {
            // A cached layer that is not the current one still gets OnHide.
            _layers[typeof(T)].OnHide();
            if (isDestroy) {
                Destroy(_layers[typeof(T)].gameObject);
                //从缓存中移除
                _layers.Remove(typeof(T));
            }
        }
    }

    /// <summary>
    /// 显示一个Dlg
    /// </summary>
    public void ShowDlg<T>(object obj = null) where T : BaseDlg {
        // Each shown dialog becomes the last sibling, so it draws above the earlier ones.
        if (_dlgs.ContainsKey(typeof(T))) {
            // Showing a dialog that is already listed adds it to _showDlgs again, so it takes one
            // HideDlg per ShowDlg to clear every entry.
            _dlgs[typeof(T)].OnShow(obj);
            //调整层级
            _dlgs[typeof(T)].transform.SetAsLastSibling();
            _showDlgs.Add(_dlgs[typeof(T)]);
        } else {
            // A missing dialog is loaded by class name and cached under _dlgRoot, the same way
            // ShowLayer does it.
            var prefab = ResourceManager.Instance.GetResource<GameObject>(typeof(T).Name);
            if (prefab != null) {
                var dlg = Instantiate(prefab, _dlgRoot).GetComponent<T>();
                _dlgs.Add(typeof(T), dlg);
                dlg.OnShow(obj);
                //调整层级
                _dlgs[typeof(T)].transform.SetAsLastSibling();
                _showDlgs.Add(_dlgs[typeof(T)]);
            } else {
                Debug.LogError("Not Find dlg:" + typeof(T).Name);
            }
        }
    }

    /// <summary>
    /// 关闭一个Dlg
    /// </summary>
    public void HideDlg<T>(bool destroy = false) where T : BaseDlg {
        // FindIndex picks the earliest entry of type T, which is the oldest listed instance.
        int index = _showDlgs.FindIndex(dlg => dlg.GetType() == typeof(T));
        if (index != -1) {
            _showDlgs[index].OnHide();
            //临时存储
            var _dlg = _showDlgs[index];
            _showDlgs.RemoveAt(index);
            // Destroying also drops the dialog from _dlgs, so the next ShowDlg<T> loads the prefab
            // again.
            if (destroy) {
                Destroy(_dlg.gameObject);
                _dlgs.Remove(typeof(T));
            }
        }
    }

    /// <summary>
    /// 关闭一个Dlg
    /// </summary>
    public void HideDlg(bool destroy = false) {
        // Closes the earliest listed dialog whose object is still active, not the one shown most
        // recently; if none is active, nothing happens.
        int index = _showDlgs.FindIndex(dlg => dlg.gameObject.activeSelf);
        if (index != -1) {
            _showDlgs[index].OnHide();
            //临时存储
            var _dlg = _showDlgs[index];
            _showDlgs.RemoveAt(index);
            if (destroy) {
                _dlgs.Remove(_dlg.GetType());
                Destroy(_dlg.gameObject);
            }
        }
    }

    /// <summary>
    /// 是否正在显示
    /// </summary>
    public bool IsShowLayer(BaseLayer layer) {
        // Uses Unity's equality, so passing null returns true when no layer is showing.
        return _showLayer == layer;
    }

    /// <summary>
    /// 是否有显示的Dlg
    /// </summary>
    public bool IsShowDlg() {
        // Find returns the first active listed dialog or null, and Unity's implicit object-to-bool
        // conversion turns that into the result.
        return _showDlgs.Find(obj => obj.gameObject.activeSelf);
    }
    
    //显示或隐藏排行界面
    public void RankingPageShowHide(bool _show)
    {
        rankingPage.SetActive(_show);
       
    }

    public void Change()
    {
        // Moves the first button to the second button's world position; openBtnList needs at least
        // two entries.
        openBtnList[0].transform.position = openBtnList[1].transform.position;
    }
}
