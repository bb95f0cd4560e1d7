/// <summary>
/// A tutorial page that leaves through its hide clip.
/// </summary>
public class GuidingNo1 : ButtonPanel
{
    public void PlayHideAni()
    {
        ShowHidePanelAni();
    }
}
