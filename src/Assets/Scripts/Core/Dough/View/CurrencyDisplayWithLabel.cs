namespace Assets.Scripts.Core.Dough.View
{
    // A CurrencyDisplay whose prefab carries a label beside the amount.
    public class CurrencyDisplayWithLabel : CurrencyDisplay
    {
    }
}
