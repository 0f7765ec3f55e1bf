/*
 * Flat row for one NFC-e statistic. It holds the issuer CNPJ, document and emission type as raw
 * ints, the outcome kind, an abort flag, the job, concentrator and agent ids, and a date.
 */
using System;

namespace JalvaTec.License.VO
{
  public class StatisticsNFCeVO
  {
    public long StatisticsId { get; set; }

    public string Cnpj { get; set; }

    public Int32 DococumentType { get; set; }

    public Int32 EmissionType { get; set; }

    public JalvaTec.License.VO.Enum.StatisticsKindEnum Kind { get; set; }

    public Boolean Aborted { get; set; }

    public long JobId { get; set; }

    public long ConcentratorId { get; set; }

    public long AgentId { get; set; }

    public DateTime Date { get; set; }
  }
}
