/*
 * Converts strings to Base64 ciphertext and back using AES-256 in CBC mode, with key and IV
 * derived by PBKDF2 (Rfc2898DeriveBytes, 1000 iterations) from the fixed Key and Salt. Encrypt and
 * Decrypt handle the UTF-8 and Base64 conversions and pass raw bytes to AES_Encrypt and
 * AES_Decrypt, which derive identical key material, so text from Encrypt round-trips through
 * Decrypt. Failures surface only as the two exception types declared here, which carry no inner
 * exception.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MiteRio.Crypt
{
    public class DecryptFailedException: Exception
    {
    }

    public class EncryptFailedException: Exception
    {}

    public static class PseudoCrypt
    {
        // we need a few more bytes as the 'salt' to make it harder to crack
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");

        private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Key and IV depend only on Key and Salt, so the same input always yields the same Base64
        /// output.
        /// </summary>
        public static String Encrypt(String original)
        {
            try
            {
                Byte[] originalBytes = Encoding.UTF8.GetBytes(original);
                Byte[] passwordBytes = Encoding.UTF8.GetBytes(Key);

                return Convert.ToBase64String(AES_Encrypt(originalBytes, passwordBytes));
            }
            catch
            {
                // Any exception, including ArgumentNullException for null input, becomes
                // EncryptFailedException, so the original cause is lost.
                throw new EncryptFailedException();
            }
        }

        public static String Decrypt(String base64EncryptedAes)
        {
            try
            {
                // Invalid Base64, or a padding error from altered ciphertext, throws inside the
                // try and surfaces as DecryptFailedException.
                Byte[] bytesToBeDecrypted = Convert.FromBase64String(base64EncryptedAes);
                Byte[] passwordBytes = Encoding.UTF8.GetBytes(Key);
                Byte[] bytesDecrypted = AES_Decrypt(bytesToBeDecrypted, passwordBytes);

                return Encoding.UTF8.GetString(bytesDecrypted);
            }
            catch
            {
                throw new DecryptFailedException();
            }
        }

        private static Byte[] AES_Encrypt(Byte[] bytesToBeEncrypted, Byte[] passwordBytes)
        {
            Byte[] encryptedBytes = null;

            using (MemoryStream ms = new MemoryStream())
            {
                using (RijndaelManaged AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;

                    var key = new Rfc2898DeriveBytes(passwordBytes, Salt, 1000);
                    // Key and IV are read from one PBKDF2 stream: the first 32 bytes (256/8) form
                    // the key and the next 16 (128/8) the IV, so AES_Decrypt must read them in
                    // this same order.
                    AES.Key = key.GetBytes(AES.KeySize / 8);
                    AES.IV = key.GetBytes(AES.BlockSize / 8);

                    AES.Mode = CipherMode.CBC;

                    using (var cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        // Disposing the CryptoStream writes the final padded block into ms, so
                        // ToArray runs after this block; with the default PKCS7 padding, 5 input
                        // bytes give 16 output bytes and 16 give 32.
                        cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                    }

                    encryptedBytes = ms.ToArray();
                }
            }

            return encryptedBytes;
        }

        private static Byte[] AES_Decrypt(Byte[] bytesToBeDecrypted, Byte[] passwordBytes)
        {
            Byte[] decryptedBytes = null;

            using (MemoryStream ms = new MemoryStream())
            {
                using (RijndaelManaged AES = new RijndaelManaged())
                {
                    AES.KeySize = 256;
                    AES.BlockSize = 128;

                    var key = new Rfc2898DeriveBytes(passwordBytes, Salt, 1000);
                    AES.Key = key.GetBytes(AES.KeySize / 8);
                    AES.IV = key.GetBytes(AES.BlockSize / 8);

                    AES.Mode = CipherMode.CBC;

                    using (var cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        // Padding is checked and removed when the CryptoStream is disposed, so a
                        // mismatch throws here and not at Write.
                        cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                    }

                    decryptedBytes = ms.ToArray();
                }
            }

            return decryptedBytes;
        }
    }
}
