/*
 * Serves template category, template and set definitions read from a file on disk. The file is
 * found as SourcePath, or the application base directory when that is blank, joined with
 * SourceSubPath, with no extension added. LoadDefinitionsAsync runs once per instance: it fills
 * the lists by giving each definition builder a discoverer built from the file path, then sets a
 * flag so later calls return at once. Helper-type definitions are always an empty list here. The
 * Get methods return null until the load has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;
using Microsoft.Extensions.Logging;


namespace CalneDor.CodeGen.Templating.Discovery.ZipFiles
{
    [Serializable]
    public class ZipFileCodeGenTemplateSource : ICodeGenTemplateSource, IArtefactTemplateSource, IArtefactSetTemplateSource
    {
        // required dependencies
        private readonly ILogger _logger;
        /// <summary>
        /// Provides the id, code and location; the path is derived from it again on each lookup.
        /// </summary>
        private readonly CodeGenTemplateSourceInfo _templateSourceInfo;


        // aggregate/child objects
        private bool _isLoaded;
        IReadOnlyList<ArtefactTemplateCategoryDefinition> _artefactTemplateCategoryDefinitions;
        IReadOnlyList<ArtefactTemplateHelperTypeDefinition> _artefactTemplateHelperTypeDefinitions;
        IReadOnlyList<ArtefactTemplateDefinition> _artefactTemplateDefinitions;

        IReadOnlyList<ArtefactSetTemplateCategoryDefinition> _artefactSetTemplateCategoryDefinitions;
        IReadOnlyList<ArtefactSetTemplateDefinition> _artefactSetTemplateDefinitions;


        // constructors
        public ZipFileCodeGenTemplateSource(ILogger logger, CodeGenTemplateSourceInfo templateSourceInfo)
        {
            _logger = logger;
            _templateSourceInfo = templateSourceInfo;
        }


        // properties
        #region ICodeGenTemplateSource Implementations
        public int CodeGenTemplateSourceId => _templateSourceInfo.CodeGenTemplateSourceId;

        public string CodeGenTemplateSourceCode => _templateSourceInfo.CodeGenTemplateSourceCode;
        #endregion


        // methods
        public bool Exists() => File.Exists(GetSourceFilePathAndName());


        /// <summary>
        /// LastWriteTime is local time; DateTime.MinValue is returned for an absent file.
        /// </summary>
        public Task<DateTime> GetSourceLastModifiedAtAsync()
        {
            DateTime result = DateTime.MinValue;

            string filePathAndName = GetSourceFilePathAndName();

            if (File.Exists(filePathAndName))
            {
                var fileInfo = new FileInfo(filePathAndName);
                result = fileInfo.LastWriteTime;
            }

            return Task.FromResult(result);
        }

        /// <summary>
        /// Nothing to prepare; all file access happens in Exists, GetSourceLastModifiedAtAsync and
        /// LoadDefinitionsAsync.
        /// </summary>
        public Task InitialiseAsync()
        {
            return Task.CompletedTask;
        }

        public Task LoadDefinitionsAsync()
        {
            // Once _isLoaded is set, later calls keep the first results, even if the file is later
            // created, replaced or removed.
            if (_isLoaded)
                return Task.CompletedTask;

            // A missing file still counts as loaded, with every list empty rather than null.
            if (!Exists())
            {
                _artefactTemplateCategoryDefinitions = new List<ArtefactTemplateCategoryDefinition>();
                _artefactTemplateHelperTypeDefinitions = new List<ArtefactTemplateHelperTypeDefinition>();
                _artefactTemplateDefinitions = new List<ArtefactTemplateDefinition>();

                _artefactSetTemplateCategoryDefinitions = new List<ArtefactSetTemplateCategoryDefinition>();
                _artefactSetTemplateDefinitions = new List<ArtefactSetTemplateDefinition>();


                _isLoaded = true;

                return Task.CompletedTask;
            }

            string filePathAndName = GetSourceFilePathAndName();


            // create work objects that work directly against the Zip
            var templateCategoryBuilder = new ArtefactTemplateCategoryDefinitionBuilder(_logger, new ArtefactTemplateCategoryFactoryDiscoverer(filePathAndName));

            _artefactTemplateCategoryDefinitions = templateCategoryBuilder.GetCategoryDefinitions();
            // Helper types are not read from this source; the empty list keeps the getter from
            // returning null.
            _artefactTemplateHelperTypeDefinitions = new List<ArtefactTemplateHelperTypeDefinition>();


            var artefactTemplateDefinitionBuilder = new ArtefactTemplateDefinitionBuilder(new ArtefactTemplateFactoryDiscoverer(filePathAndName));

            _artefactTemplateDefinitions = artefactTemplateDefinitionBuilder.GetArtefactTemplateDefinitions();


            var setTemplateCategoryBuilder = new ArtefactSetTemplateCategoryDefinitionBuilder(_logger, new ArtefactSetTemplateCategoryFactoryDiscoverer(filePathAndName));

            _artefactSetTemplateCategoryDefinitions = setTemplateCategoryBuilder.GetCategoryDefinitions();


            var artefactSetTemplateDefinitionBuilder = new ArtefactSetTemplateDefinitionBuilder(new ArtefactSetTemplateFactoryDiscoverer(filePathAndName));

            _artefactSetTemplateDefinitions = artefactSetTemplateDefinitionBuilder.GetArtefactSetTemplateDefinitions();


            _isLoaded = true;

            return Task.CompletedTask;
        }


        #region IArtefactTemplateSource Implementations
        public IReadOnlyList<ArtefactTemplateCategoryDefinition> GetArtefactTemplateCategories()
            => _artefactTemplateCategoryDefinitions;

        public IReadOnlyList<ArtefactTemplateDefinition> GetArtefactTemplates()
            => _artefactTemplateDefinitions;

        public IReadOnlyList<ArtefactTemplateHelperTypeDefinition> GetArtefactTemplateHelperTypes()
            => _artefactTemplateHelperTypeDefinitions;


        public IReadOnlyList<ArtefactSetTemplateCategoryDefinition> GetArtefactSetTemplateCategories()
            => _artefactSetTemplateCategoryDefinitions;

        public IReadOnlyList<ArtefactSetTemplateDefinition> GetArtefactSetTemplates()
            => _artefactSetTemplateDefinitions;
        #endregion // IArtefactTemplateSource Implementations


        /// <summary>
        /// Unlike the assembly source, no ".dll" is appended, so SourceSubPath must carry the
        /// file's full name and extension. For example, "Templates/Std.zip" under a blank
        /// SourcePath gives BaseDirectory/Templates/Std.zip.
        /// </summary>
        private string GetSourceFilePathAndName()
        {
            string path = _templateSourceInfo.SourcePath;

            if (string.IsNullOrWhiteSpace(path))
            {
                path = AppDomain.CurrentDomain.BaseDirectory;
            }

            path = Path.Combine(path, _templateSourceInfo.SourceSubPath);

            return path;
        }
    }
}
