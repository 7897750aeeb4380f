/*
 * Contract for creating design versions, either as a clone or empty, each from its own DTO.
 */
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDesignVersionCreatorRepository
  {
    Task<DesignVersionCreationDTO> CreateCloneAsync(DesignVersionCreationDTO data);
    Task<EmptyDesignVersionCreationDTO> CreateEmptyAsync(EmptyDesignVersionCreationDTO data);
  }
}
