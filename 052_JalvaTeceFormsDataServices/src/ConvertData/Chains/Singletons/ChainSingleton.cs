/*
 * Keeps one shared registry that maps a Type to an IVerifyChain, and offers builder methods that
 * assemble new validation chains for the address, party and vehicle field groups of the document
 * types. The first read of Instance creates the object and then, still inside the lock, runs a
 * static pass that calls RegisterAll on seven per-version singleton classes. Register stores a
 * chain under its type, and Chain looks it up again, returning null for a type that was never
 * registered. Each Execute method links nodes by passing each one as the first constructor
 * argument of the next, with RecordNumberChain outermost, and returns that outer node without
 * storing it in the registry.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    /// <summary>
    /// Only one instance is meant to exist: the constructor is private and Instance is the only
    /// place that calls it. The chains dictionary is an instance field, so every chain that is
    /// registered lives on the object that Instance returns.
    /// </summary>
    public class ChainSingleton
    {
        #region Atributos

        /// <summary>
        /// Guards only the lazy creation inside Instance. Chain locks on the dictionary itself, so
        /// lookups and creation use two separate monitors and do not block each other.
        /// </summary>
        private static Object lockObject = new Object();
        /// <summary>
        /// Stays null until the first read of Instance. It is assigned only at the single point
        /// inside the lock and is never cleared again, so after the first read every caller
        /// receives the same object.
        /// </summary>
        private static ChainSingleton _instance;

        #endregion

        #region Propriedades
        /// <summary>
        /// Built lazily, so the first caller pays for constructing the object and for the whole
        /// registration pass of the per-version chains. Later callers only take the lock and read
        /// the stored field.
        /// </summary>
        public static ChainSingleton Instance
        {
            get
            {
                // The lock is taken on every read, not just the first one, so callers serialise on
                // each access. A thread that arrives while another thread is still running
                // RegisterAll waits until registration returns before it gets the instance.
                lock (lockObject)
                {
                    // The null check sits inside the lock, so creation happens only once. For
                    // example, if two threads race on the first access, the second one enters
                    // after the first has left, finds the field non-null, and skips both
                    // construction and registration.
                    if (_instance == null)
                    {
                        // The field is assigned before RegisterAll runs, and C# lock (Monitor) is
                        // reentrant. Any code that RegisterAll runs on this same thread and that
                        // reads Instance therefore gets this object, instead of building a second
                        // instance and starting registration again.
                        _instance = new ChainSingleton();
                        // If RegisterAll throws, _instance has already been set. Later reads then
                        // return the object without retrying registration, and the exception
                        // reaches only the first caller.
                        RegisterAll();
                    }
                }
                // This read happens after the lock is released. The field was written inside the
                // lock and is never reset, so every caller gets the same reference.
                return _instance;
            }
        }
        #endregion

        #region Construtores

        /// <summary>
        /// Private, so that no outside code can create a second registry. The only route to an
        /// instance goes through Instance, which also triggers registration.
        /// </summary>
        private ChainSingleton()
        {
        }

        #endregion

        // Container for all the chains
        IDictionary<Type, IVerifyChain> chains = new Dictionary<Type, IVerifyChain>();

        #region Métodos

        /// <summary>
        /// Registra todas as cadeias de validação.
        /// </summary>
        private static void RegisterAll()
        {
            // Each per-version singleton's RegisterAll is called in the order listed here.
            // Register overwrites by key, so if two of these classes register under the same Type,
            // the one called later replaces the earlier chain.
            NFe400ChainSingleton.RegisterAll();
            CTe300ChainSingleton.RegisterAll();
            CTeOS300ChainSingleton.RegisterAll();

            // The 4.00 group runs after the 3.00 group. Because of the overwrite rule, this order
            // matters only where both groups use the same key.
            CTe400ChainSingleton.RegisterAll();            
            CTeSimp400ChainSingleton.RegisterAll();
            CTeOS400ChainSingleton.RegisterAll();

            // Called last, so any entry it stores under a Type that was already used replaces the
            // earlier chain.
            MDFe300ChainSingleton.RegisterAll();
        }

        /// <summary>
        ///  Registra um novo container
        /// </summary>
        /// <param name="tp"></param>
        /// <param name="chain"></param>
        public void  Register(Type tp, IVerifyChain chain)
        {
            // The indexer assignment adds a new key or replaces the chain already stored under tp.
            // Registering a type a second time therefore swaps the chain quietly, whereas
            // Dictionary.Add would throw. A null tp makes Dictionary throw ArgumentNullException.
            // A null chain is stored as it is, and Chain then returns null for that type, just as
            // it does for an unknown one.
            chains[tp] = chain;
        }

        /// <summary>
        ///  Obtém a instância do container que serviu para registrar o container
        /// </summary>
        /// <param name="tp"></param>
        /// <returns></returns>
        public IVerifyChain Chain(Type tp)
        {
            // Locks on the dictionary object rather than lockObject, so a lookup does not wait for
            // a caller that holds the creation lock.
            lock (chains)
            {
                // When tp is missing, TryGetValue leaves chain at its default of null, so callers
                // get null instead of a KeyNotFoundException and must check for it. A null tp
                // still throws ArgumentNullException.
                chains.TryGetValue(tp, out IVerifyChain chain);
                // The monitor is released when the lock block exits, and that includes leaving it
                // through this return.
                return chain;
            }
        }

        /// <summary>
        /// Execução do Chain para os dados de emitente
        /// </summary>
        public IVerifyChain ExecuteAddressEmi(string id, string grupo)
        {

            // Aplicando as primeiras regras
            IVerifyChain emitEnderPattern = new RecordNumberChain(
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
                                                                                        new NumericIntegerWithZeroChain(null, id, grupo, "fone", true,  ChainsConstants.Length6, ChainsConstants.Length14)
                                                                                        , id, grupo, "xPais", true,  ChainsConstants.EnumXPaisEmi)
                                                                                    ,id, grupo, "cPais", true,  ChainsConstants.EnumCPaisEnderEmi)
                                                                                ,id, grupo, "CEP", false,  ChainsConstants.Length8, ChainsConstants.Length8)
                                                                            ,id, grupo, "UF", false,  ChainsConstants.EnumUfEmi)
                                                                        ,id, grupo, "xMun", false,  ChainsConstants.Length2, ChainsConstants.Length60)
                                                                    ,id, grupo, "cMun", false,  ChainsConstants.Length7, ChainsConstants.Length7)
                                                                ,id, grupo, "xBairro", false,  ChainsConstants.Length2, ChainsConstants.Length60)
                                                            ,id, grupo, "xCpl", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                        ,id, grupo, "nro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                    ,id, grupo, "xLgr", false,  ChainsConstants.Length2, ChainsConstants.Length60)
                                            );

            // A new chain is allocated on every call and is not stored in the registry. Following
            // the first-argument links from the outer RecordNumberChain gives xLgr, nro, xCpl,
            // xBairro, cMun, xMun, UF, CEP, cPais, xPais and fone; the fone node receives null as
            // its next and ends the chain. UF, cPais and xPais go through EnumChain against the
            // Emi lists EnumUfEmi, EnumCPaisEnderEmi and EnumXPaisEmi. The boolean flag is true
            // for xCpl, xPais, cPais and fone and false for CEP and the rest. xBairro's lower
            // bound is Length2.
            return emitEnderPattern;
        }

        /// <summary>
        /// Execução do Chain para os dados de destinatário
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteAddressNfe(string id, string grupo)
        {
            // Aplicando as primeiras regras ENDERECO DESTINATARIO
            IVerifyChain destEnderPattern = new RecordNumberChain(
                                            new CharactersChain(
                                                 new CharactersChain(
                                                     new CharactersChain(
                                                          new CharactersChain(
                                                              new NumericIntegerWithZeroChain(
                                                                  new CharactersChain(
                                                                      new EnumChain(
                                                                          new NumericIntegerWithZeroChain(
                                                                              new EnumChain(
                                                                                  new CharactersChain(
                                                                                      new NumericIntegerWithZeroChain(null, id, grupo, "fone", true,  ChainsConstants.Length6, ChainsConstants.Length14)
                                                                                      , id, grupo, "xPais", true,  ChainsConstants.Length2, ChainsConstants.Length60)
                                                                                  , id, grupo, "cPais", true,  ChainsConstants.EnumTPais)
                                                                              , id, grupo, "CEP", true ,  ChainsConstants.Length8, ChainsConstants.Length8)
                                                                          ,id, grupo, "UF", false,  ChainsConstants.EnumUf)
                                                                      ,id, grupo, "xMun", false,  ChainsConstants.Length2, ChainsConstants.Length60)
                                                                  ,id, grupo, "cMun", false,  ChainsConstants.Length7, ChainsConstants.Length7)
                                                              ,id, grupo, "xBairro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                          ,id, grupo, "xCpl", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                     ,id, grupo, "nro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                 ,id, grupo, "xLgr", false,  ChainsConstants.Length2, ChainsConstants.Length60)
                                              );

            // The field order is the same as in ExecuteAddressEmi, with fone innermost, but
            // several nodes differ. xPais is a CharactersChain bounded by Length2 and Length60
            // instead of an enum check. cPais uses EnumTPais and UF uses EnumUf. CEP gets true in
            // the flag. xBairro's lower bound drops to Length1. id and grupo reach every node
            // unchanged, so all nodes from one call share them.
            return destEnderPattern;
        }

        /// <summary>
        /// Execução do Chain para os dados de remetente/prestador/tomador
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteLocal(string id, string grupo)
        {
            //  Obtém o CPF/CNPJ e valida
            IVerifyChain cnpjPattern = new RecordNumberChain(
                                            new CnpjCpfChain(
                                                new CharactersChain(
                                                    new CharactersChain(
                                                        new CharactersChain(
                                                            new CharactersChain(
                                                                new NumericIntegerWithZeroChain(
                                                                    new CharactersChain(
                                                                        new EnumChain(null, id, grupo,  "UF", false,  ChainsConstants.EnumUf)
                                                                     ,id, grupo, "xMun", false,  ChainsConstants.Length2, ChainsConstants.Length60)
                                                                 ,id, grupo, "cMun", false,  ChainsConstants.Length7, ChainsConstants.Length7)
                                                             ,id, grupo, "xBairro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                         ,id, grupo, "xCpl", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                     ,id, grupo, "nro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                 ,id, grupo, "xLgr", false,  ChainsConstants.Length2, ChainsConstants.Length60)
                                             , id, grupo, "CNPJ/CPF", false)
                                           );


            // The address nodes sit under two outer levels: RecordNumberChain, then CnpjCpfChain
            // for the field "CNPJ/CPF". CnpjCpfChain takes only the next node, id, grupo, the
            // field name and the flag, with no bounds. Below it come xLgr, nro, xCpl, xBairro,
            // cMun, xMun and then UF, which is innermost with a null next. This chain has no CEP,
            // cPais, xPais or fone nodes. Both xMun and xLgr start at Length2.
            return cnpjPattern;
        }

        /// <summary>
        /// Execução do Chain para os dados de Vehicle
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteVehicle(string id, string grupo)
        {
            // Obtém a Placa do Veículo
            IVerifyChain placaTremPattern = new RecordNumberChain(
                                                new RegexPatternChain(
                                                    new EnumChain(
                                                        new CharactersChain(null, id, grupo, "RNTC", true,  ChainsConstants.Length1, ChainsConstants.Length20)
                                                    , id, grupo, "UF", false,  ChainsConstants.EnumUf)
                                                , id, grupo,  "placa", false,  ChainsConstants.PlateTVehiclePattern,  ChainsConstants.msgPlate)
                                            );


            // RecordNumberChain holds three nodes. placa is a RegexPatternChain that takes
            // PlateTVehiclePattern as its pattern and msgPlate as its message. UF is checked
            // against EnumUf. RNTC is innermost, a CharactersChain between Length1 and Length20,
            // and it is the only one of the three with its flag set true.
            return placaTremPattern;
        }

        /// <summary>
        /// Endereço do emitente 3.00 da CTe 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="grupo"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteAddressCte300(string id, string grupo)
        {
            // Aplicando as primeiras regras ENDERECO TOMADOR da CTe 3.00
            IVerifyChain tomaEnderPattern = new RecordNumberChain(
                                                new CharactersRegexPatternChain(
                                                    new CharactersRegexPatternChain(
                                                        new CharactersRegexPatternChain(
                                                            new CharactersRegexPatternChain(
                                                                new RegexPatternChain(
                                                                    new CharactersRegexPatternChain(
                                                                        new RegexPatternChain(
                                                                            new EnumChain(
                                                                                new RegexPatternChain(
                                                                                    new CharactersRegexPatternChain(null,id, grupo, "xPais", true,  2, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                                                                ,id, grupo, "cPais", true,  ChainsConstants.TcPaisCTe,  ChainsConstants.msgTcPaisCTe)
                                                                            ,id, grupo, "UF", false,  ChainsConstants.TUfCTeEnum)
                                                                        ,id, grupo, "CEP", true,  ChainsConstants.TCEPCTe,  ChainsConstants.msgTCEPCTe)
                                                                    ,id, grupo, "xMun", false,  2, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                                                ,id, grupo, "cMun", false,  ChainsConstants.TCodMunIBGECTe,  ChainsConstants.msgTCodMunIBGECTe)
                                                            ,id, grupo, "xBairro", false,  2, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                                        ,id, grupo, "xCpl", true,  1, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                                    ,id, grupo, "nro", false,  1, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                                ,id, grupo, "xLgr", false,  2, 255,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                              );

            // Text fields here do not use constant lengths. They use CharactersRegexPatternChain
            // with literal bounds plus the TStringCTe pattern and msgTStringCTe message. cPais,
            // CEP and cMun use RegexPatternChain, each with its own pattern and message pair.
            // Bounds from the arguments: xLgr runs from 2 to 255, nro and xCpl from 1 to 60, and
            // xBairro, xMun and xPais from 2 to 60. UF is checked against TUfCTeEnum, xPais is
            // innermost, and the chain has no fone node.
            return tomaEnderPattern;
        }

        /// <summary>
        /// Endereço do emitente 4.00 e OS 3.00 da CTe 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="grupo"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteAddressCte(string id, string grupo)
        {
            // Aplicando as primeiras regras ENDERECO TOMADOR da CTe 4.00
            IVerifyChain tomaEnderPattern = new RecordNumberChain(
                                            new CharactersChain(
                                                 new CharactersChain(
                                                     new CharactersChain(
                                                          new CharactersChain(
                                                              new NumericIntegerWithZeroChain(
                                                                  new CharactersChain(
                                                                      new NumericIntegerWithZeroChain(
                                                                          new EnumChain(
                                                                              new NumericIntegerWithZeroChain(
                                                                                  new CharactersChain(null, id, grupo, "xPais", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                                                  , id, grupo, "cPais", true,  ChainsConstants.Length1, ChainsConstants.Length4)
                                                                              ,id, grupo, "UF", false,  ChainsConstants.EnumUf)
                                                                          , id, grupo, "CEP", true,  ChainsConstants.Length8, ChainsConstants.Length8)
                                                                      ,id, grupo, "xMun", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                                  ,id, grupo, "cMun", false,  ChainsConstants.Length7, ChainsConstants.Length7)
                                                              ,id, grupo, "xBairro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                          ,id, grupo, "xCpl", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                     ,id, grupo, "nro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                 ,id, grupo, "xLgr", false,  ChainsConstants.Length1, ChainsConstants.Length255)
                                              );

            // The field order matches ExecuteAddressCte300, with xPais innermost, but every bound
            // comes from ChainsConstants. cPais is a NumericIntegerWithZeroChain from Length1 to
            // Length4. CEP and cMun receive equal lower and upper constants, Length8 and Length7
            // respectively. xLgr goes up to Length255. xMun, xBairro and xPais all start at
            // Length1, and UF uses EnumUf.
            return tomaEnderPattern;
        }

        /// <summary>
        /// Endereço completo do documento CTe 103
        /// </summary>
        /// <param name="id"></param>
        /// <param name="grupo"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteAddressEmitCte103(string id, string grupo)
        {
            // Aplicando as primeiras regras ENDERECO EMITENTE
            IVerifyChain emitEnderPattern = new RecordNumberChain(
                                            new CharactersChain(
                                                 new CharactersChain(
                                                     new CharactersChain(
                                                          new CharactersChain(
                                                                  new NumericIntegerWithZeroChain(
                                                                      new CharactersChain(
                                                                          new NumericIntegerWithZeroChain(
                                                                              new EnumChain(
                                                                                  new NumericIntegerWithZeroChain(
                                                                                      new CharactersChain(
                                                                                       new NumericIntegerWithZeroChain(null, id, grupo, "fone", true,  ChainsConstants.Length7, ChainsConstants.Length12)
                                                                                       , id, grupo, "xPais", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                                                      , id, grupo, "cPais", true,  ChainsConstants.Length4, ChainsConstants.Length4)
                                                                                 , id, grupo, "UF", false,  ChainsConstants.EnumUfEmi)
                                                                             ,id, grupo, "CEP", true ,  ChainsConstants.Length8, ChainsConstants.Length8)
                                                                         ,id, grupo, "xMun", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                                     ,id, grupo, "cMun", false,  ChainsConstants.Length7, ChainsConstants.Length7)
                                                                 ,id, grupo, "xBairro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                             ,id, grupo, "xCpl", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                         ,id, grupo, "nro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                     ,id, grupo, "xLgr", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                             );

            // Extends the ExecuteAddressCte layout with fone as the innermost node, a
            // NumericIntegerWithZeroChain from Length7 to Length12 placed below xPais. cPais has
            // equal bounds, Length4 and Length4, instead of Length1 to Length4. UF uses EnumUfEmi.
            // xLgr is capped at Length60 instead of Length255.
            return emitEnderPattern;
        }

        /// <summary>
        /// Endereço completo do documento REENT
        /// </summary>
        /// <param name="id"></param>
        /// <param name="grupo"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteAddressReEnt(string id, string grupo)
        {
            //  Obtém o CPF/CNPJ
            IVerifyChain cnpjPattern = new RecordNumberChain(
                                            new CnpjCpfChain(
                                                new CharactersChain(
                                                    new CharactersChain(
                                                        new CharactersChain(
                                                            new CharactersChain(
                                                                new CharactersChain(
                                                                    new NumericIntegerWithZeroChain(
                                                                        new CharactersChain(
                                                                            new EnumChain(null, id, grupo, "UF", false,  ChainsConstants.EnumUf)
                                                                        , id, grupo, "xMun", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                                    , id, grupo, "cMun", false,  ChainsConstants.Length7, ChainsConstants.Length7)
                                                                 , id, grupo, "xBairro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                             , id, grupo, "xCpl", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                         ,id, grupo, "nro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                     ,id, grupo, "xLgr", false, ChainsConstants.Length1, ChainsConstants.Length255)
                                                 ,id, grupo, "xNome", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                             ,id, grupo,  "CNPJ/CPF", false)
                                         );

            // Has the same shape as ExecuteLocal, plus an xNome CharactersChain from Length1 to
            // Length60 between CnpjCpfChain and xLgr. The lower bounds are looser: xMun starts at
            // Length1 instead of Length2, and xLgr runs from Length1 to Length255 instead of
            // Length2 to Length60.
            return cnpjPattern;
        }

        /// <summary>
        /// Endereço completo da empresa emitente CTe 103
        /// </summary>
        /// <param name="id"></param>
        /// <param name="grupo"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteAddressEmitCte(string id, string grupo)
        {
            // Aplicando as primeiras regras ENDERECO EMITENTE CTe
            IVerifyChain emitEnderPattern = new RecordNumberChain(
                                            new CharactersChain(
                                                 new CharactersChain(
                                                     new CharactersChain(
                                                          new CharactersChain(
                                                                  new NumericIntegerWithZeroChain(
                                                                      new CharactersChain(
                                                                          new NumericIntegerWithZeroChain(
                                                                              new EnumChain(
                                                                                  new NumericIntegerWithZeroChain(null, id, grupo, "fone", true,  ChainsConstants.Length7, ChainsConstants.Length12)
                                                                                  , id, grupo, "UF", false,  ChainsConstants.EnumUfEmi)
                                                                             ,id, grupo, "CEP", true,  ChainsConstants.Length8, ChainsConstants.Length8)
                                                                         ,id, grupo, "xMun", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                                     ,id, grupo, "cMun", false,  ChainsConstants.Length7, ChainsConstants.Length7)
                                                                 ,id, grupo, "xBairro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                             ,id, grupo, "xCpl", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                         ,id, grupo, "nro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                     ,id, grupo, "xLgr", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                             );

            // Matches ExecuteAddressEmitCte103 without the xPais and cPais nodes. fone, from
            // Length7 to Length12, therefore sits directly under the UF node that checks
            // EnumUfEmi, and CEP, cMun and the text fields keep the same bounds.
            return emitEnderPattern;
        }


        /// <summary>
        /// Endereço completo do documento CTe 300
        /// </summary>
        /// <param name="id"></param>
        /// <param name="grupo"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteAddressEmitCte300(string id, string grupo)
        {
            // Aplicando as primeiras regras ENDERECO EMITENTE
            IVerifyChain emitEnderPattern = new RecordNumberChain(
                                                new CharactersRegexPatternChain(
                                                    new CharactersRegexPatternChain(
                                                        new CharactersRegexPatternChain(
                                                            new CharactersRegexPatternChain(
                                                                new RegexPatternChain(
                                                                    new CharactersRegexPatternChain(
                                                                        new RegexPatternChain(
                                                                            new EnumChain(
                                                                                new RegexPatternChain(null, id, grupo, "fone", true,  ChainsConstants.TFoneCTe,  ChainsConstants.msgTFoneCTe)
                                                                            ,id, grupo, "UF", false,  ChainsConstants.TUF_sem_EXCTeEnum)
                                                                        ,id, grupo, "CEP", true,  ChainsConstants.TCEPCTe,  ChainsConstants.msgTCEPCTe)
                                                                    ,id, grupo, "xMun", false,  2, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                                                ,id, grupo, "cMun", false,  ChainsConstants.TCodMunIBGECTe, ChainsConstants.msgTCodMunIBGECTe)
                                                            ,id, grupo, "xBairro", false,  2, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                                        ,id, grupo, "xCpl", true,  1, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                                    ,id, grupo, "nro", false,  1, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                                ,id, grupo, "xLgr", false,  2, 60,  ChainsConstants.TStringCTe,  ChainsConstants.msgTStringCTe)
                                              );

            // Regex-based like ExecuteAddressCte300, but fone replaces the country fields as the
            // innermost node and is matched against TFoneCTe. UF is checked against
            // TUF_sem_EXCTeEnum instead of TUfCTeEnum. xLgr is bounded 2 to 60, where the tomador
            // variant allows 2 to 255.
            return emitEnderPattern;
        }

        /// <summary>
        /// Endereço completo do documento CTe 200 (Simplificado)
        /// </summary>
        /// <param name="id"></param>
        /// <param name="grupo"></param>
        /// <returns></returns>
        public IVerifyChain ExecuteLocColetaCte200(string id, string grupo)
        {
            // Aplicando as primeiras regras ENDERECO DESTINATARIO
            IVerifyChain destEnderPattern = new RecordNumberChain(
                                            new CnpjCpfChain(
                                                new CharactersChain(
                                                    new CharactersChain(
                                                        new CharactersChain(
                                                            new CharactersChain(
                                                                new CharactersChain(
                                                                    new NumericIntegerWithZeroChain(
                                                                        new CharactersChain(
                                                                            new EnumChain(null, id, grupo,  "UF", false,  ChainsConstants.EnumUf)
                                                                         ,id, grupo, "xMun", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                                     ,id, grupo, "cMun", false,  ChainsConstants.Length7, ChainsConstants.Length7)
                                                                 ,id, grupo, "xBairro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                             ,id, grupo, "xCpl", true,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                         ,id, grupo, "nro", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                                     ,id, grupo, "xLgr", false,  ChainsConstants.Length1, ChainsConstants.Length255)
                                                 ,id, grupo, "xNome", false,  ChainsConstants.Length1, ChainsConstants.Length60)
                                             , id, grupo, "CNPJ/CPF", false)
                                           );


            // Uses exactly the same node types, field names, flags and bounds as
            // ExecuteAddressReEnt: CNPJ/CPF, then xNome, xLgr up to Length255, nro, xCpl, xBairro,
            // cMun, xMun, and UF innermost. A change made to one of the two methods is not
            // reflected in the other, and each call returns newly allocated nodes.
            return destEnderPattern;
        }

        #endregion

    }

}
