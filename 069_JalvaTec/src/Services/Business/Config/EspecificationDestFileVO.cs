/*
 * Describes one destination-file rule: a Cnpj and search text mapped to a repository path,
 * together with a BreakForSerie flag.
 */
using System;
using System.CodeDom;
using System.Data.SqlClient;
using System.Xml.Serialization;

using JalvaTec.Util.Manager;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Util;
using Microsoft.Win32;

namespace JalvaTec.Services.Business.Config
{
    public class EspecificationDestFileVO
    {
        public EspecificationDestFileVO()
        {
            BreakForSerie = false;
        }

        /// <summary>
        /// Sets all four fields at once; the parameterless constructor leaves the three strings
        /// null and BreakForSerie false.
        /// </summary>
        public EspecificationDestFileVO(String cnpj, String search, String repositoryPath, Boolean breakForSerie)
        {
            Cnpj = cnpj;
            Search = search;
            RepositoryPath = repositoryPath;
            BreakForSerie = breakForSerie;
        }

        public String RepositoryPath { get; set; }
        public String Search { get; set; }
        public String Cnpj { get; set; }
        public Boolean BreakForSerie { get; set; }
    }
}
