using System.IO;

namespace GarlaLio.DataBackup
{
    /// <summary>
    /// Writes and reads the .zap archive: the file is gzip-compressed, then encrypted with the
    /// archive password.
    /// </summary>
    public class FileArchiver
    {
        /// <summary>
        /// The intermediate gzip file is named after the target plus ".gz", so it sits beside the
        /// finished archive.
        /// </summary>
        public void CompressFile(string sourceFilePath, string targetFilePath, string password)
        {
            string compressedPath = targetFilePath + ".gz";
            try
            {
                Compression.Compress(sourceFilePath, compressedPath);
                Encryption.Instance.EncryptFile(compressedPath, targetFilePath, password);
            }
            finally
            {
                // Runs even when compression or encryption throws, so the unencrypted intermediate
                // is not left next to the target.
                File.Delete(compressedPath);
            }
        }

        public void DecompressFile(string sourceFilePath, string targetFilePath, string password)
        {
            string compressedPath = targetFilePath + ".gz";
            try
            {
                // Reverse order of CompressFile: decrypt into the intermediate file first, then
                // decompress that into the target.
                Encryption.Instance.DecryptFile(sourceFilePath, compressedPath, password);
                Compression.Decompress(compressedPath, targetFilePath);
            }
            finally
            {
                File.Delete(compressedPath);
            }
        }
    }
}
