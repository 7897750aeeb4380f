using CalneDor.CodeGen;
using CalneDor.CodeGen.Templating;
using CalneDor.CodeGen.Templating.TextRetrieval;
using CalneDor.Core;
using CalneDor.Core.CodeGen;
using CalneDor.Core.Languages;
using CalneDor.Core.Templating;
using CalneDor.UIOrchestration.Helpers;

namespace CalneDor.UIOrchestration.Templating;

/// <summary>
/// Encapsulates the processes required to generate sample code from
/// the specified artefact template.
/// </summary>
public class GeneratorViewModel
{
	#region Construction
	
	/// <summary>
	/// For testing purposes
	/// </summary>
	/// <param name="generatorFactory"></param>
	/// <param name="generationContextFactory"></param>
	/// <param name="templateTextRetrieverFactory"></param>
	/// <param name="artefactTemplateDefinitionFactory"></param>
	public GeneratorViewModel(
		ICodeGeneratorFactory generatorFactory,
		IGenerationContextFactory generationContextFactory,
		ITemplateTextRetrieverFactory templateTextRetrieverFactory,
		ArtefactTemplateDefinitionFactory artefactTemplateDefinitionFactory)
	{
		this._generatorFactory = generatorFactory;
		this._generationContextFactory = generationContextFactory;
		this._templateTextRetrieverFactory = templateTextRetrieverFactory;
		this._artefactTemplateDefinitionFactory = artefactTemplateDefinitionFactory;
	}

	#endregion
	
	#region Public Properties

	/// <summary>
	/// Specifies if any generated text is available.
	/// </summary>
	public bool IsGeneratedTextAvailable { get; private set; }

	/// <summary>
	/// For convenience, checking the opposite of IsGeneratedTextAvailable
	/// </summary>
	public bool IsGeneratedTextUnavailable => !this.IsGeneratedTextAvailable;

	/// <summary>
	/// The generated text, as a large string.
	/// </summary>
	public string? GeneratedText { get; private set; }

	/// <summary>
	/// The generated text, as lines for use on razor page.
	/// </summary>
	public IReadOnlyList<string> GeneratedTextLines => this._generatedTextLines;

	/// <summary>
	/// Publicly exposed error messages concerning any issue
	/// encountered whilst compiling or generating sample code.
	/// </summary>
	public IReadOnlyList<string> ErrorMessages => this._errorMessages;

	#endregion
	
	#region Public Methods

	/// <summary>
	/// Performs the generation for the specified template
	/// and returns.
	/// </summary>
	/// <param name="artefactTemplateId"></param>
	/// <returns></returns>
	public async Task<bool> GenerateAsync(int artefactTemplateId)
	{
		var compileParameters = new CompilationParameters();
		var generateParameters = new GenerationParameters();

		// Clear down anything that might have been computed previously
		this._errorMessages.Clear();
		this._generatedTextLines.Clear();

		// Retrieve the templates
		var artefactTemplate = await ArtefactTemplateEdit.GetArtefactTemplateAsync(artefactTemplateId);
		var artefactTemplateSummary = await ArtefactTemplateSummaryInfo
			.GetArtefactTemplateSummaryInfoAsync(artefactTemplateId);

		// Convert to artefact definition, since that's the primary input for generation
		var templateDefinition = await this._artefactTemplateDefinitionFactory
			.FromArtefactTemplateEditAsync(artefactTemplate);

		// Compile it to ensure correctness
		var generator = this._generatorFactory.CreateCodeGenerator();

		try
		{
			var templateTextRetriever = await this._templateTextRetrieverFactory
				.GetTemplateTextRetrieverAsync(artefactTemplateId);

			compileParameters.TemplateText = await templateTextRetriever.RetrieveTemplateTextAsync();
		}
		catch (Exception ex)
		{
			this._errorMessages.Add("Template text could not be read!");
			this._errorMessages.Add(ex.Message);
			return false;
		}
		compileParameters.TemplateName = templateDefinition.ArtefactTemplateName;

		// Compile the templates
		var compileResults = await generator.CompileAsync(compileParameters);
		if (compileResults.Result != CompilationOutcomes.Success)
		{
			this._errorMessages.Add("Compilation Errors!");
			this._errorMessages.AddRange(compileResults.CompilationErrors.Select(m => m.ErrorText));
			return false;
		}

		// Retrieve the primary coding standard for template testing
		var codingStandard = (await CodingStandardList.GetCodingStandardListAsync())[0];

		// Create an artefact to be used for test generation
		DataStructure dataStructure = DataStructureFactory.CreatePersonDataStructure();

		// Generate from the templates
		generateParameters.GenerationContext =
			await this._generationContextFactory
				.CreateGenerationContextAsync(codingStandard.CodingStandardId, artefactTemplate.PrimaryGenerationLanguageCode);
		generateParameters.GenerationContext.UserName = Environment.UserName;
		generateParameters.Artefact = ArtefactFactory.CreateArtefactFromTemplateDefinition(templateDefinition, dataStructure);
		AddCustomHelperTypes(generateParameters, artefactTemplateSummary);

		if (generateParameters.Artefact.Properties.ContainsKey("Namespace"))
		{
			generateParameters.Artefact.Properties.Remove("Namespace");
			generateParameters.Artefact.Properties.Add("Namespace", "Demo");
		}
		if (generateParameters.Artefact.Properties.ContainsKey("ChildTypeNames"))
		{
			generateParameters.Artefact.Properties.Remove("ChildTypeNames");
		}
		if (generateParameters.Artefact.Properties.ContainsKey("RootObjectTypeName"))
		{
			generateParameters.Artefact.Properties.Remove("RootObjectTypeName");
			generateParameters.Artefact.Properties.Add("RootObjectTypeName", "DataStructure");
		}
		if (generateParameters.Artefact.Properties.ContainsKey("DatabaseRoleName"))
		{
			generateParameters.Artefact.Properties.Remove("DatabaseRoleName");
			generateParameters.Artefact.Properties.Add("DatabaseRoleName", "UIRights");
		}
		
		var generationResults = await generator.GenerateAsync(generateParameters);
		if (generationResults.Result == GenerationOutcomes.Success)
		{
			FormatGeneratedTextForDisplay(generationResults.GeneratedText!);
			return true;
		}
		
		this._errorMessages.Add("Generation Errors!");
		this._errorMessages.AddRange(generationResults.GenerationErrors.Select(m => m.ErrorText));
		return false;
	}

	/// <summary>
	/// Event handler for when the user wants to copy the generated text to clipboard
	/// </summary>
	public async Task CopyToClipboardAsync()
	{
		if (!this.IsGeneratedTextAvailable)
		{
			return;
		}

		var clipboard = new TextCopy.Clipboard();
		await clipboard.SetTextAsync(this.GeneratedText!);
	}

	#endregion
	
	#region Internal Helpers
	private void FormatGeneratedTextForDisplay(string generatedText)
	{
		this.GeneratedText = generatedText;
		this.IsGeneratedTextAvailable = true;

		generatedText = generatedText.Replace("\t", "    ");

		// Split the text into separate lines
		var lines = generatedText.Split(new[] { "\r\n", "\r", "\n" },
			StringSplitOptions.None);

		this._generatedTextLines.AddRange(lines);
	}

	private void AddCustomHelperTypes(
		GenerationParameters generationParameters,
		ArtefactTemplateSummaryInfo artefactTemplateSummary)
	{
		foreach (var helper in artefactTemplateSummary.ArtefactTemplateHelpers)
		{
			Type helperType = Type.GetType(helper.ArtefactTemplateHelperTypeFullTypeName)!;
			generationParameters.CustomHelperTypes
				.Add(helper.ArtefactTemplateHelperTypeKnownAsName, helperType);
		}
	}

	#endregion
	
	#region Private Fields

	private readonly ICodeGeneratorFactory _generatorFactory;
	private readonly IGenerationContextFactory _generationContextFactory;
	private readonly ITemplateTextRetrieverFactory _templateTextRetrieverFactory;
	private readonly ArtefactTemplateDefinitionFactory _artefactTemplateDefinitionFactory;

	private readonly List<string> _generatedTextLines = new();
	private readonly List<string> _errorMessages = new();

	#endregion
}
