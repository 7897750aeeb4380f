/*
 * Names the character sets as string constants, each equal to its own name. CharacterSetHelper
 * keys its tests by these values and has an entry for every one, so a validator given one of them
 * never hits the unrecognised-name exception.
 */
namespace CalneDor.Validation.Core
{
    /// <summary>
    /// The names of the character sets against which text can be validated.
    /// </summary>
    public class CharacterSetTypes
    {
        public const string LatinAlpha = "LatinAlpha";
        public const string LatinAlphanumeric = "LatinAlphanumeric";
        public const string LatinFreeText = "LatinFreeText";
        public const string LatinFreeTextMultiLine = "LatinFreeTextMultiLine";
        public const string TemplateCode = "TemplateCode";
        public const string NamingTemplate = "NamingTemplate";
        public const string XMLFragment = "XMLFragment";
        public const string FullFilePath = "FullFilePath";
        public const string DataStructureName = "DataStructureName";
        public const string ArtefactName = "ArtefactName";
        public const string FileName = "FileName";

        /// <summary>
        /// Being protected, it blocks direct instances yet lets CharacterSetHelper derive its
        /// nested type.
        /// </summary>
        protected CharacterSetTypes()
        {
        }
    }
}
