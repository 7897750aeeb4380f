/*
 * Output encoding code strings: twelve constants holding eleven distinct values, because Unicode
 * aliases another constant.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  public static class OutputEncodingCodes
  {
    public const string UTF7 = "UTF7";
    public const string UTF8BOM = "UTF8BOM";
    public const string UTF8 = "UTF8";
    public const string UTF16LittleEndianBOM = "UTF16LittleEndianBOM";
    public const string UTF16LittleEndian = "UTF16LittleEndian";
    public const string UTF16BigEndianBOM = "UTF16BigEndianBOM";
    public const string UTF16BigEndian = "UTF16BigEndian";
    /// <summary>
    /// Alias of UTF16LittleEndianBOM, which is also ArtefactTemplateDefinition's default
    /// OutputEncodingCode; comparing codes by string treats the two as one.
    /// </summary>
    public const string Unicode = OutputEncodingCodes.UTF16LittleEndianBOM;
    public const string UTF32LittleEndianBOM = "UTF32LittleEndianBOM";
    public const string UTF32LittleEndian = "UTF32LittleEndian";
    public const string UTF32BigEndianBOM = "UTF32BigEndianBOM";
    public const string UTF32BigEndian = "UTF32BigEndian";
  }
}
