/*
 * CSLA rule that marks its single property invalid unless it names an existing file; File.Exists
 * also returns false for null or malformed paths.
 */
using System.Collections.Generic;
using System.IO;
using Csla.Core;
using Csla.Rules;

namespace CalneDor.Core.Templating.Rules
{
	internal class PathAndFileNameExistsRule : BusinessRuleBase, IBusinessRule
	{
		public PathAndFileNameExistsRule( IPropertyInfo inputPropertyInfo) : base(inputPropertyInfo)
		{
			InputProperties.Add(inputPropertyInfo);
		}

		public override bool IsAsync { get; protected set; }

		public void Execute(IRuleContext context)
		{
			// The property being checked is the only input, added in the constructor.
			string pathAndFileName = (string) ((Dictionary<IPropertyInfo, object>) context.InputPropertyValues)[InputProperties[0]];
			if (File.Exists(pathAndFileName))
			{
				context.AddSuccessResult(false);
				return;
			}

			context.AddErrorResult("The file does not exist");
		}
	}
}
