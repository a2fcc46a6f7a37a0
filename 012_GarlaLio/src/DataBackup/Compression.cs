/*
 * Copies one file into a new file through a GZip stream, either compressing a source into a target
 * or decompressing a GZip source into a target. Both methods reject empty paths and two paths that
 * are equal ignoring case, then stream the data in 1024-byte chunks. The target is created or
 * overwritten before the source is opened.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace GarlaLio.DataBackup
{
	public static class Compression
	{
		public static void Compress(string sourceFilePath, string targetFilePath)
		{
			if (String.IsNullOrEmpty(sourceFilePath))
				throw new ArgumentNullException("sourceFilePath");
			if (String.IsNullOrEmpty(targetFilePath))
				throw new ArgumentNullException("targetFilePath");
			// The check compares the path strings ignoring case, so "Data.bak" and "data.BAK"
			// count as the same file.
			if (String.Compare(sourceFilePath, targetFilePath, true) == 0)
				throw new ArgumentException("source and target cannot be the same file");
			int bufferSize = 1024;
			byte[] buffer = new byte[bufferSize];
			using (FileStream targetFileStream = new FileStream(targetFilePath, FileMode.Create))
			{
				// With leaveOpen false, disposing the GZip stream also closes the target stream,
				// and the compressed data is flushed before the outer using ends.
				using (GZipStream compressor = new GZipStream(targetFileStream, CompressionMode.Compress, false))
				{
					using (FileStream sourceFileStream = new FileStream(sourceFilePath, FileMode.Open))
					{
						int bytesRead = -1;
						// Read returns 0 at the end of the source, which ends the loop; that last
						// pass writes zero bytes and changes nothing.
						do
						{
							bytesRead = sourceFileStream.Read(buffer, 0, bufferSize);
							compressor.Write(buffer, 0, bytesRead);
						}
						while (bytesRead > 0);
					}
				}
			}
		}
		public static void Decompress(string sourceFilePath, string targetFilePath)
		{
			if (String.IsNullOrEmpty(sourceFilePath))
				throw new ArgumentNullException("sourceFilePath");
			if (String.IsNullOrEmpty(targetFilePath))
				throw new ArgumentNullException("targetFilePath");
			if (String.Compare(sourceFilePath, targetFilePath, true) == 0)
				throw new ArgumentException("source and target cannot be the same file");
			int bufferSize = 1024;
			byte[] buffer = new byte[bufferSize];
			using (FileStream targetFileStream = new FileStream(targetFilePath, FileMode.Create))
			{
				using (FileStream sourceFileStream = new FileStream(sourceFilePath, FileMode.Open))
				{
					// Here the GZip stream wraps the source, so Read yields decompressed bytes
					// that are copied unchanged into the target.
					using (GZipStream compressor = new GZipStream(sourceFileStream, CompressionMode.Decompress, false))
					{
						int bytesRead = -1;
						do
						{
							bytesRead = compressor.Read(buffer, 0, bufferSize);
							targetFileStream.Write(buffer, 0, bytesRead);
						}
						while (bytesRead > 0);
					}
				}
			}
		}
	}
}
