/*
 * Shows the player's getNum count as three digits over 200 on a TextMeshPro label, and resets it
 * to 000/200 whenever the object is enabled.
 */
using TMPro;
using UnityEngine;

public class ScoreShow : MonoBehaviour
{
    public TextMeshPro meshPro;

    void Start()
    {
        
    }

    private void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        meshPro.SetText("000/200");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        // Digits are split by division, so getNum 57 gives 0, 5 and 7 and the text 057/200.
        int bai = PlayerControl._instance.getNum / 100;
        int shi = ((PlayerControl._instance.getNum / 10) % 10);
        int ge = PlayerControl._instance.getNum % 10;
        meshPro.SetText(bai.ToString() + shi.ToString() + ge.ToString() + "/200");
    }
}
