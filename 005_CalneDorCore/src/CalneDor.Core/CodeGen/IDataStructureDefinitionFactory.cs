/*
 * Contract for building a DataStructure asynchronously from its integer id.
 */
using System.Threading.Tasks;

namespace CalneDor.Core.CodeGen
{
  public interface IDataStructureDefinitionFactory
  {
    Task<DataStructure> CreateDataStructureAsync(int dataStructureId);
  }
}
