namespace Assets.Scripts.Mobile.PlayfabUtils
{
    // The login type as the application data saves it.
    public static class PlayfabLoginTypeUtils
    {
        public static string ToStringID(this PlayfabLoginType loginType)
        {
            return loginType.ToString();
        }
    }
}
