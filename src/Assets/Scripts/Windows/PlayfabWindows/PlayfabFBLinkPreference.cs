namespace Assets.Scripts.Windows.PlayfabWindows
{
    // What the player chose in the Facebook link windows.
    public enum PlayfabFBLinkPreference
    {
        None,
        LinkCurrentGameToFB,
        LinkNewGameToFB,
        RelinkNewGameToFB,
        UseExistingFBGame
    }
}
