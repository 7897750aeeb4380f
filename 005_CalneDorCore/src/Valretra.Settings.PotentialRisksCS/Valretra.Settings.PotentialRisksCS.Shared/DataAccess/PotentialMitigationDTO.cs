/*
 * Serializable carrier for one mitigation's fields: its id and code, a PotentialRiskId linking it
 * to its parent risk, title, applicability and description text, visibility, ordering and audit
 * values. It holds data only.
 */
using System;

namespace CalneDor.Core.Settings.PotentialRisks.DataAccess
{
  [Serializable]
  public class PotentialMitigationDTO
  {
    public int PotentialMitigationId { get; set; }
    public string PotentialMitigationCode { get; set; }
    public int PotentialRiskId { get; set; }
    public string MitigationTitle { get; set; }
    public string MitigationApplicability { get; set; }
    public string MitigationDescription { get; set; }
    public bool IsVisible { get; set; }
    public int Sequence { get; set; }
    public DateTime CreatedAt { get; set; }
    public string CreatedBy { get; set; }
    public DateTime UpdatedAt { get; set; }
    public string UpdatedBy { get; set; }
  }
}
