/*
 * Writes an OutputOperation's text content to disk at its path. It first turns backslashes into
 * the platform separator, then creates any missing parent directory, and picks the text encoding
 * from the requested OutputEncodings value. A path that ends in a separator only gets its
 * directory created, and no file is written. All the work is synchronous, and a completed task is
 * returned.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using CalneDor.Core;

namespace CalneDor.CodeGen.OutputWriters
{
    public class FileOutputWriter : IOutputWriter
    {
        public Task WriteOutputAsync(OutputOperation outputOperation)
        {
            // On Linux "gen\src\" becomes "gen/src/", so the directory and separator checks below
            // accept either style of input.
            string outputPath = outputOperation.OutputPath.Replace('\\', Path.DirectorySeparatorChar);
            string outputDirectory = Path.GetDirectoryName(outputPath);
            // GetDirectoryName gives an empty string for a bare name such as "a.cs", so nothing is
            // created. For "gen/src/" it gives "gen/src", which is why a folder path has its
            // directory created before the early return.
            if (!string.IsNullOrEmpty(outputDirectory) && !Directory.Exists(outputDirectory))
            {
                Directory.CreateDirectory(outputDirectory);
            }

            if (Path.EndsInDirectorySeparator(outputPath))
            {
                return Task.CompletedTask;  // a folder: there is no file to write
            }

            Encoding fileEncoding = GetRequestedEncoding(outputOperation.OutputEncoding);

            // Replaces any existing file at this path.
            File.WriteAllText(outputPath, outputOperation.Content, fileEncoding);


            return Task.CompletedTask;
        }


        /// <summary>
        /// Unknown falls back to UTF-8 without a byte order mark; any value not listed here throws.
        /// </summary>
        private Encoding GetRequestedEncoding(OutputEncodings outputEncoding)
        {
            switch (outputEncoding)
            {
                case OutputEncodings.Unknown:
                case OutputEncodings.UTF8:
                    return new UTF8Encoding(false);

                case OutputEncodings.UTF8_WithBOM:
                    return new UTF8Encoding(true);

                case OutputEncodings.UTF16_BigEndian:
                    return new UnicodeEncoding(true, false);
                case OutputEncodings.UTF16_BigEndian_WithBOM:
                    return new UnicodeEncoding(true, true);
                case OutputEncodings.UTF16_LittleEndian:
                    return new UnicodeEncoding(false, false);
                case OutputEncodings.UTF16_LittleEndian_WithBOM:
                    return new UnicodeEncoding(false, true);

                case OutputEncodings.UTF7:
                    return Encoding.UTF7;

                case OutputEncodings.UTF32_BigEndian:
                    return new UTF32Encoding(true, false);
                case OutputEncodings.UTF32_BigEndian_WithBOM:
                    return new UTF32Encoding(true, true);
                case OutputEncodings.UTF32_LittleEndian:
                    return new UTF32Encoding(false, false);
                case OutputEncodings.UTF32_LittleEndian_WithBOM:
                    return new UTF32Encoding(false, true);
            }


            throw new ArgumentOutOfRangeException(nameof(outputEncoding), $"Logic error: requested encoding not recognised: '{outputEncoding}'");
        }
    }
}
