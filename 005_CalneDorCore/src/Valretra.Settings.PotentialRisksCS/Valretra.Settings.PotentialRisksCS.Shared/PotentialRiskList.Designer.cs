namespace CalneDor.Core.Settings.PotentialRisks
{
  public partial class PotentialRiskList
  {
  }
}
