/*
 * Carries the artefact id, the GeneratedBy text and the time of one generation record.
 */
using System;

namespace CalneDor.Core.CodeGen.DataAccess
{
  public class ArtefactGenerationRecorderDTO
  {
    public int ArtefactId { get; set; }
    public string GeneratedBy { get; set; }
    public DateTime GeneratedAt { get; set; }
  }
}
