/*
 * Encrypts and decrypts text with AES under a caller-given key and IV, and hands out random keys
 * and vectors as editable byte cells. Encrypt turns UTF-8 text into Base64 cipher text, and
 * Decrypt reverses this. Both build a fresh Aes object for each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MediaOwl.Cryptos.Model;

namespace MediaOwl.Cryptos.Services
{
    /// <summary>
    /// Rijndael with 128-bit blocks (AES), a 128-bit key and the text as UTF-8.
    /// </summary>
    [Export(typeof(RijndaelChiffre))]
    public class RijndaelChiffre
    {
        private const int KeyBytes = 16;
        private const int BlockBytes = 16;

        /// <summary>
        /// A new random key, as cells that the user may edit.
        /// </summary>
        public IEnumerable<CryptValue<byte>> GetKey()
        {
            // A 16-byte key from the cryptographic random generator gives the 128-bit key size.
            return ToCells(RandomNumberGenerator.GetBytes(KeyBytes));
        }

        public IEnumerable<CryptValue<byte>> GetVector()
        {
            // The IV must match the 16-byte block size. An IV of any other length is rejected when
            // Create assigns it.
            return ToCells(RandomNumberGenerator.GetBytes(BlockBytes));
        }

        public string Encrypt(string text, byte[] key, byte[] iv)
        {
            using (var aes = Create(key, iv))
            using (var encryptor = aes.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(text);
                // TransformFinalBlock pads to whole 16-byte blocks with the default padding. For
                // example, 5 bytes of text give 16 cipher bytes, or 24 Base64 characters, and 16
                // bytes of text give 32 cipher bytes.
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string Decrypt(string text, byte[] key, byte[] iv)
        {
            using (var aes = Create(key, iv))
            using (var decryptor = aes.CreateDecryptor())
            {
                // Text that is not valid Base64 throws here. A wrong key or IV usually shows up as
                // a padding error in TransformFinalBlock.
                var cipher = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        /// <summary>
        /// The caller owns the returned Aes and disposes it. Key and IV setters reject lengths that
        /// AES does not allow.
        /// </summary>
        private static Aes Create(byte[] key, byte[] iv)
        {
            var aes = Aes.Create();
            aes.Key = key;
            aes.IV = iv;
            return aes;
        }

        private static IEnumerable<CryptValue<byte>> ToCells(IEnumerable<byte> bytes)
        {
            // ToList makes the cells once, so edits made through the view stay on the same objects
            // each time the sequence is read.
            return bytes.Select(x => new CryptValue<byte> { Value = x }).ToList();
        }
    }
}
