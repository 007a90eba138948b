/// <summary>
/// Rank dialog that adds no behaviour to what BaseDlg provides.
/// </summary>
public class RankDlg : BaseDlg
{
}
