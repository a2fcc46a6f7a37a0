/*
 * Generates and validates license serials drawn from a 24-symbol alphabet. Serial keys are 24
 * characters in dashed groups; activation items are 20 characters. Position 0 is a check character
 * derived from the sum of the character codes after it. applyMask writes that character and
 * checkMask tests it. The generators first fill every position with random symbols and only then
 * apply the check, so validation needs a correct length and a matching first character.
 */
using System;
using System.Security.Cryptography;

namespace MiteRio.Helper
{
    public class SerialKeyHelper
    {
        private const int serialKeyLength = 24;
        private const int activationItemLength = 20;
        const string serialKeyAlphabet = "2346789BCDFGHJKMPQRTVWXY";

        public static bool CheckSerialKey(string serialKey)
        {
            return checkLength(serialKey, serialKeyLength) && checkMask(serialKey);
        }
        public static bool CheckActivationSerial(string activationItem)
        {
            return checkLength(activationItem, activationItemLength) && checkMask(activationItem);
        }
        public static string GenerateActivationItem()
        {
            return applyMask(generateRandomString(activationItemLength, serialKeyAlphabet));
        }
        public static string GenerateSerialKey()
        {
            /*** - Serial - ***/
            char[] serialKeyArray = (generateRandomString(serialKeyLength, serialKeyAlphabet)).ToCharArray();
            /*** - Formatting XXXXX-XXXXX-XXXXX-XXXXXX - ***/
            serialKeyArray[5] = '-';
            // Dashes are placed before applyMask runs, so their codes count toward the check sum
            // and CheckSerialKey accepts the dashed form. The result has groups of 5-5-5-6
            // characters.
            serialKeyArray[11] = '-';
            serialKeyArray[17] = '-';


            return applyMask(new string(serialKeyArray));
        }
        private static bool checkMask(string serialKey)
        {
            int summ = 0;
            for (int i = 1; i < serialKey.Length; i++)
            {
                summ += serialKey[i];
            }
            // Example: if the codes after index 0 sum to 1000, then 1000 % 24 = 16, and the first
            // character must be serialKeyAlphabet[16], which is 'P'. Callers run checkLength
            // first, so the string is never empty here.
            return serialKey[0] == serialKeyAlphabet[summ % serialKeyAlphabet.Length];

        }
        private static string applyMask(string serialKey)
        {
            // A null or empty input makes the Length access or serial[0] throw. The catch then
            // returns an empty string.
            try
            {
                int summ = 0;
                for (int i = 1; i < serialKey.Length; i++)
                {
                    summ += serialKey[i];
                }
                char[] serial = serialKey.ToCharArray();
                serial[0] = serialKeyAlphabet[summ % serialKeyAlphabet.Length];
                return new string(serial);
            }
            catch (Exception)
            { return string.Empty; }
        }
        private static bool checkLength(string serialKey, int length)
        {
            /*** - Length - ***/
            if (string.IsNullOrEmpty(serialKey) || serialKey.Length != length)
                return false;

            return true;
        }
        private static string generateRandomString(int length, string allowedCharset)
        {
            string serial = string.Empty;
            /*** - random serial key - ***/
            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    random.GetBytes(buffer);
                    // Four random bytes become a uint reduced modulo the alphabet length, giving
                    // an index from 0 to 23.
                    int randomNumber = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)allowedCharset.Length);
                    serial += allowedCharset[randomNumber].ToString();
                }
            }

            return serial;
        }
    }
}
