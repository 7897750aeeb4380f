/*
 * Converts artefact type codes to ArtefactTypes values and back, accepting exactly four pairs. Any
 * other input in either direction throws ArgumentOutOfRangeException.
 */
using CalneDor.Core;

using System;

namespace CalneDor.CodeGen.Templating.Discovery
{
    internal static class ArtefactTypeCodeConverter
    {
        public static ArtefactTypes ToArtefactType(string artefactTypeCode)
        {
            // Matching is exact and case-sensitive, so "Item" or "item" falls through to the
            // exception. A null code matches no case and throws as well.
            switch ( artefactTypeCode )
            {
                case "SOLUTION": return ArtefactTypes.Solution;
                case "PROJECT": return ArtefactTypes.Project;
                case "FOLDER": return ArtefactTypes.Folder;
                case "ITEM": return ArtefactTypes.Item;
            }

            // Reached for any code outside the four cases. ArtefactTemplateDefinitionApplicator
            // calls this during apply, so an unknown code aborts that template's apply.
            throw new ArgumentOutOfRangeException( "Logic error; unknown artefact type code provided!" );
        }

        public static string FromArtefactType(ArtefactTypes artefactType)
        {
            switch ( artefactType )
            {
                case ArtefactTypes.Solution: return "SOLUTION";
                case ArtefactTypes.Project: return "PROJECT";
                case ArtefactTypes.Folder: return "FOLDER";
                case ArtefactTypes.Item: return "ITEM";
            }

            // Reached for any ArtefactTypes value not handled above, including integers cast to
            // the enum.
            throw new ArgumentOutOfRangeException( "Logic error; unknown artefact type provided!" );
        }
    }
}
