/*
 * Contract for changing a design version's status through a single asynchronous DTO round trip.
 */
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IDesignVersionStatusUpdaterRepository
  {
    Task<DesignVersionStatusUpdaterDTO> UpdateStatusAsync(DesignVersionStatusUpdaterDTO data);
  }
}
