namespace Assets.Scripts.Core.Dough.View
{
    /// <summary>
    /// A CurrencyDisplay whose prefab carries a label beside the amount.
    /// </summary>
    public class CurrencyDisplayWithLabel : CurrencyDisplay
    {
    }
}
