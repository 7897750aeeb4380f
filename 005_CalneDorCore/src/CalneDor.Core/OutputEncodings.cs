namespace CalneDor.Core
{
  public enum OutputEncodings : short
  {
    UTF7 = -128,
    UTF8BOM = 0,
    UTF8 = 1,
    UTF16LittleEndianBOM = 128,
    UTF16LittleEndian = 129,
    UTF16BigEndianBOM = 130,
    UTF16BigEndian = 131,

    Unicode = UTF16LittleEndianBOM,

    UTF32LittleEndianBOM = 256,
    UTF32LittleEndian = 257,
    UTF32BigEndianBOM = 258,
    UTF32BigEndian = 259
  }
}
