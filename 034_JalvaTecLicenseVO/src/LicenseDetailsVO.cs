/*
 * Display-oriented view of a license. It holds the name, grace time and validation limit as text,
 * plus a list of product entries, each with a CNPJ, product code, license type and expiry date.
 */
using System;
using System.Collections.Generic;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.VO
{
  public class LicenseDetailsVO
  {
    public string Name { get; set; }

    public string GraceTime { get; set; }

    public string LimitForValidation { get; set; }

    public List<LicenseProductsDetailsVO> Products { get; set; }
  }

  public class LicenseProductsDetailsVO
  {
    public string CNPJ { get; set; } 

    public ProductCode Product { get; set; }

    public string LicenseType { get; set; }

    public DateTime ExpireDate { get; set; }
  }
}
