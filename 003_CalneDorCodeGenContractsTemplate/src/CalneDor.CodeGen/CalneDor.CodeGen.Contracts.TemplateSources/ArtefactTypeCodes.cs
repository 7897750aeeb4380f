/*
 * Artefact type code strings; ITEM is an alias of Item and holds the same value.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  public static class ArtefactTypeCodes
  {
    public const string Solution = "SOLUTION";
    public const string Project = "PROJECT";
    public const string Folder = "FOLDER";
    public const string Item = "ITEM";
    public const string ITEM = Item;
  }
}
