/*
 * Contract for an object that saves itself when asked and returns a bool result.
 */
using UnityEngine;

namespace DorlaVia.Saving
{
    public interface ISavableObject {
        bool Save();
    }
}
