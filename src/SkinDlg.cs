/*
 * Shows the skin dialog, rewriting its four currency labels from UserData through SetNumGUI on
 * every frame, and closes it when the button named CloseSkinBtn is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤界面
/// </summary>
public class SkinDlg : BaseDlg
{
    public Text coin;
    public Text getSpeed;
    public Text xin;
    public Text diamond;
    public override void OnShow(object obj)
    {
        base.OnShow(obj);
   
    }

    public void OnBtnListener(GameObject obj)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);

        switch (obj.name)
        {
            case "CloseSkinBtn":
                gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Polling each frame keeps the labels current without any change notification.
    /// </summary>
    private void Update() {
        coin.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        getSpeed.text = UserData._instance.SetNumGUI(UserData._instance.getSpeed);
        xin.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        diamond.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);

    }



}
