/// <summary>
/// A ButtonPanel; ShowStartHidePanelAni plays its ChallengePanelHide clip.
/// </summary>
public class ChallengePanel : ButtonPanel
{
    public void ShowStartHidePanelAni()
    {
        ShowHidePanelAni();
    }
}
