namespace Assets.Scripts.Utils.Analytics
{
    public enum PuppetScreenClass
    {
        Gameplay,
        Menu
    }
}
