namespace Assets.Scripts.Windows.LuckyWheel
{
    // What a tile of the lucky wheel gives.
    public enum WheelCurrenci
    {
        coin,
        diamond,
        rarecard,
        commoncard,
        brick,
        sheild,
        spin
    }
}
