/*
 * Turns template text into generated output with Scriban in two steps. CompileAsync parses the
 * text and keeps the parsed template in the _template field. GenerateAsync renders that stored
 * template against a fresh global scope. The scope holds one nested object per helper type, filled
 * with that type's static members and stored under a moniker, and then the members of the
 * generation parameters themselves. CompileAsync must run before GenerateAsync on the same
 * instance, because rendering reads only the field. Exceptions raised while parsing or rendering
 * are caught and returned as error entries.
 */
using Scriban;
using Scriban.Parsing;
using Scriban.Runtime;
using CalneDor.Core.Converters;
using CalneDor.Core.Converters.CSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.CodeGen.Scriban
{
    /// <summary>
    /// Code generator that uses the Scriban templating library
    /// </summary>
    public class ScribanCodeGenerator : ICodeGenerator
    {
        /// <summary>
        /// The parsed scriban model
        /// </summary>
        private Template _template;

        /// <summary>
        /// Compiles the specified template
        /// </summary>
        /// <param name="parameters">The parameters for compilation</param>
        /// <returns>Results from the compilation</returns>
        public Task<CompilationResults> CompileAsync(CompilationParameters parameters)
        {
            // Result is set to Success only on a clean parse; after parse errors or an exception
            // it keeps whatever value a new CompilationResults starts with.
            var results = new CompilationResults();

            // Scriban reports expressions nested deeper than this limit as a parse error instead
            // of parsing them.
            var parserOptions = new ParserOptions
            {
                ExpressionDepthLimit = 1024 // raised, since some templates use deeply nested constructions
            };

            // ScriptLang.Default selects Scriban's standard syntax, where code sits inside {{ }}
            // blocks and everything else is emitted as text.
            var lexterOptions = new LexerOptions { Lang = ScriptLang.Default };

            try
            {
                // The parsed template is stored even when it has errors. If Parse throws, the
                // field keeps whatever an earlier call put there, or null.
                _template = Template.Parse(parameters.TemplateText, null, parserOptions, lexterOptions);

                // Every logged message is copied as its own entry, so a template with three
                // mistakes yields three compilation errors.
                if (_template.HasErrors)
                {
                    foreach (var error in _template.Messages)
                        results.CompilationErrors.Add(new CompilationError { ErrorText = error.Message });
                }
                else
                {
                    results.Result = CompilationOutcomes.Success;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Parse, including one from a null parameters object, go into the
                // same error list instead of propagating.
                results.CompilationErrors.Add(new CompilationError { ErrorText = ex.Message });
            }

            // Parsing is synchronous, so the results are wrapped in a completed task.
            return Task.FromResult(results);
        }

        /// <summary>
        /// Generates the resulting code
        /// </summary>
        /// <param name="parameters">The parameters to the generation call</param>
        /// <returns>The results of the code generation call</returns>
        public async Task<GenerationResults> GenerateAsync(GenerationParameters parameters)
        {
            var results = new GenerationResults();

            // Returning member.Name keeps .NET member names as written, so a property such as
            // OutputFolder is read in a template as OutputFolder rather than Scriban's default
            // snake_case output_folder.
            var templateContext = new TemplateContext
            {
                MemberRenamer = member => member.Name                 // changed from core built-in ToLowerUnderscored() EXTENSION METHOD to totally unscripty behaviour!
            };

            // A new root object on each call keeps helpers and parameters from one generation out
            // of the next.
            var rootScriptObject = new ScriptObject();

            try
            {
                // Helpers are imported before the parameters, and both go on the root, so each
                // moniker and each parameter member becomes a top-level name in the template.
                ImportHelperTypes(rootScriptObject, parameters.CustomHelperTypes);
                // Import takes its own renamer, separate from the context's MemberRenamer, so the
                // name-preserving rule is passed again here.
                rootScriptObject.Import(parameters, renamer: (member) => member.Name);

                // Pushing the root as a global lets its entries resolve as bare names while the
                // template renders.
                templateContext.PushGlobal(rootScriptObject);

                // If CompileAsync was never called, _template is null, so this call throws and the
                // exception is reported as a generation error.
                results.GeneratedText = await _template.RenderAsync(templateContext);
                results.Result = GenerationOutcomes.Success;
            }
            catch (Exception ex)
            {
                // On failure GeneratedText is left unset, and only the exception message is kept.
                results.GenerationErrors.Add(new GenerationError { ErrorText = ex.Message });
            }

            return results;
        }

        /// <summary>
        /// Fills the root with the custom helpers first and then ten fixed monikers.
        /// </summary>
        private void ImportHelperTypes(
            ScriptObject rootScriptObject,
            IDictionary<string, Type> customHelperTypes
        )
        {
            ImportCustomHelperTypes(rootScriptObject, customHelperTypes);

            ImportHelperType(
                rootScriptObject,
                "ValidationRuleSnippetGenerator",
                typeof(ValidationRuleSnippetGenerator)
            );

            ImportHelperType(
                rootScriptObject,
                "PrimaryKeySnippetGenerator",
                typeof(PrimaryKeySnippetGenerator)
            );

            ImportHelperType(
                rootScriptObject,
                "DataTypeConverter",
                typeof(DataTypeConverter)
            );

            ImportHelperType(
                rootScriptObject,
                "ArtefactNameConverter",
                typeof(ArtefactNameConverter)
            );

            ImportHelperType(
                rootScriptObject,
                "FieldNameConverter",
                typeof(FieldNameConverter)
            );

            ImportHelperType(
                rootScriptObject,
                "NameTemplater",
                typeof(NameTemplater)
            );

            ImportHelperType(
                rootScriptObject,
                "MultilingualNameTemplater",
                typeof(MultilingualNameTemplater)
            );

            ImportHelperType(
                rootScriptObject,
                "NameConverter",
                typeof(NameConverter)
            );

            ImportHelperType(
                rootScriptObject,
                "MultilingualNameConverter",
                typeof(NameConverter)
            );

            ImportHelperType(
                rootScriptObject,
                "StringUtilities",
                typeof(StringUtilities)
            );
        }

        private void ImportCustomHelperTypes(
            ScriptObject rootScriptObject,
            IDictionary<string, Type> customHelperTypes
        )
        {
            // Entries are added in the dictionary's enumeration order. A null dictionary throws
            // here, and GenerateAsync reports it as a generation error.
            foreach (var customHelperType in customHelperTypes)
                ImportHelperType(
                    rootScriptObject,
                    customHelperType.Key,
                    customHelperType.Value
                );
        }

        /// <summary>
        /// Exposes one type in templates under the given moniker, so a public static method M on
        /// the type can be called as Moniker.M(...).
        /// </summary>
        private void ImportHelperType(ScriptObject rootScriptObject, string moniker, Type helperType)
        {
            var helperObject = new ScriptObject();
            // Importing a Type rather than an instance brings in its public static members, and
            // their names are kept unchanged.
            helperObject.Import(helperType, renamer: (member) => member.Name);
            // Each helper sits in its own nested object, so its members do not mix with root-level
            // names.
            rootScriptObject.Add(moniker, helperObject);
        }
    }
}
