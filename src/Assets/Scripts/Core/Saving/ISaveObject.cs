/*
 * A savable object that can write default values and carries an OnSaveEvent delegate that callers
 * can set or combine.
 */
using System;

namespace Assets.Scripts.Core.Saving
{
    public interface ISaveObject : ISavableObject
    {
        Action OnSaveEvent { get; set; }

        void WriteDefaults();
    }
}
