/*
 * Contract for the data type conversions of one language: a list fetch by language id, plus
 * asynchronous insert, update and delete by conversion id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages.DataAccess
{
  public interface IDataTypeConversionRepository
  {
    Task<IList<DataTypeConversionDTO>> FetchListAsync(int languageId);
    Task<DataTypeConversionDTO> InsertAsync(DataTypeConversionDTO data);
    Task<DataTypeConversionDTO> UpdateAsync(DataTypeConversionDTO data);
    Task DeleteAsync(int dataTypeConversionId);
  }
}
