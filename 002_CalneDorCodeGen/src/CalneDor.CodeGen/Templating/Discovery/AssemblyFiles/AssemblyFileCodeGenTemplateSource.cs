/*
 * Serves template category, helper type, template and set definitions read from a .dll on disk.
 * The file is found from the template source info: its SourcePath, or the application base
 * directory when that is blank, joined with SourceSubPath plus ".dll". LoadDefinitionsAsync loads
 * the assembly and fills five lists by handing reflection discoverers over it to definition
 * builders, and the Get methods then return those lists. Until LoadDefinitionsAsync has run, every
 * Get method returns null, so callers must load first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;
using Microsoft.Extensions.Logging;


namespace CalneDor.CodeGen.Templating.Discovery.AssemblyFiles
{
    [Serializable]
    public class AssemblyFileCodeGenTemplateSource : ICodeGenTemplateSource, IArtefactTemplateSource, IArtefactSetTemplateSource
    {
        // required dependencies
        private readonly ILogger _logger;
        /// <summary>
        /// Supplies the id, code and file location. It is read again on every path lookup, so the
        /// resolved path is never stored.
        /// </summary>
        private readonly CodeGenTemplateSourceInfo _templateSourceInfo;


        // aggregate/child objects
        IReadOnlyList<ArtefactTemplateCategoryDefinition> _artefactTemplateCategoryDefinitions;
        IReadOnlyList<ArtefactTemplateHelperTypeDefinition> _artefactTemplateHelperTypeDefinitions;
        IReadOnlyList<ArtefactTemplateDefinition> _artefactTemplateDefinitions;

        IReadOnlyList<ArtefactSetTemplateCategoryDefinition> _artefactSetTemplateCategoryDefinitions;
        IReadOnlyList<ArtefactSetTemplateDefinition> _artefactSetTemplateDefinitions;


        // constructors
        public AssemblyFileCodeGenTemplateSource(ILogger logger, CodeGenTemplateSourceInfo templateSourceInfo)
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
        /// Returns the file's LastWriteTime in local time, or DateTime.MinValue when the file is
        /// absent, so a missing source compares as older than any real one.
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
        /// No preparation is needed; only Exists, GetSourceLastModifiedAtAsync and
        /// LoadDefinitionsAsync touch the file.
        /// </summary>
        public Task InitialiseAsync()
        {
            return Task.CompletedTask;
        }

        public Task LoadDefinitionsAsync()
        {
            string filePathAndName = GetSourceFilePathAndName();

            // A missing file yields empty, non-null lists, so callers can enumerate the results
            // without a null check.
            if (!File.Exists(filePathAndName))
            {
                _artefactTemplateCategoryDefinitions = new List<ArtefactTemplateCategoryDefinition>(0);
                _artefactTemplateHelperTypeDefinitions = new List<ArtefactTemplateHelperTypeDefinition>(0);
                _artefactTemplateDefinitions = new List<ArtefactTemplateDefinition>(0);

                _artefactSetTemplateCategoryDefinitions = new List<ArtefactSetTemplateCategoryDefinition>(0);
                _artefactSetTemplateDefinitions = new List<ArtefactSetTemplateDefinition>(0);


                return Task.CompletedTask;
            }


            // Loads the assembly into the running process. Calling this method again runs LoadFrom
            // again and rebuilds all five lists.
            var fileAssembly = Assembly.LoadFrom(filePathAndName);


            // Each builder gets its own discoverer over the same loaded assembly; only the two
            // category builders also receive the logger.
            var templateCategoryBuilder = new ArtefactTemplateCategoryDefinitionBuilder(_logger, new ArtefactTemplateCategoryFactoryDiscoverer(fileAssembly));
            var setTemplateCategoryBuilder = new ArtefactSetTemplateCategoryDefinitionBuilder(_logger, new ArtefactSetTemplateCategoryFactoryDiscoverer(fileAssembly));
            var templateHelperTypeBuilder = new ArtefactTemplateHelperTypeDefinitionBuilder(new ArtefactTemplateHelperTypeFactoryDiscoverer(fileAssembly));
            var templateBuilder = new ArtefactTemplateDefinitionBuilder(new ArtefactTemplateFactoryDiscoverer(fileAssembly));


            var setTemplateBuilder = new ArtefactSetTemplateDefinitionBuilder(new ArtefactSetTemplateFactoryDiscoverer(fileAssembly));



            _artefactTemplateCategoryDefinitions = templateCategoryBuilder.GetCategoryDefinitions();
            _artefactTemplateHelperTypeDefinitions = templateHelperTypeBuilder.GetArtefactTemplateDefinitions();
            _artefactTemplateDefinitions = templateBuilder.GetArtefactTemplateDefinitions();

            _artefactSetTemplateCategoryDefinitions = setTemplateCategoryBuilder.GetCategoryDefinitions();
            _artefactSetTemplateDefinitions = setTemplateBuilder.GetArtefactSetTemplateDefinitions();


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
        /// With a blank SourcePath and SourceSubPath "Templates/Std", this gives
        /// BaseDirectory/Templates/Std.dll. A rooted SourceSubPath replaces the base entirely under
        /// Path.Combine, and a null SourceSubPath still gives ".dll".
        /// </summary>
        private string GetSourceFilePathAndName()
        {
            string path = _templateSourceInfo.SourcePath;

            if (string.IsNullOrWhiteSpace(path))
            {
                path = AppDomain.CurrentDomain.BaseDirectory;
            }

            path = Path.Combine(path, _templateSourceInfo.SourceSubPath + ".dll");

            return path;
        }
    }
}
