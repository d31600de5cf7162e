/*
 * Kinds of reward: a currency amount or a card.
 */
namespace Assets.Scripts.Core.Dough.Rewarding
{
    public static class RewardType
    {
        public enum ID
        {
            Currency,
            Card
        }
    }
}
