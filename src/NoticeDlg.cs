/// <summary>
/// Adds nothing to BaseDlg; all of its showing and hiding comes from the base class.
/// </summary>
public class NoticeDlg : BaseDlg
{
  
}
