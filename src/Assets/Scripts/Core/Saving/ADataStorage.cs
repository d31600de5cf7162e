/*
 * Subclasses supply ParseData, WriteDefaults and Save, and call Load to read and SaveData to
 * write. A missing file means defaults; a file that fails decryption throws instead of loading.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace Assets.Scripts.Core.Saving
{
    // Stores one save string in a file under Application.persistentDataPath named by the save id;
    // with a key the text is kept encrypted through Crypt.
    [Serializable]
    public abstract class ADataStorage : ISavableObject
    {
        private readonly string _uniqueSaveID;
        private readonly string _kluc;

        protected ADataStorage(string uniqueSaveID, string kluc)
        {
            _uniqueSaveID = uniqueSaveID;
            _kluc = kluc;
        }

        private static string FilePath(string uniqueSaveID)
        {
            return Path.Combine(Application.persistentDataPath, uniqueSaveID + ".sav");
        }

        /// <summary>
        /// A new cipher is built for each read or write, with the save id padded on the right to
        /// eight characters: "_timers" becomes "_timers_", while "currency" stays as it is.
        /// </summary>
        private Crypt<AesManaged> Cipher()
        {
            return new Crypt<AesManaged>(_kluc, _uniqueSaveID.PadRight(8, '_'));
        }

        protected void Load()
        {
            string path = FilePath(_uniqueSaveID);
            if (!File.Exists(path))
            {
                WriteDefaults();
                return;
            }

            string data = File.ReadAllText(path);
            // Without a key the text is parsed as stored; with a key it must decrypt first.
            if (_kluc != null && !Cipher().Decrypt(data, out data))
            {
                // Nothing was loaded, so the storage's finalizer has nothing to release.
                GC.SuppressFinalize(this);
                throw new InvalidDataException("Save '" + _uniqueSaveID + "' cannot be read.");
            }
            ParseData(data);
        }

        protected abstract bool ParseData(string data);

        public abstract void WriteDefaults();

        public abstract bool Save();

        protected void SaveData(string data)
        {
            // Replaces the whole file on each write.
            File.WriteAllText(FilePath(_uniqueSaveID), _kluc != null ? Cipher().Encrypt(data) : data);
        }

        public void DeleteData()
        {
            DeleteSaveFile(_uniqueSaveID);
        }

        /// <summary>
        /// Static, so a save can be removed without building its storage object.
        /// </summary>
        public static void DeleteSaveFile(string uniqueSaveID)
        {
            File.Delete(FilePath(uniqueSaveID));
        }
    }
}
