/*
 * Builds verification chains for the NFe 4.00 invoice-reference record and for address, place and
 * vehicle groups. Each chain is one nested constructor expression in which a link takes its
 * successor as the first argument, followed by record id, group, tag, a flag for whether the field
 * may be blank, and the field's rules. Links are therefore written innermost first: read
 * bottom-up, the field tags give the order in which links follow one another after
 * RecordNumberChain. RegisterNFeRecopiRequestNFCommand stores its chain in ChainSingleton under a
 * command type, while the other methods return a new chain for the given id and group, so one
 * field layout serves several record kinds.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {
        /// <summary>
        /// Record 1200, group &lt;NF&gt;: Numero and Serie as integers without zero, three dates in
        /// the Brazilian short date pattern, then Valor with Length15 and Length2 limits.
        /// DataEntrada and DataSaida may be blank; the other fields are required.
        /// </summary>
        private static void RegisterNFeRecopiRequestNFCommand()
        {
            IVerifyChain registrarRecopi = new RecordNumberChain(
                 new NumericIntegerWithoutZeroChain(
                    new NumericIntegerWithoutZeroChain(
                         new RegexPatternChain(
                              new RegexPatternChain(
                                   new RegexPatternChain(
                                        new NumericDecimalPlacesChain(null, "1200", "<NF>", "Valor", false, ChainsConstants.Length15, ChainsConstants.Length2),
                                        "1200", "<NF>", "DataSaida", true, ChainsConstants.BrazillianShortDatePattern, ChainsConstants.BrazillianShortDateMsg),
                                   "1200", "<NF>", "DataEntrada", true, ChainsConstants.BrazillianShortDatePattern, ChainsConstants.BrazillianShortDateMsg),
                              "1200", "<NF>", "DataEmissao", false, ChainsConstants.BrazillianShortDatePattern, ChainsConstants.BrazillianShortDateMsg),
                         "1200", "<NF>", "Serie", false, ChainsConstants.Length3, ChainsConstants.Length1, true),
                    "1200", "<NF>", "Numero", false, ChainsConstants.Length9, ChainsConstants.Length1, false)
                );

            // The chain is stored under the command's type.
            ChainSingleton.Instance.Register(typeof(ConvertData.Commands.NFe400.Recopi.NFeRecopiRequestNFCommand), registrarRecopi);
        }
        /// <summary>
        /// Address chain, in link order: xLgr, nro, xCpl, xBairro, cMun, xMun, UF from EnumUf, then
        /// CEP, cPais checked by pattern, xPais and fone. Street, number, district, city code, city
        /// name and UF are required; complement, CEP, country and phone may be blank.
        /// </summary>
        private static IVerifyChain ExecuteAddressNfe(string id, string grupo)
        {
            // The outermost field link is xLgr, written last; fone, next to the null successor, is
            // the final link.
            return new RecordNumberChain(
                     new CharactersChain(
                          new CharactersChain(
                               new CharactersChain(
                                    new CharactersChain(
                                         new NumericIntegerWithZeroChain(
                                              new CharactersChain(
                                                   new EnumChain(
                                                        new NumericIntegerWithZeroChain(
                                                             new RegexPatternChain(
                                                                  new CharactersChain(
                                                                       new NumericIntegerWithZeroChain(
                                                                            null,
                                                                            id, grupo, "fone", true, ChainsConstants.Length6, ChainsConstants.Length14),
                                                                       id, grupo, "xPais", true, ChainsConstants.Length2, ChainsConstants.Length60, false),
                                                                  id, grupo, "cPais", true, ChainsConstants.cPaisPattern, ChainsConstants.cPaisMsg),
                                                             id, grupo, "CEP", true, ChainsConstants.Length8, ChainsConstants.Length8),
                                                        id, grupo, "UF", false, ChainsConstants.EnumUf),
                                                   id, grupo, "xMun", false, ChainsConstants.Length2, ChainsConstants.Length60, false),
                                              id, grupo, "cMun", false, ChainsConstants.Length7, ChainsConstants.Length7),
                                         id, grupo, "xBairro", false, ChainsConstants.Length2, ChainsConstants.Length60, false),
                                    id, grupo, "xCpl", true, ChainsConstants.Length1, ChainsConstants.Length60, false),
                               id, grupo, "nro", false, ChainsConstants.Length1, ChainsConstants.Length60, false),
                          id, grupo, "xLgr", false, ChainsConstants.Length2, ChainsConstants.Length60, false));
        }
        /// <summary>
        /// Issuer address in the same order as ExecuteAddressNfe, except that CEP is required, UF
        /// uses EnumUfEmi, and country code and name are checked against the EnumCPaisEnderEmi and
        /// EnumXPaisEmi lists instead of a pattern and free text.
        /// </summary>
        private static IVerifyChain ExecuteAddressEmi(string id, string grupo)
        {
            return new RecordNumberChain(
                     new CharactersChain(
                          new CharactersChain(
                               new CharactersChain(
                                    new CharactersChain(
                                         new NumericIntegerWithZeroChain(
                                              new CharactersChain(
                                                   new EnumChain(
                                                        new NumericIntegerWithZeroChain(
                                                             new EnumChain(
                                                                  new EnumChain(
                                                                       new NumericIntegerWithZeroChain(
                                                                            null,
                                                                            id, grupo, "fone", true, ChainsConstants.Length6, ChainsConstants.Length14),
                                                                       id, grupo, "xPais", true, ChainsConstants.EnumXPaisEmi),
                                                                  id, grupo, "cPais", true, ChainsConstants.EnumCPaisEnderEmi),
                                                             id, grupo, "CEP", false, ChainsConstants.Length8, ChainsConstants.Length8),
                                                        id, grupo, "UF", false, ChainsConstants.EnumUfEmi),
                                                   id, grupo, "xMun", false, ChainsConstants.Length2, ChainsConstants.Length60, false),
                                              id, grupo, "cMun", false, ChainsConstants.Length7, ChainsConstants.Length7),
                                         id, grupo, "xBairro", false, ChainsConstants.Length2, ChainsConstants.Length60, false),
                                    id, grupo, "xCpl", true, ChainsConstants.Length1, ChainsConstants.Length60, false),
                               id, grupo, "nro", false, ChainsConstants.Length1, ChainsConstants.Length60, false),
                          id, grupo, "xLgr", false, ChainsConstants.Length2, ChainsConstants.Length60, false));
        }
        /// <summary>
        /// Place chain, in link order: optional CNPJ/CPF, the address fields up to UF, an optional
        /// xNome, then CEP, cPais from EnumTPais, xPais, fone, email, and IE checked by the
        /// TIeDestNaoIsento pattern. Unlike the address chains, UF may be blank here.
        /// </summary>
        private static IVerifyChain ExecuteLocal(string id, string grupo)
        {
            return new RecordNumberChain(
                     new CnpjCpfChain (
                          new CharactersChain(
                               new CharactersChain(
                                    new CharactersChain(
                                         new CharactersChain(
                                              new NumericIntegerWithZeroChain(
                                                   new CharactersChain(
                                                        new EnumChain(
                                                             new CharactersChain(
                                                                  new NumericIntegerWithZeroChain(
                                                                       new EnumChain(
                                                                            new CharactersChain(
                                                                                 new NumericIntegerWithZeroChain(
                                                                                      new CharactersChain(
                                                                                           new RegexPatternChain(
                                                                                                null,
                                                                                                id, grupo, "IE", true, ChainsConstants.TIeDestNaoIsentoPattern, ChainsConstants.TIeDestNaoIsentoMsg),
                                                                                           id, grupo, "email", true, ChainsConstants.Length1, ChainsConstants.Length60),
                                                                                      id, grupo, "fone", true, ChainsConstants.Length6, ChainsConstants.Length14),
                                                                                 id, grupo, "xPais", true, ChainsConstants.Length2, ChainsConstants.Length60, false),
                                                                            id, grupo, "cPais", true, ChainsConstants.EnumTPais),
                                                                       id, grupo, "CEP", true, ChainsConstants.Length8, ChainsConstants.Length8),
                                                                  id, grupo, "xNome", true, ChainsConstants.Length2, ChainsConstants.Length60),
                                                             id, grupo, "UF", true, ChainsConstants.EnumUf),
                                                        id, grupo, "xMun", false, ChainsConstants.Length2, ChainsConstants.Length60, false),
                                                   id, grupo, "cMun", false, ChainsConstants.Length7, ChainsConstants.Length7),
                                              id, grupo, "xBairro", false, ChainsConstants.Length2, ChainsConstants.Length60, false),
                                         id, grupo, "xCpl", true, ChainsConstants.Length1, ChainsConstants.Length60, false),
                                    id, grupo, "nro", false, ChainsConstants.Length1, ChainsConstants.Length60, false),
                               id, grupo, "xLgr", false, ChainsConstants.Length2, ChainsConstants.Length60, false),
                          id, grupo, "CNPJ/CPF", true));
        }
        /// <summary>
        /// Vehicle chain: a required placa checked by pattern, then an optional UF from
        /// EnumUfNFe400, then an optional RNTC as free text.
        /// </summary>
        private static IVerifyChain ExecuteVehicle(string id, string grupo)
        {
            return new RecordNumberChain(
                     new RegexPatternChain(
                          new EnumChain(
                               new CharactersChain(
                                    null,
                                    id, grupo, "RNTC", true, ChainsConstants.Length1, ChainsConstants.Length20),
                               id, grupo, "UF", true, ChainsConstants.EnumUfNFe400),
                          id, grupo, "placa", false, ChainsConstants.PlateTVehiclePattern, ChainsConstants.msgPlate));
        }
    }
}
