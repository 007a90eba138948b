/*
 * Lays out the active parks in at most three rows, with ceil(n/3) per row, 160 apart sideways and
 * 150 down. Each row, including a shorter last row, is centred on x = 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LayoutPark : MonoBehaviour
{
    public static LayoutPark _instance;
    public List<Park> parks;
    private int maxCol;
    private int maxRow;
    private int row;
    private int col;

    private float w = 160;
    private float h = 150;
    private float x;
    private float y;

    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        RefreshLayout();
    }
    public void RefreshLayout()
    {
        List<Park> parks = this.parks.Where(item => item.gameObject.activeSelf).ToList();
        maxCol = parks.Count / 3 + (parks.Count % 3 == 0 ? 0 : 1);
        // With no active parks maxCol is 0, so this guard avoids dividing by zero and the loop is
        // skipped.
        if (maxCol != 0)
            maxRow = parks.Count / maxCol + (parks.Count % maxCol == 0 ? 0 : 1);
        for (int i = 0; i < parks.Count; i++)
        {
            row = i / maxCol;
            col = i % maxCol;
            // For 7 parks: 3 per row, so a full row gets x of -160, 0 and 160. The last row holds
            // one park, so it sits at 0.
            x = col * w - .5f * w * ((row == maxRow - 1 && parks.Count % maxCol != 0) ? parks.Count % maxCol : maxCol) + .5f * w;
            y = -row * h;
            parks[i].transform.localPosition = new Vector2(x, y);
        }
    }
}
