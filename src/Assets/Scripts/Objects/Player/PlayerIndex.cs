namespace Assets.Scripts.Objects.Player
{
    public enum PlayerIndex
    {
        Player1,
        Player2
    }
}
