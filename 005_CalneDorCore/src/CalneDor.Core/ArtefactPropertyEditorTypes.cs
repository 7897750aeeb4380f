/*
 * Lists editor kinds for artefact properties, with None stored as -1, below the zero-based values.
 */
namespace CalneDor.Core
{
  public enum ArtefactPropertyEditorTypes : short
  {
    None = -1,
    TextBox = 0,
    DropDownList = 1,
    CheckBox = 20
  }
}
