using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

public class ResourceManager : MonoSingleton<ResourceManager>
{
    /// <summary>
    /// 加载总进度
    /// </summary>
    [HideInInspector]
    public float loadPercent;
    private float loadingCount;
    private float loadCount;
    /// <summary>
    /// 加载资源使用的AB包机制请参考unity官网:
    /// https://docs.unity3d.com/cn/current/ScriptReference/AssetBundle.html
    /// https://docs.unity3d.com/cn/current/ScriptReference/AssetBundle.LoadFromFileAsync.html
    /// </summary>
    [SerializeField]
    [Header("同步加载的资源")]
    List<string> syncLoadAssets;

    [Header("测试用，第几关")]
    public int lv;

    [Header("测试跳跃模式")]
    public int _lv;

    [Header("测试灌篮模式")]
    public int Lv;

    
    /// <summary>
    /// 游戏资源字典
    /// </summary>
    private Dictionary<Type, Dictionary<string, object>> resourceDic = new Dictionary<Type, Dictionary<string, object>>();
    /// <summary>
    /// 资源延迟加载时间
    /// 目的是为了让整个游戏加载时间足够久
    /// 以免时间过短UI会显得突兀
    /// </summary>
    [SerializeField]
    [Header("资源延迟加载时间")]
    float delayLoadTime = 1.0f;
    /// <summary>
    /// 资源合集类
    /// </summary>
    public List<AssetBundleCreateRequest> assetBundleCreateRequests = new List<AssetBundleCreateRequest>();
    public List<AssetBundleRequest> assetBundleRequests = new List<AssetBundleRequest>();

    string platformName = "Android";
    public override void Awake()
    {
        base.Awake();
    }
    
    void Start()
    {
        // 开启协程，加载资源
        StartCoroutine(LoadResource());
    }

    IEnumerator LoadResource()
    {
#if !UNITY_EDITOR
        platformName = "Android";
#endif
       
        yield return new WaitForSeconds(0.0f);
        AssetBundle dependencyAB = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, platformName));
        AssetBundleManifest manifest= dependencyAB.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        loadPercent = 0;
        loadCount = manifest.GetAllAssetBundles().Length;
        
        foreach (string name in manifest.GetAllAssetBundles())
        {
            AssetBundleCreateRequest request= AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, name));
            assetBundleCreateRequests.Add(request);
        }
        StartCoroutine(UnloadAssetBundle(dependencyAB));
    }

    void Update()
    {
        foreach (AssetBundleCreateRequest request in assetBundleCreateRequests)
        {
            if (request.isDone)
            {
                if (syncLoadAssets.Contains(request.assetBundle.name))
                {
                    var uis = request.assetBundle.LoadAllAssets();
                    foreach (var ui in uis)
                    {
                        ParseObj(ui);
                    }
                    StartCoroutine(UnloadAssetBundle(request.assetBundle));
                }
                else
                {
                    StartCoroutine(LoadAssetsAsync(request.assetBundle));
                }
                assetBundleCreateRequests.Remove(request);
                loadingCount++;
                loadPercent = loadingCount / loadCount;
                break;
            }
        }
    }

    /// <summary>
    /// 得到资源
    /// </summary>
    public T GetResource<T>(string name)
    {
        if (resourceDic.ContainsKey(typeof(T)) && resourceDic[typeof(T)].ContainsKey(name))
        {
            return (T)resourceDic[typeof(T)][name];
        }
        
        return default(T);
    }

    public void LoadSprite(string url, Action<Sprite> callback)
    {
        if (!resourceDic.ContainsKey(typeof(Sprite)))
        {
            resourceDic.Add(typeof(Sprite), new Dictionary<string, object>());
        }
        if (resourceDic[typeof(Sprite)].ContainsKey(url))
        {
            if (callback != null)
            {
                callback(resourceDic[typeof(Sprite)][url] as Sprite);
            }
        }
        else
        {
            if (!resourceDic[typeof(Sprite)].ContainsKey(url))
            {
                StartCoroutine(DownloaderImage(url, callback));
            }
        }
    }

    IEnumerator DownloaderImage(string url, Action<Sprite> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture2D = www.texture;
            Sprite icon = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), Vector2.zero);
            if (callback != null)
            {
                if (!resourceDic.ContainsKey(typeof(Sprite)))
                {
                    resourceDic.Add(typeof(Sprite), new Dictionary<string, object>());
                }
                resourceDic[typeof(Sprite)][url] = icon;
                callback(icon);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(null);
            }
        }
    }

    /// <summary>
    /// 异步加载资源
    /// </summary>
    IEnumerator LoadAssetsAsync(AssetBundle assetBundle)
    {
        while (loadPercent < 1)
        {
            yield return null;
        }

        // 延迟加载
        yield return new WaitForSeconds(delayLoadTime);


        AssetBundleRequest assetBundleRequest = assetBundle.LoadAllAssetsAsync();
        while (!assetBundleRequest.isDone)
        {
            yield return null;
        }
        
        UnityEngine.Object[] objs = assetBundleRequest.allAssets;
        
        foreach (var obj in objs)
        {
            ParseObj(obj);
        }

        StartCoroutine(UnloadAssetBundle(assetBundle));
    }

    /// <summary>
    /// 解析资源
    /// </summary>
    void ParseObj(UnityEngine.Object obj)
    {
        if (!resourceDic.ContainsKey(obj.GetType()))
        {
            resourceDic.Add(obj.GetType(), new Dictionary<string, object>());
        }

        if (resourceDic[obj.GetType()].ContainsKey(obj.name))
        {
            resourceDic[obj.GetType()][obj.name] = obj;
        }
        else
        {
            resourceDic[obj.GetType()].Add(obj.name, obj);
        }
    }

    /// <summary>
    /// 卸载AssetBundle
    /// </summary>
    IEnumerator UnloadAssetBundle(AssetBundle bundle, bool unloadAllLoadedObjects = false)
    {
        yield return new WaitForSeconds(1);
        bundle.Unload(unloadAllLoadedObjects);
    }
}
