/*
 * Contract for an unfiltered, asynchronous list of data type records.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages.DataAccess
{
  public interface IDataTypeRepository
  {
    Task<IList<DataTypeDTO>> FetchListAsync();
  }
}
