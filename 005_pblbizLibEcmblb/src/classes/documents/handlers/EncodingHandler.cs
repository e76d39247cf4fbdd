/*
 * Maps a case-insensitive encoding name to a System.Text.Encoding, falling back to
 * Encoding.Default when the name is null or is not one of the seven recognised values.
 */
using System;
using System.Text;

namespace pbl_bizLibEcm_blb.classes.documents.handlers {
    public static class EncodingHandler {
        public static Encoding GetEncoding(string aEncodingStringValue)
        {
            Encoding returnValue = Encoding.Default;

            if (aEncodingStringValue != null)
            {
                // Names are lowercased before matching, so "UTF8" and "utf8" both give UTF-8,
                // while a spelling such as "utf-8" matches no case and keeps the default.
                switch (aEncodingStringValue.ToLower())
                {
                    case "utf8":
                        returnValue = Encoding.UTF8;
                        break;
                    case "ascii":
                        returnValue = Encoding.ASCII;
                        break;
                    case "unicode":
                        returnValue = Encoding.Unicode;
                        break;
                    case "utf7":
                        returnValue = Encoding.UTF7;
                        break;
                    case "bigendianunicode":
                        returnValue = Encoding.BigEndianUnicode;
                        break;
                    case "utf32":
                        returnValue = Encoding.UTF32;
                        break;
                    case "ansi":
                        returnValue = Encoding.Latin1;
                        break;
                }
            }

            return returnValue;
        }
    }
}
