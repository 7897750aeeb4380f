/*
 * Byte values choosing when generation runs, from Never at 0 to Always at 255. The last three
 * names are aliases.
 */
namespace CalneDor.Core.Design
{
  public enum GenerationBehaviours : byte
  {
    Never = 0,
    FirstTimeOnly = 1,
    RegenerateOnce = 11,
    OnChange = 128,
    Always = 255,

    OnlyOnce = FirstTimeOnly,
    AfterEachChange = OnChange,
    AlwaysGenerate = Always
  }
}
