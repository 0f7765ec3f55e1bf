/*
 * Flat row for one statistic record. It holds issuer and recipient CNPJs, in/out direction, date,
 * outcome kind, ambient, municipality code and an abort flag.
 */
using System;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.VO
{
  public class StatisticsVO
  {
    public bool Aborted { get; set; }

    public string Cnpj { get; set; }

    public string CnpjDest { get; set; }

    public DocumentTypeEnum DocumentType { get; set; }

    public DateTime StatisticsDate { get; set; }

    public StatisticsKindEnum Kind { get; set; }

    public long StatisticsId { get; set; }

    public TypeOfAmbientEnum TypeOfAmbient { get; set; }

    public int Cmun { get; set; }
  }
}
