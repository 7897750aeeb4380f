/*
 * Copies the three identifying fields of a helper type definition onto an editable helper type
 * record and returns a completed task. CodeGenTemplateSourceId is not set here, so callers that
 * create new records must set it themselves.
 */
using System.Threading.Tasks;

using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class ArtefactTemplateHelperTypeDefinitionApplicator
    {
        public Task ApplyHelperTypeDefinitionAsync(ArtefactTemplateHelperTypeDefinition helperTypeDefinition, ArtefactTemplateHelperTypeEdit helperType)
        {
            helperType.ArtefactTemplateHelperTypeCode = helperTypeDefinition.ArtefactTemplateHelperTypeCode;
            helperType.ArtefactTemplateHelperTypeKnownAsName = helperTypeDefinition.ArtefactTemplateHelperTypeKnownAsName;
            helperType.ArtefactTemplateHelperTypeFullTypeName = helperTypeDefinition.ArtefactTemplateHelperTypeFullTypeName;

            return Task.CompletedTask;
        }
    }
}
