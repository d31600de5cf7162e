namespace Assets.Scripts.Utils.Analytics
{
    // Logged through ToString, so the names are the texts analytics shows.
    public enum TutorialStep
    {
        nameTut,
        nameTut_submittedName,
        nameTut_nameValid,
        nameTut_nameAvailable,
        nameTut_nameSkipped,
        playerUpg,
        playerUpgStart,
        TutCrashedAlbum
    }
}
