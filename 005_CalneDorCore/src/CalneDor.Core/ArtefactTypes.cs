/*
 * Numbers artefact kinds as bytes. None is 0 and Template takes the top value, 128.
 */
namespace CalneDor.Core
{
  public enum ArtefactTypes : byte
  {
    Solution = 1, 
    Project = 4,
    Folder = 16,
    Item = 64,

    None = 0,
    Template = 128
  }
}
