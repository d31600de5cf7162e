/*
 * Extends the save contract with an assignable save callback and a method that writes default
 * values.
 */
using System;
using UnityEngine;

namespace DorlaVia.Saving
{
    public interface ISaveObject : ISavableObject
    {
        Action OnSaveEvent { get; set; }
        void WriteDefaults();
    }
}
