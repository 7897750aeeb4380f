using System;
using System.Linq;
using System.Threading.Tasks;
using Csla.Core;
using Csla.Rules;

namespace CalneDor.Core.Languages
{
	internal class SetLanguageNameAndCodeFromIdRule : BusinessRuleAsync
	{
		private readonly IPropertyInfo _idProperty;
		private readonly IPropertyInfo _codeProperty;
		private readonly IPropertyInfo _nameProperty;

		// constructor
		public SetLanguageNameAndCodeFromIdRule(
			IPropertyInfo idProperty,
			IPropertyInfo codeProperty,
			IPropertyInfo nameProperty
		) : base(idProperty)
		{
			InputProperties.Add(idProperty);
			AffectedProperties.Add(codeProperty);
			AffectedProperties.Add(nameProperty);
			_idProperty = idProperty;
			_codeProperty = codeProperty;
			_nameProperty = nameProperty;
			RunMode = RunModes.DenyCheckRules;
		}

		// Implement the Execute method that contains our business logic
		protected override async Task ExecuteAsync(IRuleContext context)
		{
			// retrieve the list of languages
			var languageList = await LanguageList.GetLanguageListAsync();

			// find the language corresponding to the chosen language ID
			var chosenLanguageId = context.GetInputValue<int>(_idProperty);
			var chosenLanguage = languageList.FirstOrDefault(li => li.LanguageId == chosenLanguageId);

			// if we found it then we set both the code and the name
			// otherwise we reset them
			if (chosenLanguage == null)
			{
				context.AddOutValue(_codeProperty, "");
				context.AddOutValue(_nameProperty, "");
				context.AddSuccessResult(false);
			}
			else
			{
				context.AddOutValue(_codeProperty, chosenLanguage.LanguageCode);
				context.AddOutValue(_nameProperty, chosenLanguage.LanguageName);
				context.AddSuccessResult(false);
			}
		}
	}
}
