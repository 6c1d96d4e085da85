/// <summary>
/// Handlers that the scene's scripts register for one another.
/// </summary>
public static class DeleAll
{
    /// <summary>
    /// Each field is null until a script assigns it, and callers such as StarDisPlay.PlayStar
    /// invoke deleAddStarInStore without a null check, so its handler must be registered first.
    /// </summary>
    public static ResetLevel resetLevel;
    public static DeleAddStarInStore deleAddStarInStore;
    public static DeleAddStar deleAddStar;
    public static DeleGetGo deleGetGo;
    public static ChangePosPlayer changePosPlayer;
    public static DeleSetVeloPlayer deleSetVeloPlayer;
    public static DeleHoiSinh deleHoiSinh;
    public static ShowGameOverPanel showGameOverPanel;
    public static ShowPanelWin showPanelWin;
    public static LevelTitle levelTitle;
    public static SetActiveGO setActiveGO;
}
