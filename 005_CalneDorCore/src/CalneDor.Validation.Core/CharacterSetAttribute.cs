using System.ComponentModel.DataAnnotations;

namespace CalneDor.Validation.Core
{
    /// <summary>
    /// Validates that text uses only the characters of the named character set.
    /// An empty value is valid; presence is the concern of <see cref="RequiredAttribute"/>.
    /// </summary>
    public class CharacterSetAttribute : ValidationAttribute
    {
        public CharacterSetAttribute(string characterSetName)
            : base("{0} contains characters that are not allowed.")
        {
            CharacterSetName = characterSetName;
        }

        public string CharacterSetName { get; }

        public override bool IsValid(object value)
        {
            if (value is not string text)
            {
                return true;
            }

            return CharacterSetHelper.IsValid(text, CharacterSetName);
        }
    }
}
