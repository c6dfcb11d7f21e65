/*
 * Turns text into the Base64 of its GZip-compressed UTF-8 bytes, and turns such text back.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace ObteDor.LanveVel.Contracts.Utility
{
    /// <summary>
    /// Text as the Base64 of the GZip of its UTF-8 bytes, and back.
    /// </summary>
    public static class StringCompressor
    {
        public static string CompressString(string text)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                // The GZip stream is disposed before the buffer is read, so its last block and
                // trailer are flushed into output; reading inside the inner using would give
                // incomplete data.
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string DecompressString(string compressedText)
        {
            // Text that is not valid Base64 throws from Convert before any decompression starts.
            using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(compressedText)), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
