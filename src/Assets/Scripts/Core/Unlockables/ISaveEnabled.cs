namespace Assets.Scripts.Core.Unlockables
{
    public interface ISaveEnabled
    {
        /// <summary>
        /// Unique ID assigned for this save object for persistent storage.
        /// </summary>
        string SaveID { get; }

        /// <summary>
        /// Save this object properties to the specified object.
        /// </summary>
        /// <param name="obj">Save object where the data will be stored.</param>
        /// <returns>Returns true if save operation was successfull, else false.</returns>
        bool SaveToObject(object obj);

        /// <summary>
        /// Load/Assign this object properties from the specified object.
        /// </summary>
        /// <param name="obj">Object containing the data.</param>
        /// <returns>Returns true if load operation was successfull, else false.</returns>
        bool LoadFromObject(object obj);
    }
}
