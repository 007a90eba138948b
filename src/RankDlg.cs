using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A rank dialog that adds no members beyond BaseDlg.
/// </summary>
public class RankDlg : BaseDlg
{
}
