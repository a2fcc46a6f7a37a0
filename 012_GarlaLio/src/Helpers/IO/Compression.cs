/*
 * Compresses and decompresses files, byte arrays, UTF-8 strings and XML-serialized objects with
 * GZip. The string and object methods turn their input into bytes and then call CompressBytes or
 * DecompressBytes, so those two hold the GZip handling for everything except files. The file
 * methods copy through a 4096-byte buffer. A null input makes the byte and string methods throw,
 * while the object methods return null.
 */
using System;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace GarlaLio.Helpers.IO {
    public static class Compression {
        public static void Compress(string sourceFilePath, string targetFilePath) {
            if (string.IsNullOrWhiteSpace(sourceFilePath))
                throw new ArgumentNullException(LocalizedText.SourceFilepathIsEmpty);
            if (string.IsNullOrWhiteSpace(targetFilePath))
                throw new ArgumentNullException(LocalizedText.TargetFilepathIsEmpty);
            // The target is opened with FileMode.Create before the source is read, so the same
            // path would truncate the source first; the comparison ignores case.
            if (string.Compare(sourceFilePath, targetFilePath, true) == 0)
                throw new ArgumentException(LocalizedText.SourceAndTargetFilenamesAreSame);

            //chunky up the IO..
            int chunkSize = 4096; // 1024 * 4;
            var _data = new byte[chunkSize];

            using var _compressedFile = new FileStream(targetFilePath, FileMode.Create);
            // With leaveOpen set, disposing the GZip stream does not close the file. Using
            // declarations are disposed in reverse order, so the GZip stream writes its closing
            // data before the file is closed.
            using var _zipStream = new GZipStream(_compressedFile, CompressionMode.Compress, true);
            using FileStream _sourceFile = new FileStream(sourceFilePath, FileMode.Open);
            int _count;
            do {
                // A 10,000-byte source is read as 4096, 4096, 1808 and then 0 bytes; the final
                // zero-length write does nothing and ends the loop.
                _count = _sourceFile.Read(_data, 0, chunkSize);
                _zipStream.Write(_data, 0, _count);
            } while (_count > 0);
        }

        public static void Decompress(string sourceFilePath, string targetFilePath) {
            if (string.IsNullOrWhiteSpace(sourceFilePath))
                throw new ArgumentNullException(LocalizedText.SourceFilepathIsEmpty);
            if (string.IsNullOrWhiteSpace(targetFilePath))
                throw new ArgumentNullException(LocalizedText.TargetFilepathIsEmpty);
            if (string.Compare(sourceFilePath, targetFilePath, true) == 0)
                throw new ArgumentException(LocalizedText.SourceAndTargetFilenamesAreSame);

            //chunky up the IO..
            int chunkSize = 4096; // 1024 * 4;
            var _data = new byte[chunkSize];
            using FileStream _fileToDecompress = new FileStream(targetFilePath, FileMode.Create);
            using FileStream _fileToCompress = new FileStream(sourceFilePath, FileMode.Open);
            // Reading this stream gives uncompressed bytes; Read returns 0 only at the end of the
            // GZip data.
            using var _zipStream = new GZipStream(_fileToCompress, CompressionMode.Decompress, true);
            int _count;
            do {
                _count = _zipStream.Read(_data, 0, chunkSize);
                _fileToDecompress.Write(_data, 0, _count);
            } while (_count > 0);
        }

        public static byte[] CompressBytes(byte[] sourceUncompressedData) {
            if (sourceUncompressedData is null)
                throw new ArgumentNullException("sourceUncompressedData");
            byte[] _return = null;
            using var _inputStream = new MemoryStream();
            // The block disposes the GZip stream before ToArray, so its final compressed bytes are
            // already in the memory stream; leaveOpen keeps that stream readable afterwards.
            using (var _zipStream = new GZipStream(_inputStream, CompressionMode.Compress, true))
                _zipStream.Write(sourceUncompressedData, 0, sourceUncompressedData.Length);
            _return = _inputStream.ToArray();
            return _return;
        }

        public static byte[] DecompressBytes(byte[] sourceCompressedData) {
            if (sourceCompressedData is null)
                throw new ArgumentNullException("sourceCompressedData");
            byte[] _return = null;
            int bufferSize = 4096; // 1024 * 4;
            var _buffer = new byte[bufferSize];
            using var _resultStream = new MemoryStream();
            using (var _memStream = new MemoryStream(sourceCompressedData)) {
                using var _zipStream = new GZipStream(_memStream, CompressionMode.Decompress, true);
                int _count;
                do {
                    // Reads until the GZip data ends; a Read may return fewer than 4096 bytes
                    // before the end.
                    _count = _zipStream.Read(_buffer, 0, bufferSize);
                    _resultStream.Write(_buffer, 0, _count);
                } while (_count > 0);
            }
            _return = _resultStream.ToArray();
            return _return;
        }

        public static byte[] CompressString(string uncompressedString) {
            if (uncompressedString is null)
                throw new ArgumentNullException("uncompressedString");
            byte[] _stringBytesToCompress = Encoding.UTF8.GetBytes(uncompressedString);
            return CompressBytes(_stringBytesToCompress);
        }

        public static string DecompressString(byte[] compressedData) {
            string _return = string.Empty;
            // Null input makes DecompressBytes throw, and empty uncompressed data gives an empty
            // string.
            byte[] _uncompressedBytes = DecompressBytes(compressedData);
            if (_uncompressedBytes != null)
                _return = Encoding.UTF8.GetString(_uncompressedBytes);
            return _return;
        }

        public static byte[] CompressObject(object obj) {
            byte[] _return = null;
            if (obj != null) {
                byte[] _uncompressedBytes = null;
                // The serializer uses the object's runtime type, so DecompressObject must be given
                // that same type to read the data back.
                var _serializer = new XmlSerializer(obj.GetType());
                using (var _inputStream = new MemoryStream()) {
                    _serializer.Serialize(_inputStream, obj);
                    _uncompressedBytes = _inputStream.ToArray();
                }
                _return = CompressBytes(_uncompressedBytes);
            }
            return _return;
        }

        public static object DecompressObject(Type targetObjectType, byte[] sourceCompressedData) {
            object _return = null;
            if (targetObjectType != null) {
                if (sourceCompressedData != null) {
                    // Invalid GZip data throws here, before any deserialization is attempted.
                    var _uncompressedBytes = DecompressBytes(sourceCompressedData);
                    var _serializer = new XmlSerializer(targetObjectType);
                    using var _memStream = new MemoryStream(_uncompressedBytes);
                    _return = _serializer.Deserialize(_memStream);
                }
            }

            return _return;
        }

        public static T DecompressObject<T>(byte[] sourceCompressedData) {
            object _deserialized = DecompressObject(typeof(T), sourceCompressedData);
            // A null result, from null data or a null type, fails the type test and gives
            // default(T), for example 0 for int.
            if (_deserialized is T) {
                return (T)_deserialized;
            } else {
                return default(T);
            }
        }

    }
}
