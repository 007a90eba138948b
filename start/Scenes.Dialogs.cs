// What the scene "LoadScene" holds for the check-in, reward reveal, trail shop, characters and settings dialogs (their
// day slots, list prefab, toggles and labels, the labels localised by "#key#"), and the sound manager's clips; and what
// "Sample_2" holds for the trail shop: the trail names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildDialogs(UIMgr ui)
    {
        var dlgs = Field<Transform>(ui, "_dlgRoot");

        // The day slots in their three looks, and the buttons, with the captions they show.
        var reward = dlgs.GetComponentInChildren<RewardDlg>(true);
        for (int i = 0; i < 7; i++)
        {
            reward.yiling.Add(Caption(Child(reward, "yiling_" + i), "已领取"));
            reward.current.Add(Caption(Child(reward, "current_" + i), "可领取"));
            reward.notyet.Add(Caption(Child(reward, "notyet_" + i), "未到"));
        }
        Caption(reward.GetBtn, "领取");
        Caption(reward.OkBtn, "明天再来");
        ListCounts["OpenBoxDlg.dias"] = 5;

        var skin = Add<SkinShow>(dlgs.GetComponentInChildren<SkinDlg>(true).transform);
        ListCounts["SkinShow.Tails"] = 3;
        Caption(skin.PayBtn, "100");
        Caption(skin.ChooseBtn, "选择");
        Caption(skin.Yixuan, "已选择");
        Caption(skin.NoDiamondUI, "钻石不足");
        Caption(skin.FullTip, "今日已达上限");

        var people = dlgs.GetComponentInChildren<PeopleDlg>(true);
        UnityEngine.Object.Destroy(people.peopleItem);
        people.peopleItem = Prefab<PeopleItem>("peopleItem");
        var item = people.peopleItem.GetComponent<PeopleItem>();
        Caption(item.seleck, "已选择");
        Caption(item.adShow, "看广告解锁");
        people.peopleParent.SetParent(people.PeopleInfo.transform, false);
        people.animaParent.SetParent(people.AnimaInfo.transform, false);
        ListCounts["PeopleDlg.iconList1"] = 5;
        ListCounts["PeopleDlg.iconList2"] = 5;

        // The toggles are saved on, as the settings start; each one's change calls the dialog with the toggle.
        var set = dlgs.GetComponentInChildren<SetDlg>(true);
        Add<LocalizationText>(set.transform, "title").text = "#settings#";
        foreach (var (field, name, key) in new[] { ("music", "MusicToggle", "music"), ("power", "PowerToggle", "sound"), ("shock", "ShockToggle", "vibration") })
        {
            var toggle = Field<Toggle>(set, field);
            toggle.name = name;
            toggle.isOn = true;
            Child(toggle, "switch").AddComponent<Animator>();
            Add<LocalizationText>(toggle.transform, key).text = "#" + key + "#";
            toggle.onValueChanged.AddListener(on => set.OnBtnListener(toggle.gameObject));
        }

        // One clip per sound, named after it; the ids named Music* are music, the rest effects.
        var sound = _made.OfType<SoundManager>().First();
        var infos = Field<List<SoundInfo>>(sound, "soundInfos");
        foreach (Enums.SoundId id in Enum.GetValues(typeof(Enums.SoundId)))
            infos.Add(new SoundInfo { id = id, type = id.ToString().StartsWith("Music") ? Enums.SoundType.SoundMusic : Enums.SoundType.SoundEffect, clip = new AudioClip { name = id.ToString() } });
        for (int i = 1; i <= 7; i++)
            for (int part = 1; part <= 2; part++) sound.bgAudioClipList.Add(new AudioClip { name = "BG00" + i + "_" + part });
    }

    static void WireTrailNames()
    {
        _made.OfType<UserData>().First().TailName = new List<string> { "普通拖尾", "星空拖尾", "火焰拖尾" };
    }

    static GameObject Caption(GameObject go, string text)
    {
        go.AddComponent<Text>().text = text;
        return go;
    }
}
