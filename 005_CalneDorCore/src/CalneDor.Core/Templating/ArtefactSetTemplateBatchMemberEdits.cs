/*
 * A CSLA child list of batch members. It loads either by parent id through the repository or from
 * a DTO list already at hand, such as a member's nested Children. Both paths fetch each item as a
 * member child, and that member in turn loads its own subtree.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactSetTemplateBatchMemberEdits : BusinessListBase<ArtefactSetTemplateBatchMemberEdits, ArtefactSetTemplateBatchMemberEdit>
    {
        private ArtefactSetTemplateBatchMemberEdits()
        { }

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(int parentId, [Inject] IArtefactSetTemplateBatchMemberRepository repository)
        {
            if (repository == null) { throw new ArgumentNullException(nameof(repository)); }

            // The parent id is passed to the repository as given; each returned DTO becomes one
            // member.
            var dtos = await repository.FetchListAsync(parentId);
            await LoadObjectsAsync(dtos);
        }

        [FetchChild]
        private async Task DataPortal_FetchChildAsync(System.Collections.Generic.IList<ArtefactSetTemplateBatchMemberDTO> items)
        {
            await LoadObjectsAsync(items);
        }

        private async Task LoadObjectsAsync(System.Collections.Generic.IList<ArtefactSetTemplateBatchMemberDTO> items)
        {
            // ListChanged events are switched off during the bulk add and then restored to their
            // earlier setting, not simply to true.
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (var item in items)
            {
                // Each member's fetch runs its full recursive load before it is added, so items
                // arrive in the order given with their subtrees complete.
                var child = await DataPortal.FetchChildAsync<ArtefactSetTemplateBatchMemberEdit>(item);
                Add(child);
            }
            RaiseListChangedEvents = raiseEvents;
        }
    }
}
