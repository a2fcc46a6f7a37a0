/*
 * Builds an Amazon SimpleDB client from a semicolon-separated connection string of key=value
 * pairs. Keys are matched exactly, including case and spaces, and unknown keys or empty segments
 * are ignored. The two keys are passed to the client as found, so either may be null.
 */
using System;

using Amazon.SimpleDB;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  internal static class AmazonSimpleDBConnectionFactory
  {
    public static AmazonSimpleDB CreateService(string connectionString)
    {
      string accessKey = null;
      string secretAccessKey = null;
      string url = null;
      string signatureVersion = null;
      string signatureMethod = null;

      string[] pairs = connectionString.Split(';');

      foreach (string pair in pairs)
      {
        // Splits only at the first '=', so a value such as a secret key may itself contain '='.
        string[] parts = pair.Split(new[] { '=' }, 2);
        switch (parts[0])
        {
          case "Access Key":
            accessKey = parts[1];
            break;
          case "Secret Access Key":
            secretAccessKey = parts[1];
            break;
          case "Url":
            url = parts[1];
            break;
          case "Signature Version":
            signatureVersion = parts[1];
            break;
          case "Signature Method":
            signatureMethod = parts[1];
            break;
        }
      }

      // Url and signature settings replace the config defaults only when non-empty, so "Url="
      // keeps the default endpoint.
      AmazonSimpleDBConfig config = new AmazonSimpleDBConfig();
      if (!string.IsNullOrEmpty(url))
        config.ServiceURL = url;
      if (!string.IsNullOrEmpty(signatureVersion))
        config.SignatureVersion = signatureVersion;
      if (!string.IsNullOrEmpty(signatureMethod))
        config.SignatureMethod = signatureMethod;

      return new AmazonSimpleDBClient(accessKey, secretAccessKey, config);
    }
  }
}
