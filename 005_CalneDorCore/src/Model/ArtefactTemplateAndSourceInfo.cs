/*
 * Gives a read-only, combined view of an artefact template and its code generation template
 * source, fetched by template id. Callers go through the static factory, which hands a private
 * Criteria object to the data portal. The portal runs the fetch method with an injected
 * repository, and the returned DTO is copied field by field into the registered properties. An
 * object-level rule limits fetching to users in the "Users" role.
 */
using Csla;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.ComponentModel;

namespace CalneDor.Core.Templating
{
	/// <summary>
	/// Represents read-only details from an Artefact Template and a Code Generation Template Source
	/// </summary>
	[Serializable()]
	public class ArtefactTemplateAndSourceInfo : ReadOnlyBase<ArtefactTemplateAndSourceInfo>
	{
		#region Properties

		private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
		public int ArtefactTemplateId
		{
			get { return GetProperty(_artefactTemplateIdProperty); }
		}

		private static readonly PropertyInfo<string> _generationTemplatePathProperty = RegisterProperty<string>(nameof(GenerationTemplatePath));
		public string GenerationTemplatePath
		{
			get { return GetProperty(_generationTemplatePathProperty); }
		}

		private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
		public int CodeGenTemplateSourceId
		{
			get { return GetProperty(_codeGenTemplateSourceIdProperty); }
		}

		private static readonly PropertyInfo<CodeGenTemplateSourceTypes> _codeGenTemplateSourceTypeProperty = RegisterProperty<CodeGenTemplateSourceTypes>(nameof(CodeGenTemplateSourceType));
		public CodeGenTemplateSourceTypes CodeGenTemplateSourceType
		{
			get { return GetProperty(_codeGenTemplateSourceTypeProperty); }
		}

		private static readonly PropertyInfo<string> _codeGenTemplateSourcePathProperty = RegisterProperty<string>(nameof(CodeGenTemplateSourcePath));
		public string CodeGenTemplateSourcePath
		{
			get { return GetProperty(_codeGenTemplateSourcePathProperty); }
		}

		private static readonly PropertyInfo<string> _codeGenTemplateSourceSubPathProperty = RegisterProperty<string>(nameof(CodeGenTemplateSourceSubPath));
		public string CodeGenTemplateSourceSubPath
		{
			get { return GetProperty(_codeGenTemplateSourceSubPathProperty); }
		}

		private static readonly PropertyInfo<bool> _isEnabledProperty = RegisterProperty<bool>(nameof(IsEnabled));
		public bool IsEnabled
		{
			get { return GetProperty(_isEnabledProperty); }
		}
		#endregion


		#region Constructors & Factory Methods

		private ArtefactTemplateAndSourceInfo()
		{/*require use of factory methods */ }
		/// <summary>
		/// The id is wrapped in a Criteria object because the data portal matches the fetch method
		/// by that parameter type; the repository is supplied separately through injection.
		/// </summary>
		public static async Task<ArtefactTemplateAndSourceInfo> GetArtefactTemplateAndSourceInfoAsync(int artefactTemplateId)
		{
			return await DataPortal.FetchAsync<ArtefactTemplateAndSourceInfo>(new Criteria(artefactTemplateId));
		}
		#endregion

		#region Authorization Rules
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void AddObjectAuthorizationRules()
		{
			// Only users in the "Users" role may fetch this object; the rule is registered per
			// type, so it applies to every instance.
			BusinessRules.AddRule(typeof(ArtefactTemplateAndSourceInfo), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
		}

		#endregion

		#region Factory Criteria
		/// <summary>
		/// Serializable carrier for the template id so it can travel through the data portal; the
		/// private setter means the id is set only through the constructor.
		/// </summary>
		[Serializable]
		private class Criteria : CriteriaBase<Criteria>
		{
			public Criteria() { }
			public Criteria(int artefactTemplateId)
			{
				ArtefactTemplateId = artefactTemplateId;
			}

			private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
			/// <summary>
			/// Gets the Fetch criteria
			/// ArtefactTemplateId.
			/// </summary>
			public int ArtefactTemplateId
			{
				get { return ReadProperty(_artefactTemplateIdProperty); }
				private set { LoadProperty(_artefactTemplateIdProperty, value); }
			}
		}

		#endregion

		#region Data Access

		[Fetch()]
		private async Task DataPortal_FetchAsync(
			Criteria criteria,
			[Inject] IArtefactTemplateAndSourceRepository repository)
		{
			// The repository comes from dependency injection; a null one stops the fetch before
			// any data is read.
			if (repository == null)
				throw new ArgumentNullException(nameof(repository));

			var data = await repository.FetchAsync(criteria.ArtefactTemplateId);

			await LoadObjectAsync(data);
		}


		private Task LoadObjectAsync(ArtefactTemplateAndSourceDTO data)
		{
			LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
			LoadProperty(_generationTemplatePathProperty, data.GenerationTemplatePath);
			LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
			// Casts the stored numeric type id to the enum without a range check, so a number with
			// no named member still loads as that raw value.
			LoadProperty(_codeGenTemplateSourceTypeProperty, (CodeGenTemplateSourceTypes)data.CodeGenTemplateSourceTypeId);
			LoadProperty(_codeGenTemplateSourcePathProperty, data.CodeGenTemplateSourcePath);
			LoadProperty(_codeGenTemplateSourceSubPathProperty, data.CodeGenTemplateSourceSubPath);
			LoadProperty(_isEnabledProperty, data.IsEnabled);
			// All work here is synchronous, so a completed task is returned to fit the awaited
			// call in the fetch method.
			return Task.CompletedTask;
		}
		#endregion
	}
}
