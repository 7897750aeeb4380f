/*
 * Builds a root collection of set property objects, one per template property row that the
 * repository returns for a set template id, and passes rule checking through to every item. The
 * static factory asks the data portal to create the list, which injects the repository, fetches
 * the DTO list and creates one child per DTO with list-changed events muted during the load. The
 * rule methods call each item's ICheckRules in turn, and GetBrokenRules merges the items' broken
 * rules into one collection.
 */
using Csla;
using Csla.Core;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design
{
    /// <summary>
    /// This is a generated base class of <see cref="ArtefactSetPropertyEdits"/> business object.
    /// </summary>
    /// <remarks>
    /// This is a root collection.<br/>
    /// The items of the collection are <see cref="ArtefactSetPropertyEdit"/> objects.
    /// </remarks>
    [Serializable]
    public class ArtefactSetPropertyEdits : BusinessListBase<ArtefactSetPropertyEdits, ArtefactSetPropertyEdit>, ICheckRules
    {


        /// <summary>
        /// Only the items in the list at the time of the call are suppressed; items added later are
        /// not.
        /// </summary>
        public void SuppressRuleChecking()
        {
            foreach (var item in this)
                ((ICheckRules)item).SuppressRuleChecking();
        }

        public void ResumeRuleChecking()
        {
            foreach (var item in this)
                ((ICheckRules)item).ResumeRuleChecking();
        }

        public void CheckRules()
        {
            foreach (var item in this)
                ((ICheckRules)item).CheckRules();
        }

        /// <summary>
        /// Items are checked one after another, each check awaited before the next one starts.
        /// </summary>
        public async Task CheckRulesAsync()
        {
            foreach (var item in this)
                await ((ICheckRules)item).CheckRulesAsync();
        }

        public Csla.Rules.BrokenRulesCollection GetBrokenRules()
        {
            // A new collection is built on each call, so an empty list yields an empty collection.
            var errors = new Csla.Rules.BrokenRulesCollection();
            foreach (var item in this)
            {
                var itemError = (ICheckRules)item;
                errors.AddRange(itemError.GetBrokenRules());
            }
            return errors;
        }

        #region Factory Methods

        /// <summary>
        /// The template id is the create criteria, which routes the data portal to
        /// DataPortal_CreateAsync below.
        /// </summary>
        public static async Task<ArtefactSetPropertyEdits> CreateArtefactSetPropertyEditsAsync(
            int artefactSetTemplateId)
        {
            return await DataPortal.CreateAsync<ArtefactSetPropertyEdits>(artefactSetTemplateId);
        }

        /// <summary>
        /// Private constructor; instances are created through the data portal.
        /// </summary>
        private ArtefactSetPropertyEdits() { }


        #endregion

        #region Data Access

        /// <summary>
        /// Creates a <see cref="ArtefactSetPropertyEdits"/> collection from the set template properties.
        /// </summary>
        [Create]
        private async Task DataPortal_CreateAsync(int artefactSetTemplateId, [Inject] IArtefactSetTemplatePropertyRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var result = await repository.FetchListAsync(artefactSetTemplateId);
            await CreateObjectsAsync(result);
        }

        private async Task CreateObjectsAsync(IList<ArtefactSetTemplatePropertyDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            // Muting stops one ListChanged notification per Add, and the saved flag is put back
            // afterwards rather than forced on.
            RaiseListChangedEvents = false;
            foreach (var item in items)
            {
                // Each child takes the DTO's DefaultValueTemplate as its starting value and checks
                // its rules when it is created.
                var child = await DataPortal.CreateChildAsync<ArtefactSetPropertyEdit>(item);
                Add(child);
            }
            RaiseListChangedEvents = raiseEvents;
        }

        #endregion
    }
}
