using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using Csla;
using CalneDor.Core.Templating;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{

    /// <summary>
    /// This is a generated base class of <see cref="ArtefactPropertyEdits"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is child of <see cref="ArtefactEdit"/> object.<br/>
    /// The items of the collection are <see cref="ArtefactPropertyEdit"/> objects.
    /// </remarks>
    [Serializable]
    public class ArtefactPropertyEdits : BusinessListBase<ArtefactPropertyEdits, ArtefactPropertyEdit>
    {
        /// <summary>
        /// Private constructor; instances are created through the data portal.
        /// </summary>
        private ArtefactPropertyEdits() { 
            // Prevent direct creation
        }

        [CreateChild]
        private void DataPortal_CreateChild(ArtefactEdit parent, ArtefactTemplateEdit template)
        {
            CreateObjects(parent, template);
        }

        /// <summary>
        /// Loads a <see cref="ArtefactPropertyEdits"/> collection.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChild(int artefactId, [Inject] IArtefactPropertyRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var result = await repository.FetchListAsync(artefactId);
            await LoadObjectsAsync(result);
        }

        private void CreateObjects(ArtefactEdit parent, ArtefactTemplateEdit template)
        {
            bool raiseEvents = this.RaiseListChangedEvents;
            this.RaiseListChangedEvents = false;
            foreach (var item in template.ArtefactTemplateProperties)
            {
                if (item.IsActive)
                {
                    Add(DataPortal.CreateChild<ArtefactPropertyEdit>(parent, item));
                }
            }
            this.RaiseListChangedEvents = raiseEvents;
        }

        private async Task LoadObjectsAsync(IList<ArtefactPropertyDTO> items)
        {
            var raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (var item in items)
            {
                var child = await DataPortal.FetchChildAsync<ArtefactPropertyEdit>(item);
                Add(child);
            }
            RaiseListChangedEvents = raiseEvents;
        }
    }
}
