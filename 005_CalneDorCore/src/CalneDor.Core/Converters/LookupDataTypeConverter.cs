using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.Core.CodeGen;
using CalneDor.Core.Languages;
using JetBrains.Annotations;

namespace CalneDor.Core.Converters
{
	/// <summary>
	/// Data Type converter that uses pre-defined values from a lookup table to convert a <see cref="DataType"/> to a
	/// suitable target language value.
	/// </summary>
	[Serializable]
	[PublicAPI]
	public class LookupDataTypeConverter : IDataTypeConverter
	{
		private DataTypeConversionList _conversionList;

		/// <summary>
		/// Asynchronously initialises the data type converter based on the supplied language identifier.
		/// </summary>
		/// <param name="languageId">Language identifier to initialise for.</param>
		public async Task InitialiseAsync(int languageId)
		{
			_conversionList = await DataTypeConversionList.GetDataTypeConversionListAsync(languageId);
		}

		/// <summary>
		/// Retrieves the primary target type name 
		/// </summary>
		/// <param name="context">Generation context</param>
		/// <param name="field">Field to retrieve data type for</param>
		/// <returns></returns>
		public string GetTypeName(GenerationContext context, Field field)
		{

			var tokens = new Dictionary<string, string>
			{ };
			var conversionInfo =
				_conversionList.FirstOrDefault(inf => inf.DataType == field.DataType);
			if (conversionInfo == null)
				throw new ArgumentOutOfRangeException("DataType");

			var dataSizeString = CreateDataSizeString(context, field, conversionInfo);
			tokens.Add("dataSizeString", dataSizeString);
			tokens.Add("dataTypeName", conversionInfo.DataType.ToString());
			var result = Tokeniser.Replace(conversionInfo.DataTypeNamingTemplate, tokens);
			return result;
		}

		private string CreateDataSizeString(GenerationContext context, Field field, DataTypeConversionInfo conversionInfo)
		{
			string result;
			var tokens = new Dictionary<string, string>
			{ };
			result = field.DataLength.ToString();
			if (field.DataLength > conversionInfo.MaxSize)
			{
				tokens.Add("dataSizeString", result);
				result = Tokeniser.Replace(conversionInfo.ExcessiveDataSizeNamingTemplate, tokens);
			}
			tokens["dataSizeString"] = result;
			result = Tokeniser.Replace(conversionInfo.DataSizeNamingTemplate, tokens);
			return result;
		}
	}
}
