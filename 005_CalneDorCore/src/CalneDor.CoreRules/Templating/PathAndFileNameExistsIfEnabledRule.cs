/*
 * CSLA validation rule for an enabled template that has a source path: it requires the combined
 * path and file name to name an existing file.
 */
using System.Collections.Generic;
using System.IO;
using Csla.Core;
using Csla.Rules;

namespace CalneDor.Core.Templating.Rules
{
	internal class PathAndFileNameExistsIfEnabledRule : BusinessRuleBase, IBusinessRule
	{
		private readonly IPropertyInfo _isEnabledPropertyInfo;
		private readonly IPropertyInfo _sourcePathPropertyInfo;

		public PathAndFileNameExistsIfEnabledRule( 
			IPropertyInfo sourcePathAndFilenamePropertyInfo, 
			IPropertyInfo sourcePathPropertyInfo, 
			IPropertyInfo sourceSubPathPropertyInfo, 
			IPropertyInfo isEnabledPropertyInfo)
			: base(sourcePathAndFilenamePropertyInfo)
		{
			InputProperties.Add(sourcePathAndFilenamePropertyInfo);
			InputProperties.Add(sourcePathPropertyInfo);
			InputProperties.Add(isEnabledPropertyInfo);

			_sourcePathPropertyInfo = sourcePathPropertyInfo;
			_isEnabledPropertyInfo = isEnabledPropertyInfo;
		}

		public override bool IsAsync { get; protected set; }

		public void Execute(IRuleContext context)
		{
			// All three values are read from the input dictionary, so each property must have been
			// added to InputProperties in the constructor.
			bool isEnabled = (bool) (((Dictionary<IPropertyInfo, object>) context.InputPropertyValues)[_isEnabledPropertyInfo]);
			string path = (string) ((Dictionary<IPropertyInfo, object>) context.InputPropertyValues)[_sourcePathPropertyInfo];
			string pathAndFileName = (string) ((Dictionary<IPropertyInfo, object>) context.InputPropertyValues)[PrimaryProperty];

			// Passing false lets later rules still run. A disabled entry, or one with a blank
			// path, passes without touching the disk. For example, if the entry is enabled with
			// path "C:\t" and the full name "C:\t\a.txt" is missing, the rule gives the error.
			if (!isEnabled)
			{
				context.AddSuccessResult(false);
				return;
			}

			if (string.IsNullOrWhiteSpace(path))
			{
				context.AddSuccessResult(false);
				return;
			}

			if (!File.Exists(pathAndFileName))
			{
				context.AddErrorResult("The file does not exist");
				return;
			}

			context.AddSuccessResult(false);
		}
	}
}
