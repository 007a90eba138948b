// What the scene "LoadScene" holds for the world ranking and the switch config: the ranking panel's row prefab
// carrying RankItem, its four rank colours and two row backgrounds, its scroll view carrying RankingsScrollView, and
// the splash's copyright line.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void WireRanking(RankPage rank, UIMgr ui)
    {
        ListCounts["RankPage.bgList"] = 2;
        ListCounts["RankItemInfo.textList"] = 3;
        rank.colorList = new List<Color> { new Color(1f, 0.84f, 0f, 1f), new Color(0.75f, 0.75f, 0.75f, 1f), new Color(0.8f, 0.5f, 0.2f, 1f), Color.white };
        Object.Destroy(rank.rankItem);
        rank.rankItem = Prefab<RankItem>("rankItem");
        rank.rankScrollView.gameObject.AddComponent<RankingsScrollView>().rankPage = rank;
        var splash = Field<Transform>(ui, "_layerRoot").GetComponentInChildren<SplashLayer>(true);
        if (splash != null && splash.CopyrightInfo.GetComponent<Text>() == null) splash.CopyrightInfo.AddComponent<Text>().text = "Copyright notice";
    }
}
