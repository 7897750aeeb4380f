/*
 * Internal contract for rule data that names its root element and carries enforcement and
 * deserialisation flags.
 */
namespace CalneDor.Core.Design.Rules.CustomProperties
{
  internal interface IRuleData
  {
    bool MustBeEnforced { get; set; }
    bool SkipFullDeserialisation { get; }
    string RootElementName { get; }
  }
}
