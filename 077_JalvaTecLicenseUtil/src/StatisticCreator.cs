/*
 * Builds per-CNPJ statistics for product usage reports. GenerateProductInOutEmpty creates a
 * skeleton for every enterprise licensed under one product code, holding today's date and empty
 * totals. ProcessInOut groups raw StatisticsVO records by calendar day. For each day it counts
 * records by kind and counts authorized records per municipality code. Dates are written with
 * ToDateTimeString.
 */
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.License.Util
{
    public static class StatisticCreator
    {
        public static ProductInOut GenerateProductInOutEmpty(LicenseVO licenseVO, string token, ProductCode productCode)
        {
            // A null license or an empty LicenseId yields null. A null Products list would throw
            // in the Where below.
            if (licenseVO == null || licenseVO.LicenseId.Equals(Guid.Empty))
                return null;

            var cnpjList = new List<Cnpj>();

            var emissionDateList = new List<EmissionDate>();
            emissionDateList.Add(new EmissionDate()
            {
                Data = DateTime.Now.Date.ToDateTimeString(),
                Totals = new Totals()
            });

            var productList = licenseVO.Products.Where(p => p.Code == (int)productCode).ToList();
            if (productList != null)
            {
                // Identifications are deduplicated across all matching products, so an enterprise
                // listed under two products yields one Cnpj entry. Every entry references the same
                // emissionDateList instance.
                foreach (var cnpjKey in productList.SelectMany(x => x.Enterprises.Select(y => y.Identification)).Distinct().ToList())
                {
                    var cnpj = new Cnpj()
                    {
                        Valor = cnpjKey,
                        DatasEmissao = emissionDateList
                    };
                    cnpjList.Add(cnpj);
                }
            }

            return new ProductInOut()
            {
                LicenseID = licenseVO.LicenseId,
                Token = token,
                CNPJ = cnpjList
            };
        }

        public static Cnpj ProcessInOut(List<StatisticsVO> productInOut, string cnpjKey)
        {
            var emmissionDateList = new List<EmissionDate>();

            // Grouping uses only the date part, so records from the same day at different times
            // fall into one EmissionDate.
            foreach (var emission in productInOut.GroupBy(x => x.StatisticsDate.Date))
            {
                var cities = emission.ToList().GroupBy(x => x.Cmun);

                var date = new EmissionDate()
                {
                    Data = emission.Key.ToDateTimeString(),
                    Totals = GenerateTotals(emission.ToList()),
                    TotalByCity = GenerateTotaisCidades(cities.ToList())
                };

                emmissionDateList.Add(date);
            }

            return new Cnpj()
            {
                Valor = cnpjKey,
                DatasEmissao = emmissionDateList
            };
        }

        /// <summary>
        /// TotalAuthor excludes aborted authorized records, while TotalAbort counts aborted records
        /// of any kind. Authorized transfers compare only the first eight characters of sender and
        /// destination CNPJ, but cancelled transfers compare the full strings. For example,
        /// 12345678000190 to 12345678000270 counts as an authorized transfer, but not as a
        /// cancelled one. Both kinds also need DocumentType In.
        /// </summary>
        private static Totals GenerateTotals(List<StatisticsVO> productInOut)
        {
            var listAuthor = FindStatistcsBy(productInOut, StatisticsKindEnum.Autorizado);
            var listCan = FindStatistcsBy(productInOut, StatisticsKindEnum.Cancelado);

            var total = new Totals()
            {
                TotalCan = listCan.Count,
                TotalAuthor = listAuthor.Where(x => !x.Aborted).Count(),
                TotalDen = FindStatistcsBy(productInOut, StatisticsKindEnum.Denegado).Count,
                TotalInut = FindStatistcsBy(productInOut, StatisticsKindEnum.Inutilizado).Count,
                TotalAbort = productInOut.Where(vo => vo.Aborted).Count(),
                TotalAuthorTransfer = listAuthor.Where(x => GetCnpjRaiz(x.Cnpj) == GetCnpjRaiz(x.CnpjDest) && x.DocumentType == DocumentTypeEnum.In).Count(),
                TotalCanTransfer = listCan.Where(x => x.Cnpj == x.CnpjDest && x.DocumentType == DocumentTypeEnum.In).Count()
            };

            return total;
        }

        private static List<StatisticsVO> FindStatistcsBy(List<StatisticsVO> statistics, StatisticsKindEnum statisticsKindEnum)
        {
            return statistics.FindAll(x => x.Kind.Equals(statisticsKindEnum));
        }

        private static List<Cidade> GenerateTotaisCidades(List<IGrouping<int, StatisticsVO>> list)
        {
            var cidades = new List<Cidade>();

            foreach (var cidade in list)
            {
                // Records with a municipality code of 0 or below are left out. Each city's value
                // counts authorized records only, aborted ones included.
                if (cidade.Key > 0)
                {
                    cidades.Add(new Cidade
                    {
                        cMun = cidade.Key.ToString(),
                        Value = cidade.Where(y => y.Kind == StatisticsKindEnum.Autorizado).Count()
                    });
                }
            }

            return cidades;
        }

        private static string GetCnpjRaiz(string cnpj)
        {
            string cnpjRaiz = string.Empty;

            // Null or whitespace gives an empty root, so two records that both lack a CNPJ compare
            // as equal roots.
            if (!string.IsNullOrWhiteSpace(cnpj))
            {
                cnpjRaiz = string.Join("", cnpj.Take(8));
            }

            return cnpjRaiz;
        }
    }
}
