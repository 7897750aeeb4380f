/*
 * Serializable carrier for one risk's fields, passed between IPotentialRiskRepository and the
 * business objects. PotentialRiskEdit fills and reads all ten properties, and PotentialRiskInfo
 * reads all ten.
 */
using System;

namespace CalneDor.Core.Settings.PotentialRisks.DataAccess
{
  [Serializable]
  public class PotentialRiskDTO
  {
    public int PotentialRiskId { get; set; }
    public string PotentialRiskCode { get; set; }
    public string RiskTitle { get; set; }
    public string RiskDescription { get; set; }
    public bool IsVisible { get; set; }
    public int Sequence { get; set; }
    public DateTime CreatedAt { get; set; }
    public string CreatedBy { get; set; }
    public DateTime UpdatedAt { get; set; }
    public string UpdatedBy { get; set; }
  }
}
