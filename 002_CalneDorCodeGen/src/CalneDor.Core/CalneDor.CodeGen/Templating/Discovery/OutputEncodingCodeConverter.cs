/*
 * Translates between the fixed text codes for output encodings and the OutputEncodings enum, in
 * both directions. The two switches use the same eleven spellings, so converting a member to its
 * code and back gives the same member. Any input outside those pairs throws
 * ArgumentOutOfRangeException instead of falling back to a default.
 */
using System;
using CalneDor.Core;

namespace CalneDor.CodeGen.Templating.Discovery
{
    internal static class OutputEncodingCodeConverter
    {
        /// <summary>
        /// Matching is exact and case-sensitive. "UTF16BigEndianBOM" gives
        /// OutputEncodings.UTF16BigEndianBOM, while "utf8", "UTF-8" or a null code all reach the
        /// default branch and throw.
        /// </summary>
        public static OutputEncodings ToOutputEncoding(string outputEncodingCode)
        {
            switch (outputEncodingCode)
            {
                case "UTF7":
                    return OutputEncodings.UTF7;
                case "UTF8":
                    return OutputEncodings.UTF8;
                case "UTF8BOM":
                    return OutputEncodings.UTF8BOM;
                case "UTF16LittleEndianBOM":
                    return OutputEncodings.UTF16LittleEndianBOM;
                case "UTF16LittleEndian":
                    return OutputEncodings.UTF16LittleEndian;
                case "UTF16BigEndianBOM":
                    return OutputEncodings.UTF16BigEndianBOM;
                case "UTF16BigEndian":
                    return OutputEncodings.UTF16BigEndian;
                case "UTF32LittleEndianBOM":
                    return OutputEncodings.UTF32LittleEndianBOM;
                case "UTF32LittleEndian":
                    return OutputEncodings.UTF32LittleEndian;
                case "UTF32BigEndianBOM":
                    return OutputEncodings.UTF32BigEndianBOM;
                case "UTF32BigEndian":
                    return OutputEncodings.UTF32BigEndian;
                default:
                    throw new ArgumentOutOfRangeException("Logic error; unknown output encoding code provided!");
            }
        }

        /// <summary>
        /// Inverse of ToOutputEncoding, and each string it returns is one that method accepts. A
        /// new enum member therefore needs a case in both switches for round trips to keep working.
        /// </summary>
        public static string FromOutputEncoding(OutputEncodings outputEncoding)
        {
            switch (outputEncoding)
            {
                case OutputEncodings.UTF7:                      return "UTF7";
                case OutputEncodings.UTF8BOM:                   return "UTF8BOM";
                case OutputEncodings.UTF8:                      return "UTF8";

                case OutputEncodings.UTF16LittleEndianBOM:      return "UTF16LittleEndianBOM";
                case OutputEncodings.UTF16LittleEndian:         return "UTF16LittleEndian";
                case OutputEncodings.UTF16BigEndianBOM:         return "UTF16BigEndianBOM";
                case OutputEncodings.UTF16BigEndian:            return "UTF16BigEndian";

                case OutputEncodings.UTF32LittleEndianBOM:      return "UTF32LittleEndianBOM";
                case OutputEncodings.UTF32LittleEndian:         return "UTF32LittleEndian";
                case OutputEncodings.UTF32BigEndianBOM:         return "UTF32BigEndianBOM";
                case OutputEncodings.UTF32BigEndian:            return "UTF32BigEndian";

                // Reached by any value without a case, including integers cast to OutputEncodings
                // that name no defined member.
                default:
                    throw new ArgumentOutOfRangeException("Logic error; unknown output encoding provided!");
            }
        }
    }
}
