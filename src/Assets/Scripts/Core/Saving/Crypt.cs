using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Core.Saving
{
    /// <summary>
    /// Encrypt and decrypt strings given a password and salt
    /// </summary>
    public class Crypt<T> where T : SymmetricAlgorithm, new()
    {
        private readonly T _cipher;
        private readonly byte[] _keyBytes;
        private readonly byte[] _vectorBytes;

        public Crypt(string password, string salt, int keySize = 128, int iterations = 2) : this(password, Encoding.ASCII.GetBytes(salt), keySize, iterations)
        {
        }

        public Crypt(string password, byte[] salt, int keySize = 128, int iterations = 2)
        {
            var keyDerivationFunction = new Rfc2898DeriveBytes(password, salt, iterations);
            _keyBytes = keyDerivationFunction.GetBytes(keySize / 8);
            _vectorBytes = keyDerivationFunction.GetBytes(keySize / 8);
            var cipher = new T();
            cipher.Mode = CipherMode.CBC;
            _cipher = cipher;
        }

        /// <summary>
        /// Encrypt text
        /// </summary>
        /// <param name="value">The text to encrypt</param>
        /// <returns>base64 encrypted text</returns>
        public string Encrypt(string value)
        {
            var valueBytes = Encoding.UTF8.GetBytes(value);

            byte[] encrypted;
            using (var cipherStream = new MemoryStream())
            using (var cryptoStream = new CryptoStream(cipherStream, _cipher.CreateEncryptor(_keyBytes, _vectorBytes), CryptoStreamMode.Write))
            {
                cryptoStream.Write(valueBytes, 0, valueBytes.Length);
                cryptoStream.FlushFinalBlock();
                encrypted = cipherStream.ToArray();
            }

            _cipher.Clear();
            string resultString = Convert.ToBase64String(encrypted);
            return resultString;
        }

        /// <summary>
        /// Decrypts a given string. Returns true or false if true, out value has the decrypted string, otherwise its null
        /// </summary>
        /// <param name="encrypted"></param>
        /// <returns></returns>
        public bool Decrypt(string encrypted, out string decrypted)
        {
            byte[] encryptedBuffer;
            try
            {
                encryptedBuffer = Convert.FromBase64String(encrypted);
            }
            catch (Exception)
            {
                decrypted = null;
                return false;
            }

            byte[] decryptedBytes;
            int decryptedByteCount = 0;
            try
            {
                using (var cipherStream = new MemoryStream(encryptedBuffer))
                using (var cryptoStream = new CryptoStream(cipherStream, _cipher.CreateDecryptor(_keyBytes, _vectorBytes), CryptoStreamMode.Read))
                {
                    decryptedBytes = new byte[encryptedBuffer.Length];
                    int read;
                    while ((read = cryptoStream.Read(decryptedBytes, decryptedByteCount, decryptedBytes.Length - decryptedByteCount)) > 0)
                    {
                        decryptedByteCount += read;
                    }
                }
            }
            catch (Exception)
            {
                decrypted = string.Empty;
                return false;
            }
            _cipher.Clear();
            decrypted = Encoding.UTF8.GetString(decryptedBytes, 0, decryptedByteCount);
            return true;
        }
    }
}
