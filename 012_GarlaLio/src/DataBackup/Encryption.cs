/*
 * Encrypts and decrypts whole files with AES under a key derived from a password. EncryptFile
 * writes a header made of MagicSize fixed bytes followed by the random IV, then streams the
 * ciphertext in 256-byte chunks. DecryptFile reads the header back in the same order, rejects
 * files whose leading bytes differ, then decrypts the rest into the target. The fixed bytes are
 * built once by CreateMagicBytes and cached in _magicBytes, and the key comes from GetKey. Both
 * can be overridden, so encryption and decryption must use the same overrides.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace GarlaLio.DataBackup;
public class Encryption
{
    protected const int BufferSize = 4096;
    /// <summary>
    /// Filled on the first GetMagicBytes call; callers receive clones, so they cannot alter the
    /// cached array.
    /// </summary>
    private byte[] _magicBytes;
    private static Encryption _instance;

    public Encryption()
    {
    }

    public void EncryptFile(string sourceFilePath, string targetFilePath, string password)
    {
        if (string.IsNullOrEmpty(sourceFilePath))
        {
            throw new ArgumentNullException("Der Quel-Pfad darf nicht leer sein.");
        }

        if (string.IsNullOrEmpty(targetFilePath))
        {
            throw new ArgumentNullException("Der Ziel-Pfad darf nicht leer sein.");
        }

        if (string.IsNullOrEmpty(password))
        {
            throw new ArgumentNullException("Das Passwort darf nicht leer sein.");
        }

        // Used only as the copy buffer: each pass moves up to 256 bytes.
        var salt = new byte[256];

        using var sourceFileStream = new FileStream(sourceFilePath, FileMode.Open);
        using var myAes = new AesManaged();
        // The IV is not set, so it stays the random one AesManaged generates, and it is stored in
        // the header for decryption.
        myAes.Key = GetKey(myAes, password);
        var aesTransform = myAes.CreateEncryptor(myAes.Key, myAes.IV);

        using var targetFileStream = new FileStream(targetFilePath, FileMode.Create);
        var fileMagic = GetMagicBytes();
        // Header layout is the magic bytes then the IV (16 bytes for AES); DecryptFile must read
        // them in exactly this order.
        targetFileStream.Write(fileMagic, 0, fileMagic.Length);
        targetFileStream.Write(myAes.IV, 0, myAes.IV.Length);
        // Declared after the target stream, so it is disposed first, which flushes the final
        // padded block before the file closes.
        using var cryptoStream = new CryptoStream(targetFileStream, aesTransform, CryptoStreamMode.Write);
        var iRa = salt;
        int iRead;

        // The loop ends when Read returns 0; that last pass writes zero bytes.
        do
        {
            iRead = sourceFileStream.Read(iRa, 0, salt.Length);
            cryptoStream.Write(iRa, 0, iRead);
        }
        while (iRead > 0);
    }

    public void DecryptFile(string sourceFilePath, string targetFilePath, string password)
    {
        if (string.IsNullOrEmpty(sourceFilePath))
        {
            throw new ArgumentNullException("Der Quel-Pfad darf nicht leer sein.");
        }

        if (string.IsNullOrEmpty(targetFilePath))
        {
            throw new ArgumentNullException("Der Ziel-Pfad darf nicht leer sein.");
        }

        if (string.IsNullOrEmpty(password))
        {
            throw new ArgumentNullException("Das Passwort darf nicht leer sein.");
        }

        var salt = new byte[256];

        using var sourceFileStream = new FileStream(sourceFilePath, FileMode.Open);
        using var myAes = new AesManaged();
        myAes.Key = GetKey(myAes, password);
        var actualMagic = new byte[MagicSize];
        sourceFileStream.Read(actualMagic, 0, actualMagic.Length);
        // The target file is created only after this check passes, so a foreign file leaves no
        // output.
        if(!IsMagicOk(actualMagic))
        {
            throw new Exception("Wrong file magic.");
        }
        // The IV length is the algorithm's default (16 bytes for AES), matching what EncryptFile
        // wrote.
        var iv = new byte[myAes.IV.Length];
        sourceFileStream.Read(iv, 0, iv.Length);
        myAes.IV = iv;
        var aesTransform = myAes.CreateDecryptor(myAes.Key, iv);

        using var cryptoStream = new CryptoStream(sourceFileStream, aesTransform, CryptoStreamMode.Read);
        using var targetFileStream = new FileStream(targetFilePath, FileMode.Create);
        var iRa = salt;
        int iRead;
        do
        {
            iRead = cryptoStream.Read(iRa, 0, salt.Length);
            targetFileStream.Write(iRa, 0, iRead);
        }
        while (iRead > 0);
    }

    /// <summary>
    /// Overrides of CreateMagicBytes must return exactly this many bytes, or GetMagicBytes throws.
    /// </summary>
    protected virtual int MagicSize => 16;

    protected byte[] GetMagicBytes()
    {
        if (_magicBytes == null)
        {
            _magicBytes = CreateMagicBytes();
            if (_magicBytes == null || _magicBytes.Length != MagicSize)
            {
                throw new Exception("Wrong magic size.");
            }
        }
        var copy = (byte[])_magicBytes.Clone();

        return copy;
    }

    /// <summary>
    /// Sets every third index to 79, then overwrites indexes 0 to 7; with size 16, indexes 9, 12
    /// and 15 keep 79 and the rest stay zero. Any size below 8 throws on index access.
    /// </summary>
    protected virtual byte[] CreateMagicBytes()
    {
        var ret = new byte[MagicSize];
        for (var i = 0; i < ret.Length; i += 3)
        {
            ret[i] = 79;
        }

        ret[0] = 121;
        ret[1] = 110;
        ret[2] = 110;
        ret[3] = 111;
        ret[4] = 116;
        ret[5] = 101;
        ret[6] = 99;
        ret[7] = 104;
        return ret;
    }

    protected bool IsMagicOk(byte[] actualMagic)
    {
        var ok = true;
        var fileMagic = GetMagicBytes();
        // A length mismatch yields false; otherwise the first differing byte returns false at
        // once.
        if(fileMagic.Length != actualMagic.Length)
        {
            ok = false;
        }
        else
        {
            for (var i = 0; i < fileMagic.Length; i++)
            {
                if(fileMagic[i] != actualMagic[i])
                {
                    return false;
                }
            }
        }
        return ok;
    }

    protected static byte[] GetBytes(string str)
    {
        return System.Text.Encoding.UTF8.GetBytes(str);
    }

    /// <summary>
    /// Each key byte is (i + password byte at i modulo password length) % 256. With the default
    /// 256-bit AES key, size is 32; for password "ab" (97, 98) the key starts 97, 99, 99, 101. An
    /// empty password would divide by zero, which the public methods prevent by rejecting it first.
    /// </summary>
    protected virtual byte[] GetKey(SymmetricAlgorithm algorythm, string password)
    {
        var size = algorythm.KeySize / 8;
        var key = new byte[size];
        var pass = GetBytes(password);
        for (var i = 0; i < key.Length; i++)
        {
            var p = pass[i % pass.Length];
            key[i] = (byte)((i + p) % 256);
        }
        return key;
    }

    /// <summary>
    /// Lazily creates one shared instance on first access.
    /// </summary>
    public static Encryption Instance
    {
        get
        {
            _instance ??= new Encryption();
            return _instance;
        }
    }
}
