/*
 * CSLA rule that splits a combined path into a directory and a file name and writes each one back
 * to a separate property of the object through out values. Those two properties are listed as
 * affected, so their own rules are rechecked after the write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Csla.Core;
using Csla.Rules;

namespace CalneDor.Core.Templating.Rules
{
	internal class SplitPathAndFileNameRule : BusinessRuleBase, IBusinessRule
	{
		private readonly IPropertyInfo _pathPropertyInfo;
		private readonly IPropertyInfo _fileNamePropertyInfo;

		public SplitPathAndFileNameRule( IPropertyInfo inputPropertyInfo, IPropertyInfo pathPropertyInfo, IPropertyInfo fileNamePropertyInfo) : base(inputPropertyInfo)
		{
			InputProperties.Add(inputPropertyInfo);
			AffectedProperties.Add(pathPropertyInfo);
			AffectedProperties.Add(fileNamePropertyInfo);

			_pathPropertyInfo = pathPropertyInfo;
			_fileNamePropertyInfo = fileNamePropertyInfo;
		}

		public override bool IsAsync { get; protected set; }

		public void Execute(IRuleContext context)
		{
			string pathAndFileName = (string) ((Dictionary<IPropertyInfo, object>) context.InputPropertyValues)[PrimaryProperty];

			// If the value contains invalid path characters, the targets are left unchanged but
			// the rule still passes, so no broken rule is reported for it here.
			if (CannotBeValid(pathAndFileName))
			{
				context.AddSuccessResult(false);
				return;
			}

			try
			{
				// For "C:\docs\report.txt" this gives "C:\docs" and "report.txt". If an exception
				// is thrown, the properties stay as they were and the rule still passes.
				string path = Path.GetDirectoryName(pathAndFileName);
				string fileName = Path.GetFileName(pathAndFileName);

				context.AddOutValue(_pathPropertyInfo, path);
				context.AddOutValue(_fileNamePropertyInfo, fileName);
			}
			catch (Exception)
			{ }

			context.AddSuccessResult(false);
		}

		private bool CannotBeValid(string pathAndFileName)
		{
			var invalidChars = Path.GetInvalidPathChars();
			return pathAndFileName.IndexOfAny(invalidChars) > -1;
		}
	}
}
