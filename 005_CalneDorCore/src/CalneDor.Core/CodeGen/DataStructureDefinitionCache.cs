using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.CodeGen
{
  /// <summary>
  /// Provides a scratchpad style cache for aggregated data structure definitions (e.g. Fields that make up a DataStructure and inherited from templates).
  /// </summary>
  public class DataStructureDefinitionCache
  {
    private readonly IDataStructureDefinitionFactory _dataStructureDefinitionFactory;
    private readonly Dictionary<int, DataStructure> _dataStructures = new Dictionary<int, DataStructure>();

    public DataStructureDefinitionCache(IDataStructureDefinitionFactory dataStructureDefinitionFactory)
    {
      _dataStructureDefinitionFactory = dataStructureDefinitionFactory;
    }

    public async Task<DataStructure> GetDataStructureAsync(int dataStructureId)
    {
      if (dataStructureId == 0)
      {
        return null;
      }

      if (!_dataStructures.ContainsKey(dataStructureId))
      {
        var dataStructure = await _dataStructureDefinitionFactory.CreateDataStructureAsync(dataStructureId);

        _dataStructures.Add(dataStructureId, dataStructure);
      }

      return _dataStructures[dataStructureId];
    }
  }
}
