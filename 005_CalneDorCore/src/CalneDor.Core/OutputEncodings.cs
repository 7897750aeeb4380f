/*
 * Numbers output encodings by family: UTF-8 at 0–1, UTF-16 at 128–131 and UTF-32 at 256–259, with
 * UTF7 and Unknown negative. The underscored names and Unicode are aliases.
 */
namespace CalneDor.Core
{
  public enum OutputEncodings : short
  {
    UTF7 = -128,
    UTF8BOM = 0,
    UTF8 = 1,
    /// <summary>
    /// In each family the even value is the BOM form and the following odd value omits the BOM, for
    /// example 130 and 131.
    /// </summary>
    UTF16LittleEndianBOM = 128,
    UTF16LittleEndian = 129,
    UTF16BigEndianBOM = 130,
    UTF16BigEndian = 131,

    Unicode = UTF16LittleEndianBOM,

    UTF32LittleEndianBOM = 256,
    UTF32LittleEndian = 257,
    UTF32BigEndianBOM = 258,
    UTF32BigEndian = 259,

    Unknown = -1,
    UTF8_WithBOM = UTF8BOM,
    UTF16_LittleEndian_WithBOM = UTF16LittleEndianBOM,
    UTF16_LittleEndian = UTF16LittleEndian,
    UTF16_BigEndian_WithBOM = UTF16BigEndianBOM,
    UTF16_BigEndian = UTF16BigEndian,
    UTF32_LittleEndian_WithBOM = UTF32LittleEndianBOM,
    UTF32_LittleEndian = UTF32LittleEndian,
    UTF32_BigEndian_WithBOM = UTF32BigEndianBOM,
    UTF32_BigEndian = UTF32BigEndian
  }
}
