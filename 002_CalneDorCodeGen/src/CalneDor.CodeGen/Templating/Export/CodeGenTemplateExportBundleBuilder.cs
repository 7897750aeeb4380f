/*
 * Gathers the templates and set templates named by the export parameters into a bundle grouped by
 * category. BuildExportBundleAsync copies the path and format, initialises the four definition
 * factories, then handles plain templates and set templates in turn with the same scheme. First it
 * loads each template and notes its category id. Next it collects each such category and all its
 * ancestors into a dictionary keyed by id, and makes one bundle item per collected category with a
 * backslash-separated full name. Last it files each template under the item for its category.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.TextRetrieval;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Templating.Export
{
    internal class CodeGenTemplateExportBundleBuilder : ICodeGenTemplateExportBundleBuilder
    {
        #region Constructors

        /// <summary>
        /// The factories are kept for the builder's lifetime; each build calls InitialiseAsync on
        /// all four before converting anything.
        /// </summary>
        public CodeGenTemplateExportBundleBuilder(ArtefactTemplateDefinitionFactory artefactTemplateDefinitionFactory, ArtefactTemplateCategoryDefinitionFactory artefactTemplateCategoryDefinitionFactory,
            ArtefactSetTemplateDefinitionFactory artefactSetTemplateDefinitionFactory, ArtefactSetTemplateCategoryDefinitionFactory artefactSetTemplateCategoryDefinitionFactory)
        {
            _artefactTemplateDefinitionFactory = artefactTemplateDefinitionFactory;
            _artefactTemplateCategoryDefinitionFactory = artefactTemplateCategoryDefinitionFactory;
            _artefactSetTemplateDefinitionFactory = artefactSetTemplateDefinitionFactory;
            _artefactSetTemplateCategoryDefinitionFactory = artefactSetTemplateCategoryDefinitionFactory;
        }



        #endregion



        #region Fields

        private readonly ArtefactTemplateDefinitionFactory _artefactTemplateDefinitionFactory;

        private readonly ArtefactTemplateCategoryDefinitionFactory _artefactTemplateCategoryDefinitionFactory;

        private readonly ArtefactSetTemplateDefinitionFactory _artefactSetTemplateDefinitionFactory;

        private readonly ArtefactSetTemplateCategoryDefinitionFactory _artefactSetTemplateCategoryDefinitionFactory;

        #endregion



        #region Code Template Export Bundle Builder Members

        /// <summary>
        /// Returns the bundle with ArtefactTemplateItems and ArtefactSetTemplateItems filled; if
        /// both id lists are empty, both item lists stay empty. Any exception from loading,
        /// fetching text or converting reaches the caller, which the export manager records as a
        /// failure message.
        /// </summary>
        public async Task<CodeGenTemplateExportBundle> BuildExportBundleAsync(CodeGenTemplateExportParameters exportParameters)
        {
            CodeGenTemplateExportBundle exportBundle = new CodeGenTemplateExportBundle
            {
                ExportFilePath = exportParameters.ExportFilePath,
                ExportFormat = exportParameters.ExportFormat,
            };

            // All four factories are initialised before any edit is converted, since the append
            // steps below call their From... methods.
            await _artefactTemplateDefinitionFactory.InitialiseAsync();

            await _artefactTemplateCategoryDefinitionFactory.InitialiseAsync();

            await _artefactSetTemplateDefinitionFactory.InitialiseAsync();

            await _artefactSetTemplateCategoryDefinitionFactory.InitialiseAsync();

            // Plain templates are processed before set templates; the two passes share nothing but
            // the bundle.
            await AppendArtefactTemplateDefinitionsAsync(exportParameters, exportBundle);

            await AppendArtefactSetTemplateDefinitionsAsync(exportParameters, exportBundle);

            return exportBundle;
        }



        /// <summary>
        /// Loads each requested template in id order and pairs its definition and text with its
        /// category id, then builds the category items and files each template under its own. A
        /// duplicated id is loaded and appended twice, while its category, held in a set, is
        /// fetched only once.
        /// </summary>
        private async Task AppendArtefactTemplateDefinitionsAsync(CodeGenTemplateExportParameters exportParameters, CodeGenTemplateExportBundle exportBundle)
        {
            // Kept as a list of pairs rather than a dictionary because many templates can share
            // one category.
            List<KeyValuePair<int, ArtefactTemplateAndTextDefinition>> exportDefinitions = new List<KeyValuePair<int, ArtefactTemplateAndTextDefinition>>();

            // Distinct category ids; for example, templates in categories 7, 7 and 9 give {7, 9}.
            HashSet<int> templateCategoryIds = new HashSet<int>();

            // One retriever factory serves every template in this call.
            TemplateTextRetrieverFactory textRetrieverFactory = new TemplateTextRetrieverFactory();

            foreach (int templateId in exportParameters.ArtefactTemplateIds)
            {
                // Obtain the existing definition

                ArtefactTemplateEdit templateEdit = await Core.Templating.ArtefactTemplateEdit.GetArtefactTemplateAsync(templateId);

                // And the template text, used further down.

                ArtefactTemplateAndTextDefinition exportDefinition = await BuildArtefactTemplateAndTextDefinitionAsync(templateEdit, textRetrieverFactory);

                // Store all the data to export, and also the category id for ensuring category data is exported too.
                exportDefinitions.Add(new KeyValuePair<int, ArtefactTemplateAndTextDefinition>(templateEdit.ArtefactTemplateCategoryId, exportDefinition));

                templateCategoryIds.Add(templateEdit.ArtefactTemplateCategoryId);
            }

            // Must run before the loop below, which looks up the items created here.
            await BuildAndAppendArtefactTemplateBundleItemsAsync(exportBundle, templateCategoryIds);

            // First always finds a match here: every key in exportDefinitions was also added to
            // templateCategoryIds and so got an item, and because the items come from a dictionary
            // keyed by id, there is exactly one per category.
            foreach (var categoryIdAndTemplatePair in exportDefinitions) exportBundle.ArtefactTemplateItems.First(bi => bi.CategoryId == categoryIdAndTemplatePair.Key).ArtefactTemplates.Add(categoryIdAndTemplatePair.Value);
        }



        /// <summary>
        /// Fetches the text, then converts the edit, and keeps both in one object so the zip writer
        /// can emit the definition and the text side by side.
        /// </summary>
        private async Task<ArtefactTemplateAndTextDefinition> BuildArtefactTemplateAndTextDefinitionAsync(ArtefactTemplateEdit templateEdit, ITemplateTextRetrieverFactory textRetrieverFactory)
        {
            string templateText = await GetArtefactTemplateTextAsync(templateEdit.ArtefactTemplateId, textRetrieverFactory);

            ArtefactTemplateDefinition exportTemplateDefinition = await _artefactTemplateDefinitionFactory.FromArtefactTemplateEditAsync(templateEdit);

            return new ArtefactTemplateAndTextDefinition
            {
                TemplateText = templateText,
                TemplateDefinition = exportTemplateDefinition
            };
        }



        private async Task<string> GetArtefactTemplateTextAsync(int artefactTemplateId, ITemplateTextRetrieverFactory textRetrieverFactory)
        {
            // The inner await gets the retriever chosen for this template id; the outer await gets
            // its text.
            return await (await textRetrieverFactory.GetTemplateTextRetrieverAsync(artefactTemplateId)).RetrieveTemplateTextAsync();
        }



        /// <summary>
        /// Walks from each template's category up through its parents, fetching and converting each
        /// category only once. Every ancestor of an exported category therefore gets its own item,
        /// so the full-name lookups never miss.
        /// </summary>
        private async Task BuildAndAppendArtefactTemplateBundleItemsAsync(CodeGenTemplateExportBundle exportBundle, HashSet<int> templateCategoryIds)
        {
            Dictionary<int, CategoryContainer> categoryContainers = new Dictionary<int, CategoryContainer>(templateCategoryIds.Count);

            foreach (int templateCategoryId in templateCategoryIds)
            {
                int itemsAdded = 1;

                int id = templateCategoryId;

                // The walk stops at an id of zero or less, which is treated as having no parent.
                // For example, category 7 with parent 3, whose parent is 0, fetches 7, then 3, and
                // stops; a later category 8 with parent 3 fetches 8, finds 3 already present, and
                // breaks.
                while (id > 0 && itemsAdded > 0)
                {
                    itemsAdded = 0;

                    // An id that is already collected means its whole ancestor chain was collected
                    // earlier, so the walk can stop here.
                    if (categoryContainers.ContainsKey(id)) break;

                    // A failed fetch here ends the whole build with an exception.
                    ArtefactTemplateCategoryEdit categoryEdit = await ArtefactTemplateCategoryEdit.GetArtefactTemplateCategoryAsync(id);

                    ArtefactTemplateCategoryDefinition categoryDefinition = await _artefactTemplateCategoryDefinitionFactory.FromArtefactTemplateCategoryEditAsync(categoryEdit);

                    CategoryContainer container = new CategoryContainer
                    {
                        CategoryId = categoryEdit.ArtefactTemplateCategoryId,
                        ParentCategoryId = categoryEdit.ParentArtefactTemplateCategoryId,
                        CategoryName = NameNormaliser.NormaliseName(categoryEdit.ArtefactTemplateCategoryName),
                        CategoryDefinition = categoryDefinition
                    };

                    categoryContainers.Add(categoryEdit.ArtefactTemplateCategoryId, container);

                    // Moves one level up; a root category's parent id ends the loop.
                    id = categoryEdit.ParentArtefactTemplateCategoryId;

                    ++itemsAdded;
                }
            }

            // Runs only after every chain is complete, because full names need each ancestor's
            // container.
            await AppendArtefactTemplateBundleItemsAsync(exportBundle, categoryContainers);
        }



        /// <summary>
        /// Creates one item per collected category, including ancestors that hold no templates, in
        /// the dictionary's enumeration order. The work is synchronous and simply returns a
        /// completed task.
        /// </summary>
        private Task AppendArtefactTemplateBundleItemsAsync(CodeGenTemplateExportBundle exportBundle, Dictionary<int, CategoryContainer> categoryContainers)
        {
            foreach (int id in categoryContainers.Keys)
            {
                ArtefactTemplateCategoryDefinition categoryDefinition = categoryContainers[id].CategoryDefinition;

                ArtefactTemplateBundleItem bundleItem = new ArtefactTemplateBundleItem
                {
                    CategoryId = id,
                    ItemName = categoryContainers[id].CategoryName,
                    ItemFullName = CalculateBundleItemFullName(id, categoryContainers),
                    CategoryDefinition = categoryDefinition
                };

                exportBundle.ArtefactTemplateItems.Add(bundleItem);
            }

            return Task.CompletedTask;
        }



        /// <summary>
        /// Builds the path from the category up to the root, putting each name in front with a
        /// trailing backslash. For example, 7 'Web' under 3 'Common' under 0 gives 'Web\' and then
        /// 'Common\Web\'. The trailing separator lets the writers append a file name directly. This
        /// relies on every positive ancestor id being a key, which the collection walk ensures.
        /// </summary>
        private string CalculateBundleItemFullName(int categoryId, Dictionary<int, CategoryContainer> categoryContainers)
        {
            string fullName = string.Empty;

            int id = categoryId;

            while (id > 0)
            {
                CategoryContainer container = categoryContainers[id];

                fullName = $"{container.CategoryName}\\{fullName}";

                id = container.ParentCategoryId;
            }

            return fullName;
        }



        /// <summary>
        /// Uses the same scheme as plain templates, but set templates carry no text, so only their
        /// converted definitions are collected.
        /// </summary>
        private async Task AppendArtefactSetTemplateDefinitionsAsync(CodeGenTemplateExportParameters exportParameters, CodeGenTemplateExportBundle exportBundle)
        {
            List<KeyValuePair<int, ArtefactSetTemplateDefinition>> templateDefinitions = new List<KeyValuePair<int, ArtefactSetTemplateDefinition>>();

            HashSet<int> templateCategoryIds = new HashSet<int>();

            foreach (int templateId in exportParameters.ArtefactSetTemplateIds)
            {
                // A failed load here ends the whole build with an exception.
                ArtefactSetTemplateEdit templateEdit = await ArtefactSetTemplateEdit.GetArtefactSetTemplateEditAsync(templateId);

                ArtefactSetTemplateDefinition templateDefinition = await _artefactSetTemplateDefinitionFactory.FromArtefactSetTemplateEditAsync(templateEdit);

                templateDefinitions.Add(new KeyValuePair<int, ArtefactSetTemplateDefinition>(templateEdit.ArtefactSetTemplateCategoryId, templateDefinition));

                templateCategoryIds.Add(templateEdit.ArtefactSetTemplateCategoryId);
            }

            await BuildAndAppendArtefactSetTemplateBundleItemsAsync(exportBundle, templateCategoryIds);

            // As with plain templates, each category id here has exactly one item, so First finds
            // it.
            foreach (var categoryIdAndTemplatePair in templateDefinitions) exportBundle.ArtefactSetTemplateItems.First(bi => bi.CategoryId == categoryIdAndTemplatePair.Key).ArtefactSetTemplates.Add(categoryIdAndTemplatePair.Value);
        }



        /// <summary>
        /// Does the same upward category walk as for plain templates, but over set-template
        /// categories and with the set category factory.
        /// </summary>
        private async Task BuildAndAppendArtefactSetTemplateBundleItemsAsync(CodeGenTemplateExportBundle exportBundle, HashSet<int> templateCategoryIds)
        {
            Dictionary<int, SetCategoryContainer> categoryContainers = new Dictionary<int, SetCategoryContainer>(templateCategoryIds.Count);

            foreach (int templateCategoryId in templateCategoryIds)
            {
                int itemsAdded = 1;

                int id = templateCategoryId;

                while (id > 0 && itemsAdded > 0)
                {
                    itemsAdded = 0;

                    if (categoryContainers.ContainsKey(id)) break;

                    ArtefactSetTemplateCategoryEdit categoryEdit = await ArtefactSetTemplateCategoryEdit.GetArtefactSetTemplateCategoryAsync(id);

                    ArtefactSetTemplateCategoryDefinition categoryDefinition = await _artefactSetTemplateCategoryDefinitionFactory.FromArtefactSetTemplateCategoryEditAsync(categoryEdit);

                    SetCategoryContainer container = new SetCategoryContainer
                    {
                        CategoryId = categoryEdit.ArtefactSetTemplateCategoryId,
                        ParentCategoryId = categoryEdit.ParentArtefactSetTemplateCategoryId,
                        CategoryName = NameNormaliser.NormaliseName(categoryEdit.ArtefactSetTemplateCategoryName),
                        CategoryDefinition = categoryDefinition
                    };

                    categoryContainers.Add(categoryEdit.ArtefactSetTemplateCategoryId, container);

                    id = categoryEdit.ParentArtefactSetTemplateCategoryId;

                    ++itemsAdded;
                }
            }

            await AppendArtefactSetTemplateBundleItemsAsync(exportBundle, categoryContainers);
        }



        /// <summary>
        /// Makes one set-template item per collected category, ancestors included, with the same
        /// full-name rule.
        /// </summary>
        private Task AppendArtefactSetTemplateBundleItemsAsync(CodeGenTemplateExportBundle exportBundle, Dictionary<int, SetCategoryContainer> categoryContainers)
        {
            foreach (int id in categoryContainers.Keys)
            {
                ArtefactSetTemplateCategoryDefinition categoryDefinition = categoryContainers[id].CategoryDefinition;

                ArtefactSetTemplateBundleItem bundleItem = new ArtefactSetTemplateBundleItem
                {
                    CategoryId = id,
                    ItemName = categoryContainers[id].CategoryName,
                    ItemFullName = CalculateBundleItemFullName(id, categoryContainers),
                    CategoryDefinition = categoryDefinition
                };

                exportBundle.ArtefactSetTemplateItems.Add(bundleItem);
            }

            return Task.CompletedTask;
        }



        /// <summary>
        /// Works the same way as the full-name builder for plain categories, reading set-category
        /// containers; for example, 'Web' under 'Common' gives 'Common\Web\'.
        /// </summary>
        private string CalculateBundleItemFullName(int categoryId, Dictionary<int, SetCategoryContainer> categoryContainers)
        {
            string fullName = string.Empty;

            int id = categoryId;

            while (id > 0)
            {
                SetCategoryContainer container = categoryContainers[id];

                fullName = $"{container.CategoryName}\\{fullName}";

                id = container.ParentCategoryId;
            }

            return fullName;
        }



        #region Artefact Template

        /// <summary>
        /// Per-category data kept during collection; ParentCategoryId drives both the upward walk
        /// and the full-name building.
        /// </summary>
        private class CategoryContainer
        {
            #region Properties

            public int CategoryId { get; set; }

            public int ParentCategoryId { get; set; }

            public string CategoryName { get; set; }

            public ArtefactTemplateCategoryDefinition CategoryDefinition { get; set; }

            #endregion
        }

        #endregion



        #region Artefact Set Template

        /// <summary>
        /// Set-category counterpart of CategoryContainer, used in the same way.
        /// </summary>
        private class SetCategoryContainer
        {
            #region Properties

            public int CategoryId { get; set; }

            public int ParentCategoryId { get; set; }

            public string CategoryName { get; set; }

            public ArtefactSetTemplateCategoryDefinition CategoryDefinition { get; set; }

            #endregion
        }

        #endregion

        #endregion
    }
}
