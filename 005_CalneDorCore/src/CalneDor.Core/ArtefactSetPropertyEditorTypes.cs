/*
 * Lists editor kinds for artefact set properties. TextBox, with value 0, is the only one.
 */
namespace CalneDor.Core
{
  public enum ArtefactSetPropertyEditorTypes : short
  {
    TextBox = 0
  }
}
