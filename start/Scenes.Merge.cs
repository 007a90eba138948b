// What the scenes hold for the merge screen. "LoadScene", inside MergeLayer: twelve parks laid out by LayoutPark (tag
// "park"), the ball prefab carrying DragOnPic (tag "ball") and the gift prefab carrying GiftBox, the sell area (tag
// "des"), the showcase (ShowBallInfo, tag "AirportMain", with its RotateBtn), the ball strip (ScrollHelper and its
// entries), the buy button's BallInfo, the new-ball and level-up panels (the level-up's opening clip calls
// AnimaControl.OpenCallback1), the daily task rows, the chest screen (BoxUI with its BoxInfo prefab), the top bar
// (ShowCoinInfo) and the advanced-ball dialog. "Sample_2": the ball names and words and the task texts UserData holds,
// and the particles of the merge effect.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildMergeUI(UIMgr ui)
    {
        var merge = Field<Transform>(ui, "_layerRoot").GetComponentInChildren<MergeLayer>(true);
        var layout = Add<LayoutPark>(merge.transform);
        for (int i = 0; i < 12; i++)
        {
            var park = Add<Park>(layout.transform, "Park" + i);
            park.index = i;
            park.tag = "park";
            park.isMerge.SetActive(false);
            layout.parks.Add(park);
        }
        Object.Destroy(merge.ball);
        merge.ball = Prefab<DragOnPic>("ball");
        merge.ball.tag = "ball";
        merge.ball.AddComponent<Image>();
        merge.ball.AddComponent<Animation>();
        Object.Destroy(merge.gift);
        merge.gift = Prefab<GiftBox>("gift");
        Child(merge, "des").tag = "des";
        ListCounts["ShowBallInfo.allBalls"] = 30;
        var showcase = Add<ShowBallInfo>(merge.transform);
        showcase.tag = "AirportMain";
        Add<ButtonPressed>(showcase.transform, "RotateBtn").gameObject.AddComponent<Image>();

        // The strip: a spacer, the 30 balls, a spacer, as CheckLayer builds its own.
        var strip = Add<ScrollHelper>(merge.transform);
        strip.gameObject.AddComponent<ScrollRect>();
        for (int i = 0; i < 32; i++)
            merge.skinInfoList.Add(i == 0 || i == 31 ? Child(strip.listItem.transform, "kongSkin" + i) : Add<SkinInfo>(strip.listItem.transform, "skin" + i).gameObject);

        var info = merge.PayBtn.gameObject.AddComponent<BallInfo>();
        Object.Destroy(info.PayBtn.gameObject);
        info.PayBtn = merge.PayBtn;

        foreach (Component c in new Component[] { merge.mergeCili, merge.mergeCiliNew, merge.mergeGet, merge.mergeGetNew, merge.mergeName, merge.mergeWord, merge.image3, merge.image4, merge.CloseMergeBtn, merge.mergePos })
            c.transform.SetParent(merge.MergeUI.transform, false);
        foreach (Component c in new Component[] { merge.upLv, merge.upPark, merge.upCoin, merge.upDiamond })
            c.transform.SetParent(merge.LvUpUI.transform, false);
        merge.LvUpUI.AddComponent<AnimaControl>();
        Clip(merge.LvUpUI, "LvUpOpen", true, "OpenCallback1");
        merge.image3.gameObject.AddComponent<Animation>();
        merge.image4.gameObject.AddComponent<Animation>();
        ListCounts["MergeLayer.overMergeEffects"] = 2;
        foreach (GameObject go in new[] { merge.MergeUI, merge.LvUpUI, merge.mergingEffect, merge.expEffect, merge.image1.gameObject, merge.image2.gameObject })
            go.SetActive(false);

        for (int i = 0; i < 5; i++)
            Add<MaskInfo>(merge.MaskUI.transform, "Mask" + i).maskIndex = i;
        merge.MaskUI.SetActive(false);

        var box = Add<BoxUI>(merge.transform);
        Object.Destroy(box.boxInfo);
        box.boxInfo = Prefab<BoxInfo>("boxInfo");
        ListCounts["BoxUI.keys"] = 3;
        ListCounts["BoxUI.imgList"] = 9;
        box.percent1.AddRange(Enumerable.Repeat(10, 9));
        merge.ExitBoxUIBtn.transform.SetParent(box.transform, false);
        box.gameObject.SetActive(false);

        // The top bar: its coin panel sits lower on a notched screen; its buttons call ShowAdforDiamond and ShowAdforXin.
        var bar = Add<ShowCoinInfo>(merge.transform);
        bar.coinInfoObj = Child(bar, "coinInfo").transform;
        bar.v3 = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, -80, 0) };

        Object.Destroy(ui.advancedDlg);
        ui.advancedDlg = Add<AdvancedDlg>(merge.transform, "advancedDlg").gameObject;
        ui.advancedDlg.SetActive(false);
    }

    static void BuildMerge()
    {
        var u = _made.OfType<UserData>().First();
        ListCounts["UserData.ballInfoSprites"] = 30;
        ListCounts["UserData.dailySprites"] = 5;
        if (u.ballInfoNames.Count == 0) for (int i = 0; i < 30; i++) u.ballInfoNames.Add("Ball " + (i + 1));
        if (u.balllInfoWords.Count == 0) for (int i = 0; i < 30; i++) u.balllInfoWords.Add("About ball " + (i + 1));
        if (u.dailyInfo.Count == 0) u.dailyInfo.AddRange(new[] { "合成20次", "对战获得第一名", "收集1000个箱子", "观看5次视频", "使用5次钻石" });
        _made.OfType<EffectPool>().First().effectList[4].AddComponent<ParticleSystem>();
    }
}
