/*
 * When a drag on the ranking list ends with the scrollbar value at or below zero, RankPage is
 * asked for the next page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 世界排行榜
/// </summary>
public class RankingsScrollView : MonoBehaviour , IEndDragHandler
{
    public RankPage rankPage;
    public Scrollbar bar;
    public ScrollRect scrollRect;
    public void OnEndDrag(PointerEventData eventData)
    {
        if (bar.value <= 0)
        {
            rankPage.WorldRankings();
        }
    }
}
