namespace Assets.Scripts.Core.Unlockables
{
    public interface INumericValueRequirement
    {
        /// <summary>
        /// Get the current value.
        /// </summary>
        float CurrentValue { get; }

        /// <summary>        
        /// Value that trigger a valid state.
        /// </summary>
        float ActivationValue { get; }

        /// <summary>
        /// Get the start value.
        /// </summary>
        float StartValue { get; }

        /// <summary>
        /// Set start value to the current value.
        /// </summary>
        void LoadCurrentValueAsStartValue();
    }
}
