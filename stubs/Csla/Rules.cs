// Stands in for CSLA .NET's rules engine (Csla.Rules: BusinessRules, BusinessRuleBase, BusinessRuleAsync,
// IBusinessRule, IRuleContext, BrokenRulesCollection, AuthorizationActions; Csla.Rules.CommonRules.IsInRole).
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Security.Principal;
using Csla.Core;
using Csla.Rules.CommonRules;

namespace Csla.Rules
{
	public enum RunModes
	{
		Default,
		DenyCheckRules,
		DenyOnServerSidePortal
	}

	public enum AuthorizationActions
	{
		GetObject,
		CreateObject,
		EditObject,
		DeleteObject,
		ExecuteMethod
	}

	public interface IBusinessRule
	{
		void Execute(IRuleContext context);
	}

	public interface IRuleContext
	{
		object Target { get; }
		Dictionary<IPropertyInfo, object> InputPropertyValues { get; }
		void AddSuccessResult(bool stopProcessing);
		void AddErrorResult(string description);
		void AddOutValue(IPropertyInfo property, object value);
		P GetInputValue<P>(IPropertyInfo property);
	}

	public abstract class BusinessRuleBase
	{
		protected BusinessRuleBase(IPropertyInfo primaryProperty) => PrimaryProperty = primaryProperty;

		public IPropertyInfo PrimaryProperty { get; }
		public List<IPropertyInfo> InputProperties { get; } = new();
		public List<IPropertyInfo> AffectedProperties { get; } = new();
		public virtual bool IsAsync { get; protected set; }
		public RunModes RunMode { get; set; }
	}

	public abstract class BusinessRuleAsync : BusinessRuleBase
	{
		protected BusinessRuleAsync(IPropertyInfo primaryProperty) : base(primaryProperty) => IsAsync = true;

		protected abstract Task ExecuteAsync(IRuleContext context);

		internal Task RunAsync(IRuleContext context) => ExecuteAsync(context);
	}

	public class BrokenRule
	{
		internal BrokenRule(string property, string description)
		{
			Property = property;
			Description = description;
		}

		public string Property { get; }
		public string Description { get; }
	}

	public class BrokenRulesCollection : List<BrokenRule>
	{
	}

	/// <summary>The rules of one object: property rules per type, broken results per object, and object authorization per type.</summary>
	public class BusinessRules
	{
		private static readonly ConcurrentDictionary<Type, List<BusinessRuleBase>> _typeRules = new();
		private static readonly Dictionary<Type, List<IsInRole>> _authorization = new();
		private readonly Core.BusinessBase _target;
		private List<BusinessRuleBase> _rules;

		internal BusinessRules(Core.BusinessBase target) => _target = target;

		internal List<(BusinessRuleBase Rule, BrokenRule Broken)> Broken { get; } = new();

		private List<BusinessRuleBase> Rules
		{
			get
			{
				if (_rules == null)
					lock (_typeRules)
					{
						var type = _target.GetType();
						if (_typeRules.TryGetValue(type, out var rules))
							_rules = rules;
						else
						{
							_rules = DataAnnotationRule.For(type);
							_target.AddBusinessRules();
							_typeRules[type] = _rules;
						}
					}
				return _rules;
			}
		}

		public void AddRule(BusinessRuleBase rule) => Rules.Add(rule);

		public void CheckRules() => Run(Rules.Where(r => r.RunMode != RunModes.DenyCheckRules));

		public Task CheckRulesAsync() => Task.WhenAll(Run(Rules.Where(r => r.RunMode != RunModes.DenyCheckRules)));

		internal void PropertyChanged(IPropertyInfo property) =>
			Run(Rules.Where(r => r.PrimaryProperty == property || r.InputProperties.Contains(property)));

		/// <summary>Runs the sync rules and starts the async ones, returning them.</summary>
		private List<Task> Run(IEnumerable<BusinessRuleBase> rules)
		{
			var started = new List<Task>();
			foreach (var rule in rules.ToList())
			{
				if (rule.RunMode == RunModes.DenyOnServerSidePortal && DataPortal.IsRunning)
					continue;
				var context = new RuleContext(_target, rule);
				if (rule is BusinessRuleAsync asyncRule)
					started.Add(RunAsync(asyncRule, context));
				else
				{
					((IBusinessRule)rule).Execute(context);
					Apply(rule, context);
				}
			}
			return started;
		}

		private async Task RunAsync(BusinessRuleAsync rule, RuleContext context)
		{
			_target.BusyStep(1);
			DataPortal.Leave();
			try
			{
				await rule.RunAsync(context);
			}
			catch (Exception ex)
			{
				context.AddErrorResult(ex.Message);
			}
			Apply(rule, context);
			_target.BusyStep(-1);
		}

		private void Apply(BusinessRuleBase rule, RuleContext context)
		{
			foreach (var value in context.OutValues)
				_target.StoreConverted(value.Key, value.Value);
			Broken.RemoveAll(b => b.Rule == rule);
			foreach (var error in context.Errors)
				Broken.Add((rule, new BrokenRule(rule.PrimaryProperty.Name, error)));
		}

		public static void AddRule(Type objectType, IsInRole rule)
		{
			lock (_authorization)
				RulesFor(objectType).Add(rule);
		}

		/// <summary>Whether ApplicationContext.User may do the action; a type without a rule for it allows it.</summary>
		internal static bool HasPermission(AuthorizationActions action, Type objectType)
		{
			List<IsInRole> rules;
			lock (_authorization)
				rules = RulesFor(objectType).Where(r => r.Action == action).ToList();
			return rules.Count == 0 || rules.Any(r => r.Allows(ApplicationContext.User));
		}

		/// <summary>Found by convention: the type's public static AddObjectAuthorizationRules(), run once.</summary>
		private static List<IsInRole> RulesFor(Type objectType)
		{
			if (_authorization.TryGetValue(objectType, out var rules))
				return rules;
			_authorization[objectType] = rules = new List<IsInRole>();
			for (var t = objectType; t != null; t = t.BaseType)
			{
				var method = t.GetMethod("AddObjectAuthorizationRules",
					BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (method != null)
				{
					method.Invoke(null, null);
					break;
				}
			}
			return rules;
		}
	}

	internal sealed class RuleContext : IRuleContext
	{
		internal RuleContext(Core.BusinessBase target, BusinessRuleBase rule)
		{
			Target = target;
			foreach (var property in rule.InputProperties.Append(rule.PrimaryProperty))
				InputPropertyValues[property] = target.ReadValue(property);
		}

		public object Target { get; }
		public Dictionary<IPropertyInfo, object> InputPropertyValues { get; } = new();
		internal Dictionary<IPropertyInfo, object> OutValues { get; } = new();
		internal List<string> Errors { get; } = new();

		/// <summary>
		/// The stopProcessing flag is ignored, so the remaining rules for the property still run.
		/// In CSLA, a success result with stopProcessing set skips the rest of that property's
		/// rules.
		/// </summary>
		public void AddSuccessResult(bool stopProcessing)
		{
		}

		public void AddErrorResult(string description) => Errors.Add(description);

		public void AddOutValue(IPropertyInfo property, object value) => OutValues[property] = value;

		public P GetInputValue<P>(IPropertyInfo property) => (P)InputPropertyValues[property];
	}

	/// <summary>A DataAnnotations attribute on a registered property, run as a rule.</summary>
	internal sealed class DataAnnotationRule : BusinessRuleBase, IBusinessRule
	{
		private readonly ValidationAttribute _attribute;

		private DataAnnotationRule(IPropertyInfo property, ValidationAttribute attribute) : base(property) => _attribute = attribute;

		internal static List<BusinessRuleBase> For(Type type)
		{
			var rules = new List<BusinessRuleBase>();
			var clrProperties = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (var property in PropertyRegistry.For(type))
				foreach (var clrProperty in clrProperties.Where(p => p.Name == property.Name).Take(1))
					foreach (var attribute in clrProperty.GetCustomAttributes<ValidationAttribute>())
						rules.Add(new DataAnnotationRule(property, attribute));
			return rules;
		}

		public void Execute(IRuleContext context)
		{
			var value = context.InputPropertyValues[PrimaryProperty];
			var result = _attribute.GetValidationResult(value, new ValidationContext(context.Target) { MemberName = PrimaryProperty.Name });
			if (result != ValidationResult.Success)
				context.AddErrorResult(result.ErrorMessage);
		}
	}
}

namespace Csla.Rules.CommonRules
{
	/// <summary>Object authorization: the action is allowed to users in any of the roles.</summary>
	public class IsInRole
	{
		private readonly string[] _roles;

		public IsInRole(AuthorizationActions action, params string[] roles)
		{
			Action = action;
			_roles = roles;
		}

		public AuthorizationActions Action { get; }

		/// <summary>
		/// An IsInRole built with no roles denies every user here. CSLA's IsInRole grants the
		/// action when its role list is empty.
		/// </summary>
		internal bool Allows(IPrincipal user) => user != null && _roles.Any(user.IsInRole);
	}
}
