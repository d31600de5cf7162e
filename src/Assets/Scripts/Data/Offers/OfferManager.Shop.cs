using Assets.Scripts.Windows;

namespace Assets.Scripts.Data.Offers
{
    public partial class OfferManager
    {
        // The shop window while it is enabled and has card offers to show; the card offer tiles open their window through it.
        public NewShopWindowController Shop { get; set; }
    }
}
