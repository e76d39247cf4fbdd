using System.IO;
using System.Text;

namespace pbl_bizLibEcm_blb.classes.documents.files
{
    /// <summary>
    /// Tells the encoding of a text file from its byte order mark, else from whether its bytes are
    /// valid UTF-8; null when neither tells.
    /// </summary>
    public static class TextFileEncodingDetector
    {
        public static Encoding DetectTextFileEncoding(string aFilePath)
        {
            byte[] tBytes = File.ReadAllBytes(aFilePath);
            if (tBytes.Length >= 4 && tBytes[0] == 0xFF && tBytes[1] == 0xFE && tBytes[2] == 0 && tBytes[3] == 0) return Encoding.UTF32;
            if (tBytes.Length >= 3 && tBytes[0] == 0xEF && tBytes[1] == 0xBB && tBytes[2] == 0xBF) return Encoding.UTF8;
            if (tBytes.Length >= 2 && tBytes[0] == 0xFF && tBytes[1] == 0xFE) return Encoding.Unicode;
            if (tBytes.Length >= 2 && tBytes[0] == 0xFE && tBytes[1] == 0xFF) return Encoding.BigEndianUnicode;
            try
            {
                new UTF8Encoding(false, true).GetString(tBytes);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return null;
            }
        }
    }
}
