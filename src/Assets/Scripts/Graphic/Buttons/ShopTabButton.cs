namespace Assets.Scripts.Graphic.Buttons
{
    // The older three-tab shop's tab button: the tab button of the shop under the name that window uses.
    public class ShopTabButton : CustomButtonEnabler
    {
    }
}
