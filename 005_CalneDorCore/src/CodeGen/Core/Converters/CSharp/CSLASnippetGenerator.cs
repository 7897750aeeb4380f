/*
 * Builds C# source fragments for CSLA business classes from generator metadata: PropertyInfo
 * registrations, read-only child properties, authorisation rules, audit-field initialisations, and
 * child data-portal code. Each method returns a string for a larger template to insert. In
 * multi-line results every line after the first carries the given tab indent, and a final Trim
 * leaves the first line to the template's own indentation. Child methods all split the Artefact's
 * comma-separated "ChildTypeNames" property, so their outputs line up entry for entry.
 * Authorisation methods map an action to a property key, a role list and a CSLA action name; audit
 * methods find a field by special behaviour and fill a one-line template.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CalneDor.Core.CodeGen;

using Csla;

namespace CalneDor.Core.Converters.CSharp.CSLA.v6_0
{
	/// <summary>
	/// Functions for generating snippets/fragments of code for programming language files.
	/// </summary>
	public static class CSLASnippetGenerator
	{
		#region Public methods

		#region Property-Related

		/// <summary>
		/// Returns a definition for a CSLA PropertyInfo field.
		/// </summary>
		public static string GetPropertyInfoDeclaration (GenerationContext generationContext, Field field)
		{
			// Both arguments are checked before any converter is called, so a null input fails
			// here with ArgumentNullException rather than inside a helper.
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (field == null)
				throw new ArgumentNullException(nameof(field));

			// The same type name fills both the PropertyInfo generic argument and the
			// RegisterProperty type argument, so the two always agree.
			string propertyTypeName = DataTypeConverter.GetTypeName(generationContext, field);

			string propertyName = FieldNameConverter.ToClassLevelPropertyName(generationContext, field);
			string propertyInfoFieldName = CSLAFieldNameConverter.ToPropertyInfoFieldName(generationContext, field);

			// For type T, property P and field F this yields "public static readonly
			// PropertyInfo<T> F = RegisterProperty<T>(nameof(P));", a single line with no indent
			// or line break. Because of nameof(P), the generated code compiles only if the
			// generated class declares a member P.
			string declaration = $"public static readonly PropertyInfo<{propertyTypeName}> {propertyInfoFieldName} = RegisterProperty<{propertyTypeName}>(nameof({propertyName}));";

			return declaration;
		}

		/// <summary>
		/// Returns a string containing declarations of PropertyInfo objects for each child object defined in the given Artefact (apart from
		/// the PropertyInfo for the 'main' object referenced by the Artefact).
		/// </summary>
		public static string GetChildPropertyInfoDeclarations (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			string tabIndent = string.Empty;

			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			string propertyName;
			string propertyInfoFieldName;

			StringBuilder declarations = new StringBuilder();

			// PadLeft on an empty string yields exactly indentLevel tabs, e.g. 2 gives "\t\t".
			// Zero gives an empty indent, and a negative value makes PadLeft throw
			// ArgumentOutOfRangeException.
			tabIndent = tabIndent.PadLeft(indentLevel, '\t');

			// RemoveEmptyEntries drops blanks, so "A,,B" gives two names, and an empty property
			// gives none, in which case the method returns an empty string. Entries are not
			// trimmed here, so spaces after commas reach the converters and the output as they
			// stand.
			string[] childTypeNames = artefact.Properties["ChildTypeNames"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string childTypeName_ in childTypeNames)
			{
				propertyName = NameConverter.ToClassLevelPropertyName(generationContext, childTypeName_);
				propertyInfoFieldName = CSLANameConverter.ToPropertyInfoFieldName(generationContext, childTypeName_);

				// Every entry ends with "\r\n", so from the second entry on the indent starts each
				// declaration on its own line at the caller's depth. The first entry gets no
				// indent because the template supplies it.
				if (declarations.Length > 0)
				{
					declarations.Append(tabIndent);		// i.e. EOL + tabIndent
				}

				// Follows the same pattern as GetPropertyInfoDeclaration, but the child type name
				// itself is the generic argument, and a space precedes "(nameof(".
				declarations.Append("public static readonly PropertyInfo<");
				declarations.Append(childTypeName_);
				declarations.Append("> ");
				declarations.Append(propertyInfoFieldName);
				declarations.Append(" = RegisterProperty<");
				declarations.Append(childTypeName_);
				declarations.Append("> (nameof(");
				declarations.Append(propertyName);
				declarations.Append("));");

				declarations.Append("\r\n");
			}

			// Trim removes the final "\r\n" and any leading whitespace, so the caller decides what
			// follows the last declaration.
			return declarations.ToString().Trim();
		}

		#endregion

		#region Authorisation/Permissions

		/// <summary>
		/// Emits one CSLA IsInRole rule for each action that has roles configured, in the fixed
		/// order Fetch, Create, Edit, Delete, Execute. Actions without roles contribute nothing,
		/// and if no action has roles the result is empty.
		/// </summary>
		public static string GetAllAuthorisationRuleDefinitionsString (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			StringBuilder buffer = new StringBuilder();

			// Each call returns either an empty string or a rule followed by "\r\n", so plain
			// concatenation separates rules without leaving blank lines for skipped actions.
			buffer.Append(
				GetSingleAuthorisationRuleDefinitionsPlusEOLString(generationContext, artefact, indentLevel, AuthorisationActions.Fetch));

			buffer.Append(
				GetSingleAuthorisationRuleDefinitionsPlusEOLString(generationContext, artefact, indentLevel, AuthorisationActions.Create));

			buffer.Append(
				GetSingleAuthorisationRuleDefinitionsPlusEOLString(generationContext, artefact, indentLevel, AuthorisationActions.Edit));

			buffer.Append(
				GetSingleAuthorisationRuleDefinitionsPlusEOLString(generationContext, artefact, indentLevel, AuthorisationActions.Delete));

			buffer.Append(
				GetSingleAuthorisationRuleDefinitionsPlusEOLString(generationContext, artefact, indentLevel, AuthorisationActions.Execute));

			// Trim strips the leading indent of the first rule and the trailing line break of the
			// last. For example, two rules at indent 2 come back starting with "Csla.Rules...",
			// while every later line keeps its tabs.
			return buffer.ToString().Trim();
		}

		/// <summary>
		/// Adds a line break only to a non-empty rule, so callers can concatenate the results for
		/// several actions and still skip actions that have no roles.
		/// </summary>
		public static string GetSingleAuthorisationRuleDefinitionsPlusEOLString (GenerationContext generationContext, Artefact artefact, int indentLevel, 
																				AuthorisationActions action)
		{
			string result = GetSingleAuthorisationRuleDefinitionsString(generationContext, artefact, indentLevel, action);
			if (result.Length > 0)
				result += "\r\n";

			return result;
		}

		/// <summary>
		/// Builds the rule for one action from the Artefact property named by
		/// GetAuthorisationPropertyName. With indentLevel 1, ArtefactName "Order" and Fetch the
		/// result is "\tCsla.Rules.BusinessRules.AddRule(typeof(Order),\r\n\t\tnew
		/// Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, R));", where
		/// R is the role string from AuthorisationSnippetGenerator. This result keeps its leading
		/// indent and has no trailing line break.
		/// </summary>
		public static string GetSingleAuthorisationRuleDefinitionsString (GenerationContext generationContext, Artefact artefact, int indentLevel, 
																			AuthorisationActions action)
		{
			string tabIndent = string.Empty;
			string result = string.Empty;

			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			string query;
			string roleNames;
			string authorisationActionsEnumName;

			tabIndent = tabIndent.PadLeft(indentLevel, '\t');		// need to pad now, not later.

			// The key has the form "Authorisation:<Action>", e.g. "Authorisation:Edit" for Edit.
			query = GetAuthorisationPropertyName(generationContext, artefact, action);

			// Extract the authorisation permissions for the specified action:
			roleNames = artefact.Properties[query];

			// Only outer whitespace is trimmed before splitting, and RemoveEmptyEntries drops
			// empty items, so "" or "," gives zero role names. Inner entries keep their spaces:
			// "A, B" gives "A" and " B".
			roleNames = roleNames.Trim();
			IList<string> roleNameStrings = roleNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

			// When there are no role names, result stays string.Empty.
			// GetSingleAuthorisationRuleDefinitionsPlusEOLString relies on that empty value to add
			// no line break.
			if (roleNameStrings.Count > 0)
			{
				roleNames = AuthorisationSnippetGenerator.GetRoleDefinitionString(generationContext, roleNameStrings);
				authorisationActionsEnumName = GetRulesAuthorisationActionsEnumName(generationContext, artefact, action);

				// The second line is indented one tab deeper than tabIndent, so the IsInRole
				// argument sits under AddRule.
				result = $"{tabIndent}Csla.Rules.BusinessRules.AddRule(typeof({artefact.ArtefactName})," + "\r\n" +
						$"{tabIndent}\tnew Csla.Rules.CommonRules.IsInRole({authorisationActionsEnumName}, {roleNames}));";
			}

			return result;
		}

		/// <summary>
		/// Maps each action to the Artefact property key that holds its comma-separated role names.
		/// All five named enum values have a case.
		/// </summary>
		public static string GetAuthorisationPropertyName (GenerationContext generationContext, Artefact artefact, AuthorisationActions action)
		{
			switch (action)
			{
				case AuthorisationActions.Fetch:
					return "Authorisation:Fetch";
				case AuthorisationActions.Create:
					return "Authorisation:Create";
				case AuthorisationActions.Edit:
					return "Authorisation:Edit";
				case AuthorisationActions.Delete:
					return "Authorisation:Delete";
				case AuthorisationActions.Execute:
					return "Authorisation:Execute";
			}
			// Reached only for a value outside the named members, such as (AuthorisationActions)7.
			throw new ArgumentOutOfRangeException(nameof(action), $"Logic error: unrecognised {nameof(action)} requested!");
		}

		/// <summary>
		/// Returns the fully qualified CSLA AuthorizationActions member written into the generated
		/// IsInRole rule. Fetch maps to GetObject, and Edit and Execute both map to EditObject, so
		/// rules for those two actions name the same CSLA action.
		/// </summary>
		public static string GetRulesAuthorisationActionsEnumName (GenerationContext generationContext, Artefact artefact, 
													AuthorisationActions action)
		{
			switch (action)
			{
				case AuthorisationActions.Fetch:
					return "Csla.Rules.AuthorizationActions.GetObject";
				case AuthorisationActions.Create:
					return "Csla.Rules.AuthorizationActions.CreateObject";
				case AuthorisationActions.Edit:
					return "Csla.Rules.AuthorizationActions.EditObject";
				case AuthorisationActions.Delete:
					return "Csla.Rules.AuthorizationActions.DeleteObject";
				case AuthorisationActions.Execute:
					return "Csla.Rules.AuthorizationActions.EditObject";
			}
			throw new ArgumentOutOfRangeException(nameof(action), $"Logic error: unrecognised {nameof(action)} requested!");
		}

		#endregion

		#region Audit

		/// <summary>
		/// Concatenates the CreatedBy, UpdatedBy, CreatedAt and UpdatedAt initialisation lines, in
		/// that order. Each line is empty when the data structure has no field with that special
		/// behaviour, so the result holds between zero and four LoadProperty statements.
		/// </summary>
		public static string GetAuditPropertyInitialisationsString (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			StringBuilder buffer = new StringBuilder();

			string tabIndent = string.Empty;

			tabIndent = tabIndent.PadLeft(indentLevel, '\t');

			// Every piece either is empty or ends with "\r\n" and carries its own indent, so no
			// separator is added here.
			buffer.Append(
				GetCreatedByPropertyInitialisationString(
					generationContext,
					artefact,
					indentLevel));

			buffer.Append(
				GetUpdatedByPropertyInitialisationString(
					generationContext,
					artefact,
					indentLevel));

			buffer.Append(
				GetCreatedAtPropertyInitialisationString(
					generationContext,
					artefact,
					indentLevel));

			buffer.Append(
				GetUpdatedAtPropertyInitialisationString(
					generationContext,
					artefact,
					indentLevel));

			// Trim removes the first statement's indent and the last line break, leaving the first
			// statement to the template's own indentation.
			return buffer.ToString().Trim();
		}

		/// <summary>
		/// The generated code loads the user name from ApplicationContext and falls back to an
		/// empty string when the user, identity or name is null, so the field is never loaded with
		/// null.
		/// </summary>
		public static string GetCreatedByPropertyInitialisationString (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			// In this ordinary string literal the doubled braces are literal characters. They mark
			// the placeholders named by the macro keys in GetAuditPropertyInitialisationString,
			// and the built-in line break lets several initialisations be concatenated.
			string initialisationTemplate = "{{tabIndent}}LoadProperty({{propertyInfoName}}, ApplicationContext.User?.Identity?.Name ?? string.Empty);" +
											"\r\n";

			return GetAuditPropertyInitialisationString(generationContext, artefact, indentLevel, initialisationTemplate,
															SpecialFieldBehaviours.CreatedByAuditField);
		}

		/// <summary>
		/// Uses the same template as the CreatedBy line; only the special behaviour used to find
		/// the target field differs.
		/// </summary>
		public static string GetUpdatedByPropertyInitialisationString (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			string initialisationTemplate = "{{tabIndent}}LoadProperty({{propertyInfoName}}, ApplicationContext.User?.Identity?.Name ?? string.Empty);" +
											"\r\n";

			return GetAuditPropertyInitialisationString(generationContext, artefact, indentLevel, initialisationTemplate,
															SpecialFieldBehaviours.UpdatedByAuditField);
		}

		/// <summary>
		/// The timestamp comes from DateTime.Now, i.e. local time on the machine when the generated
		/// code runs.
		/// </summary>
		public static string GetCreatedAtPropertyInitialisationString (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			string initialisationTemplate = "{{tabIndent}}LoadProperty({{propertyInfoName}}, DateTime.Now);" +
											"\r\n";

			return GetAuditPropertyInitialisationString(generationContext, artefact, indentLevel, initialisationTemplate,
															SpecialFieldBehaviours.CreatedAtAuditField);
		}

		/// <summary>
		/// Uses the same template as the CreatedAt line, applied to the field marked with the
		/// UpdatedAt audit behaviour.
		/// </summary>
		public static string GetUpdatedAtPropertyInitialisationString (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			string initialisationTemplate = "{{tabIndent}}LoadProperty({{propertyInfoName}}, DateTime.Now);" +
											"\r\n";

			return GetAuditPropertyInitialisationString(generationContext, artefact, indentLevel, initialisationTemplate,
															SpecialFieldBehaviours.UpdatedAtAuditField);
		}

		/// <summary>
		/// Returns an empty string when FieldFinder finds no field in artefact.DataStructure with
		/// the given behaviour. Otherwise it passes the template and two macros to
		/// Tokeniser.Replace. The empty result is what lets GetAuditPropertyInitialisationsString
		/// skip audit fields that a structure does not define.
		/// </summary>
		public static string GetAuditPropertyInitialisationString (GenerationContext generationContext, Artefact artefact, int indentLevel,
			string initialisationTemplate, SpecialFieldBehaviours behaviours)
		{
			string result = string.Empty;

			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));


			Field field;
			if (!FieldFinder.TryGetFieldWithSpecialBehaviours(generationContext, artefact.DataStructure, behaviours, out field))
				return result;

			// The two keys, "tabIndent" and "propertyInfoName", match the placeholder names in the
			// templates. For indentLevel 2 their values are "\t\t" and the field's PropertyInfo
			// name from CSLAFieldNameConverter.
			Dictionary<string, string> propertyMacros = new Dictionary<string, string>(5);

			propertyMacros.Add("tabIndent", string.Empty.PadLeft(indentLevel, '\t'));
			propertyMacros.Add("propertyInfoName", CSLAFieldNameConverter.ToPropertyInfoFieldName(generationContext, field));
			

			result = Tokeniser.Replace(initialisationTemplate, propertyMacros);

			return result;
		}

		#endregion

		#region Child properties

		/// <summary>
		/// Returns a string containing child object property definitions for each child object defined in the given Artefact.
		/// </summary>
		public static string GetChildPropertyDeclarations (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			// Produces one read-only property per child. For indentLevel 1, child type C, property
			// P and field F the block is "public C P\r\n\t{\r\n\t\t get { return ReadProperty(F);
			// }\r\n\t}". Only a getter is written; the LoadProperty calls built by
			// GetChildPropertyInitialisations and GetChildPropertyLoadStatements target the same
			// PropertyInfo field.
			string tabIndent = string.Empty;

			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			string propertyName;
			string propertyInfoFieldName;

			StringBuilder declarations = new StringBuilder();

			tabIndent = tabIndent.PadLeft(indentLevel, '\t');

			// As in GetChildPropertyInfoDeclarations, names are used as split, without Trim, so
			// both methods derive field names from the same raw entries.
			string[] childTypeNames = artefact.Properties["ChildTypeNames"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string childTypeName_ in childTypeNames)
			{
				propertyName = NameConverter.ToClassLevelPropertyName(generationContext, childTypeName_);
				propertyInfoFieldName = CSLANameConverter.ToPropertyInfoFieldName(generationContext, childTypeName_);

				// Later blocks begin right after the previous block's closing "\r\n", so this
				// indent puts their "public" line at the same depth as the braces.
				if (declarations.Length > 0)
				{
					declarations.Append(tabIndent);		// i.e. EOL + tabIndent
				}

				declarations.Append("public ");
				declarations.Append(childTypeName_);
				declarations.Append(" ");
				declarations.Append(propertyName);
				declarations.Append("\r\n");
				declarations.Append(tabIndent);
				declarations.Append("{");
				declarations.Append("\r\n");
				declarations.Append(tabIndent);
				declarations.Append("\t get { return ReadProperty(");
				declarations.Append(propertyInfoFieldName);
				declarations.Append("); }");
				declarations.Append("\r\n");
				declarations.Append(tabIndent);
				declarations.Append("}");

				declarations.Append("\r\n");
			}

			return declarations.ToString().Trim();
		}

		/// <summary>
		/// Returns a string containing property initialisation statements for each child object defined in the given Artefact.
		/// </summary>
		public static string GetChildPropertyInitialisations (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			// Emits "LoadProperty(F, await pDataPortal.CreateChildAsync());" for each child, where
			// p is ToMethodParameterName of the child type. The pDataPortal names match the
			// parameters declared by GetChildPropertyDataPortalParameterDefinitionsString, so both
			// must come from the same ChildTypeNames for the output to compile.
			string tabIndent = string.Empty;

			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			string childTypeName;
			string? propertyName;
			string propertyInfoFieldName;
			string dataPortalParameterName;

			StringBuilder initialisations = new StringBuilder();

			tabIndent = tabIndent.PadLeft(indentLevel, '\t');

			string[] childTypeNames = artefact.Properties["ChildTypeNames"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string childTypeName_ in childTypeNames)
			{
				// Names are trimmed here, so "A, B" yields "A" and "B" before conversion.
				childTypeName = childTypeName_.Trim();
				dataPortalParameterName = NameConverter.ToMethodParameterName(generationContext, childTypeName);
				propertyName = NameConverter.ToClassLevelPropertyName(generationContext, childTypeName);
				propertyInfoFieldName = CSLANameConverter.ToPropertyInfoFieldName(generationContext, childTypeName);

				if (initialisations.Length > 0)
				{
					initialisations.Append(tabIndent);		// i.e. EOL + tabIndent
				}

				initialisations.Append("LoadProperty(");
				initialisations.Append(propertyInfoFieldName);
				initialisations.Append(", ");
				// The generated statement awaits the call, so the generated method around it has
				// to be async.
				initialisations.Append("await ");
				initialisations.Append(dataPortalParameterName);
				initialisations.Append("DataPortal.CreateChildAsync");
				initialisations.Append("()");
				initialisations.Append(");");

				initialisations.Append("\r\n");
			}

			return initialisations.ToString().Trim();
		}

		/// <summary>
		/// Returns a string containing property values import statements for each child object defined in the given Artefact.
		/// </summary>
		public static string GetChildPropertyLoadStatements (GenerationContext generationContext, Artefact artefact, int indentLevel)
		{
			// Works like GetChildPropertyInitialisations but calls FetchChildAsync with the
			// parent's key values, so every child is fetched with the same argument list.
			string tabIndent = string.Empty;

			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

            string? childTypeName;
            string propertyName;
            string? propertyInfoFieldName;
            string dataPortalParameterName;

			StringBuilder loadStatements = new StringBuilder();

			tabIndent = tabIndent.PadLeft(indentLevel, '\t');

			// Pattern will be something like: data.ForeignKeyID
			string primaryKeyParameter
				= PrimaryKeySnippetGenerator.GetObjectInstancePropertiesAsParametersString(
															generationContext, artefact.DataStructure, "data");

			// The key argument string built just above is computed once and reused unchanged for
			// every child in this loop.
			string[] childTypeNames = artefact.Properties["ChildTypeNames"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string childTypeName_ in childTypeNames)
			{
				childTypeName = childTypeName_.Trim();
				dataPortalParameterName = NameConverter.ToMethodParameterName(generationContext, childTypeName);
				propertyName = NameConverter.ToClassLevelPropertyName(generationContext, childTypeName);
				propertyInfoFieldName = CSLANameConverter.ToPropertyInfoFieldName(generationContext, childTypeName);

				if (loadStatements.Length > 0)
				{
					loadStatements.Append(tabIndent);		// i.e. EOL + tabIndent
				}

				loadStatements.Append("LoadProperty(");
				loadStatements.Append(propertyInfoFieldName);
				loadStatements.Append(", ");
				loadStatements.Append("await ");
				loadStatements.Append(dataPortalParameterName);
				loadStatements.Append("DataPortal.FetchChildAsync");
				loadStatements.Append("(");
				loadStatements.Append(primaryKeyParameter);
				loadStatements.Append("));");

				loadStatements.Append("\r\n");
			}

			return loadStatements.ToString().Trim();
		}

		/// <summary>
		/// Returns a string containing child object property definitions for each child object defined in the given Artefact.
		/// </summary>
		public static string GetChildPropertyDataPortalParameterDefinitionsString (GenerationContext generationContext, Artefact artefact)
		{
			// Builds "[Inject] IChildDataPortal<C> pDataPortal" for each child C, where p is
			// ToMethodParameterName of C, and joins the entries with the language definition's
			// ParameterSeparator.
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			string childTypeName;
			string dataPortalParameterName;

			StringBuilder parameters = new StringBuilder();

			string[] childTypeNames = artefact.Properties["ChildTypeNames"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string childTypeName_ in childTypeNames)
			{
				childTypeName = childTypeName_.Trim();
				dataPortalParameterName = NameConverter.ToMethodParameterName(generationContext, childTypeName);

				// The separator is added only before the second and later entries, so one child
				// gives a single parameter and no children give an empty string.
				if (parameters.Length > 0)
				{
					parameters.Append(generationContext.PrimaryLanguageDefinition.ParameterSeparator);
				}

				parameters.Append("[Inject] IChildDataPortal<");
				parameters.Append(childTypeName);
				parameters.Append("> ");
				parameters.Append(dataPortalParameterName + "DataPortal");
			}

			return parameters.ToString().Trim();
		}

		/// <summary>
		/// Returns a string containing child object property definitions for each child object defined in the given Artefact.
		/// </summary>
		public static string GetChildPropertyDataPortalParameterListString (GenerationContext generationContext, Artefact artefact)
		{
			// Emits only the pDataPortal names, in the same order and with the same separator as
			// GetChildPropertyDataPortalParameterDefinitionsString, so the two lists correspond
			// entry for entry.
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));

			if (artefact == null)
				throw new ArgumentNullException(nameof(artefact));

			string childTypeName;
			string dataPortalParameterName;

			StringBuilder parameters = new StringBuilder();

			string[] childTypeNames = artefact.Properties["ChildTypeNames"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string childTypeName_ in childTypeNames)
			{
				childTypeName = childTypeName_.Trim();
				dataPortalParameterName = NameConverter.ToMethodParameterName(generationContext, childTypeName);

				if (parameters.Length > 0)
				{
					parameters.Append(generationContext.PrimaryLanguageDefinition.ParameterSeparator);
				}

				parameters.Append(dataPortalParameterName + "DataPortal");
			}

			return parameters.ToString().Trim();
		}

		#endregion

		#endregion

		#region Enums

		/// <summary>
		/// A byte-backed list of authorisation actions. Its declaration order matches the order in
		/// which GetAllAuthorisationRuleDefinitionsString emits rules, and a new member needs a
		/// case in both switch methods or they throw ArgumentOutOfRangeException.
		/// </summary>
		public enum AuthorisationActions : byte
		{
			Fetch,
			Create,
			Edit,
			Delete,
			Execute
		}

		#endregion
	}
}
