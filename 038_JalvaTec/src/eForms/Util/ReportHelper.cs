/*
 * Translates a report column caption, mostly Portuguese text such as "Valor Nota", into the
 * identifier string for the matching member of a report value object. The mapping table is chosen
 * by the runtime type name of the object passed in. A single static method does all the work: an
 * outer switch on the type name leads to one inner switch of caption-to-identifier pairs per
 * recognised type, and several types share one table. Nothing is stored between calls, so no call
 * order matters. When a caption is missing from its type's table, or the type is not recognised at
 * all, the caption itself is handed back unchanged.
 */
namespace JalvaTec.eForms.Util
{
    /// <summary>
    /// Holds no fields, so every call depends only on its two arguments, and concurrent calls
    /// cannot affect each other.
    /// </summary>
    public static class ReportHelper
    {
        /// <summary>
        /// Resolves in two steps, type name first and caption second, using ordinal string
        /// comparison, so case, accents and spacing must match exactly. A null reportVO throws
        /// NullReferenceException at GetType before any lookup. A null propertyName matches no case
        /// label and is returned as null. Example: ("Valor Nota", a ReportCTeVO) finds no such
        /// caption in the CT-e table, which uses "ValorCTe", so "Valor Nota" comes back unchanged.
        /// </summary>
        public static string GetPropertyName(string propertyName, object reportVO)
        {
            // Name is the simple type name with no namespace. A subclass of a listed value object
            // therefore reports its own name and falls to the default branch unless it is listed
            // too. Two classes with the same simple name in different namespaces would share a
            // table.
            string type = reportVO.GetType().Name;

            // C# forbids falling from one non-empty case section into the next, which is why each
            // recognised type's section ends in a break after its inner switch.
            switch (type)
            {
                // Stacked labels make these three types share one table, so a caption added here
                // resolves the same way for all three. To give one of them a different identifier,
                // that type needs its own case section.
                case "ReportCCeVO":
                case "ReportCoverVO":
                case "ReportManifestationVO":
                    switch (propertyName)
                    {
                        // Inside one switch, the compiler rejects duplicate case labels, so each
                        // caption can appear only once per table. The same caption may still
                        // appear in other tables with a different result.
                        case "Chave NF-e": return "chNFe";
                        case "Número Protocolo": return "nProt";
                        case "Data Evento": return "dhRegEvento";
                        case "Descrição Carta Correção": return "xCorrecao";
                        case "Número da Nota": return "nNF";
                        case "Data Emissão": return "dhEmi";
                        // Example of per-type divergence: "Data Sistema" gives "dhProcess" here
                        // but "dataSistema" for ReportDetailedItemsVO, so changing one table never
                        // changes the others.
                        case "Data Sistema": return "dhProcess";
                        case "Série NF": return "serie";
                        case "Qtde Itens": return "qCom";
                        case "Valor Nota": return "vNF";
                        case "Valor ICMS": return "vICMS";
                        case "Valor Base Calc. ICMS": return "vBC";
                        case "Valor ICMS-ST": return "vST";
                        case "Valor Base Calc. ICMS-ST": return "vBCST";
                        case "Valor IPI": return "vIPI";
                        case "Valor COFINS": return "vCOFINS";
                        case "Valor PIS": return "vPIS";
                        case "Valor Frete": return "vFrete";
                        case "Valor do Seguro": return "vSeg";
                        case "Natureza da Operação": return "natOp";
                        case "Tipo NF": return "tpNF";
                        case "Outras Despesas Acessórias": return "vOutro";
                        // Matches only the upper-case "SEFAZ" spelling. The CT-e table instead
                        // lists "Validação Sefaz", so each type's callers must send the spelling
                        // from their own table.
                        case "Validação SEFAZ": return "validacaoSefaz";
                        case "Desconto": return "vDesc";
                        case "Data Status": return "dhStatus";
                        case "Forma de Entrada": return "typeEntry";
                        case "Operação": return "operation";
                        case "Manifesto": return "manifest";
                        case "Data Manifesto": return "dhManifest";
                        case "Comparação Pedido": return "orderCompare";
                        case "Número Pedido": return "xPed";
                        case "CNPJ Emitente": return "cnpjEmit";
                        case "Razão Social Emitente": return "xNomeEmit";
                        case "Endereço Remetente": return "xLgrRemet";
                        case "Bairro Remetente": return "xBairroRemet";
                        case "CEP Remetente": return "cepRemet";
                        case "Municipio Remetente": return "xMunRemet";
                        case "UF Remetente": return "ufRemet";
                        case "IE Remetente": return "ieRemet";
                        case "Código da Filial": return "codFilial";
                        case "CNPJ Destinatário": return "cnpjDest";
                        case "Razão Social Destinatário": return "xNomeDest";
                        case "UF Destinatário": return "ufDest";
                        case "IE Destinatário": return "ieDest";
                        case "Status Receita Federal": return "rfStatus";
                        case "Validação Integridade": return "integrityValidation";
                        case "Status Sintegra": return "sintegraStatus";
                        case "CTe Atrelado": return "cteAtrelado";
                        case "Recebimento Fiscal": return "recebFiscal";
                        case "Recebimento Fisico": return "recebFisico";
                        case "FCP": return "vFCP";
                        case "CRT": return "crt";
                        case "Base IBS CBS": return "vBCIBSCBS";
                        // These three pairs return their input unchanged, so their result cannot
                        // be told apart from the fallback for an unknown caption.
                        case "vIBS": return "vIBS";
                        case "vCBS": return "vCBS";
                        case "vIS": return "vIS";
                        case "Integração com ERP": return "erpIntegration";
                        case "Data de integração": return "dhIntegration";

                        // A second, compact set of captions lives in the same table. "ChaveNFe"
                        // and "Chave NF-e" both yield "chNFe". However, "DataEmissao" yields
                        // "dhEvento" while "Data Emissão" yields "dhEmi", so the two spellings are
                        // not interchangeable here.
                        case "ChaveNFe": return "chNFe";
                        case "DataEmissao": return "dhEvento";
                        case "Matriz": return "matriz";
                        case "Filial": return "filial";
                        case "Codigo Evento": return "tpEvento";
                        case "Descriçao Evento": return "descEvento";
                        case "Data Registro": return "dhRegEvento";
                        case "Status Evento": return "cStat";
                        case "Justificativa Evento": return "xJust";
                    }
                    // Reached only when the caption matched nothing above. It leaves the outer
                    // switch for the final return, which hands the caption back.
                    break;

                // This table covers item-level columns and is the largest. Several captions here
                // are written without spaces or accents ("CNPJEmitente", "UFDestinatario",
                // "DataEmissao"), whereas the shared table above uses "CNPJ Emitente" and "UF
                // Destinatário". Passing the spaced form with this type returns the caption
                // itself.
                case "ReportDetailedItemsVO":
                    switch (propertyName)
                    {
                        case "Chave NF-e": return "chNFe";
                        case "CNPJEmitente": return "cnpjJEmit";
                        case "Razão Social Emitente": return "xNomeEmit";
                        case "UF Emitente": return "ufEmit";
                        case "CNPJDestinatario": return "cnpjDest";
                        case "Razão Social Destinatário": return "xNomeDest";
                        case "UFDestinatario": return "ufDest";
                        case "Número Protocolo": return "nProt";
                        case "Número da Nota": return "nNF";
                        case "Série NF": return "serie";
                        case "Valor Nota": return "vNF";
                        case "DataEmissao": return "dhEmi";
                        // Same caption as in the shared table, but it resolves to "dataSistema"
                        // rather than "dhProcess" there.
                        case "Data Sistema": return "dataSistema";
                        case "Validação SEFAZ": return "validacaoSefaz";
                        case "Número Item": return "numeroItem";
                        case "Código Produto": return "codigoProduto";
                        case "Descrição Produto": return "xProd";
                        case "Inf. Adicionais Produto": return "infAdProd";
                        case "Quantidade": return "qCom";
                        case "Unidade": return "uCom";
                        case "Vlr Unitário": return "vUnCom";
                        case "Vlr Total Item": return "vProd";
                        case "Vlr Desconto": return "vDesc";
                        case "Outras Despesas Acessórias": return "vOutro";
                        case "Vlr Frete": return "vFrete";
                        case "CFOP": return "cfop";
                        case "EAN Trib": return "ceanTrib";
                        case "EAN": return "cean";
                        case "CEST": return "cest";
                        case "NCM": return "ncm";
                        case "BC ICMS": return "vBC";
                        case "% ICMS": return "pICMS";
                        case "Valor ICMS": return "vICMS";
                        case "BC ICMS ST": return "vBCST";
                        case "Valor ICMS ST": return "vICMSST";
                        case "ICMS Desonerado": return "vICMSDeson";
                        case "% IPI": return "pIPI";
                        case "BC IPI": return "vBCIPI";
                        case "Valor IPI": return "vIPI";
                        case "BC COFINS": return "vBCCOFINS";
                        case "% COFINS": return "pCOFINS";
                        case "Valor COFINS": return "vCOFINS";
                        case "BC PIS": return "vBCPIS";
                        case "% PIS": return "pPIS";
                        case "Valor PIS": return "vPIS";
                        case "CSON ICMS": return "cSOSN";
                        case "CST ICMS": return "icmsCST";
                        case "CST IPI": return "iPICST";
                        case "CST PIS": return "pisCST";
                        case "CST COFINS": return "cstCOFINS";
                        case "Estrutura Válida": return "estruturaValida";
                        case "Cód. Origem": return "orig";
                        case "Origem Mercadoria": return "origMerc";
                        case "Fisico Realizado": return "fiscoRealizado";
                        case "Recebimento Fisico Obs": return "recebimentoFisicoOBS";
                        case "Fiscal Realizado": return "fiscalRealizado";
                        case "Recebimento Fiscal Obs": return "recebimentoFiscalOBS";
                        case "Dup - DVenc": return "dVenc";
                        case "Inf. Adicionais Fisco": return "infAdFisco";
                        case "Dados Adicionais": return "xTexto";
                        case "CNPJ/CPF Transportador": return "cnpjTransp";
                        case "Razão Social Transportador": return "xNomeTransp";
                        case "Responsabilidade do Frete": return "modFreteTransp";
                        case "Código Exceção da Tabela de IPI": return "extipi";
                        case "Total do IPI devolvido": return "vIPIDevol";
                        case "Data/Hora Autorização": return "dhRecbto";
                        case "Modelo": return "modelo";
                        case "Pedido": return "xPed";
                        case "Unidade Tributável": return "uTrib";
                        case "Qtde Tributável": return "qTrib";
                        case "Base do ST Retido": return "vBCSTRet";
                        case "ICMS ST Retido": return "vICMSSTRet";
                        case "Base do FCP ST Retido": return "vBCFCPSTRet";
                        case "Aliq FCP Retido": return "pFCPSTRet";
                        case "FCP ST Retido": return "vFCPSTRet";
                        case "Item Pedido": return "nItemPed";
                        case "Finalidade NFe": return "finfe";
                        case "Indicador Pagamento": return "indPag";
                        case "Meio Pagamento": return "tPag";
                        case "Valor Pagamento": return "vPag";
                        case "Qtde Volumes": return "qVol";
                        case "Espécie": return "esp";
                        case "Marca": return "marca";
                        case "Peso Líquido": return "pesoL";
                        case "Peso Bruto": return "peso";
                        // Like "vIBS" above, these captions are already identifiers and map to
                        // themselves, giving the same output the fallback would.
                        case "vBCUFDest": return "vBCUFDest";
                        case "pFCPUFDest": return "pFCPUFDest";
                        case "pICMSUFDest": return "pICMSUFDest";
                        case "pICMSInter": return "pICMSInter";
                        case "pICMSInterPart": return "pICMSInterPart";
                        case "vFCPUFDest": return "vFCPUFDest";
                        case "vICMSUFDest": return "vICMSUFDest";
                        case "vICMSUFRemet": return "vICMSUFRemet";
                        // Yields "cRT", while the shared table maps the same caption to "crt". The
                        // returned identifiers differ in case between types.
                        case "CRT": return "cRT";
                        case "% Reducao Base Calc. Efetiva": return "pRedBCEfet";
                        case "Valor Base Calc. Efetiva": return "vBCEfet";
                        case "Aliq ICMS Efetiva": return "pICMSEfet";
                        case "Valor ICMS Efetivo": return "vICMSEfet";
                        case "IE": return "ie";
                        case "Nota anulada pelo emitente": return "notaAnuladaEmitente";
                        case "Nota anulada pelo emitente obs": return "notaAnuladaEmitenteOBS";
                        // Yields "formaEntrada" for this type. The same caption gives "typeEntry"
                        // in the shared table and "eMonitor" for CT-e, which shows that identical
                        // captions are resolved separately per type.
                        case "Forma de Entrada": return "formaEntrada";
                        case "Integração com ERP": return "integracaoERP";
                        case "Data de integração": return "dataintegracao";
                        case "Código do Produto ANP": return "cProdANP";
                        case "Descrição do Produto ANP": return "descANP";
                        case "UF de Consumo": return "UFCons";
                        case "Base do FCP": return "vBCFCP";
                        case "% FCP": return "pFCP";
                        case "Valor do FCP": return "vFCP";
                        case "Base do FCP ST": return "vBCFCPST";
                        case "% FCP ST": return "pFCPST";
                        case "Valor FCP ST": return "vFCPST";
                        case "Nr. Da FCI": return "nFCI";
                        case "Qde Tributada": return "qBCMono";
                        case "Alíq ad rem do imposto": return "adRemICMS";
                        case "Vlr ICMS Próprio": return "vICMSMono";
                        case "Qtde Trib Sujeita a Ret": return "qBCMonoReten";
                        case "Alíq ad rem do imposto com ret": return "adRemICMSReten";
                        case "Vlr ICMS com Ret": return "vICMSMonoReten";
                        case "% de red do vlr da alíq adrem ICMS": return "pRedAdRem";
                        case "Mot red do adrem": return "motRedAdRem";
                        case "Vlr ICMS da oper": return "vICMSOp";
                        case "Vlr ICMS diferido": return "vICMSDif";
                        case "Qtde trib ret ant": return "qBCMonoRet";
                        case "Alíq ad rem imposto ret ant": return "adRemICMSRet";
                        case "Vlr ICMS ret ant": return "vICMSMonoRet";
                        // Item-level IBS/CBS/IS captions run to the end of this table. Here "Base
                        // IBS CBS" gives "baseIBSCBS", matching the CT-e table but not the shared
                        // table's "vBCIBSCBS".
                        case "CST IBS CBS": return "cstIBSCBS";
                        case "cClassTrib IBS CBS": return "cClassTribIBSCBS";
                        case "Base IBS CBS": return "baseIBSCBS";
                        case "Valor IBS": return "vIBS";
                        case "% CBS": return "pCBS";
                        case "Valor CBS": return "vCBS";
                        case "CST IS": return "cstIS";
                        case "cClassTrib IS": return "cClassTribIS";
                        case "Base IS": return "baseIS";
                        case "% IS": return "pIS";
                        case "% Aliq Especifica IS": return "adRemIS";
                        case "Valor IS": return "vIS";
                        case "% IBS Municipal": return "pIBSMun";
                        case "% Redução IBS Municipal": return "pRedAliqIBSMun";
                        case "% Aliq Efetiva IBS Municipal": return "pAliqEfetIBSMun";
                        case "Valor IBS Municipal": return "vIBSMun";
                        case "% IBS Estadual": return "pIBSUF";
                        case "% Redução IBS Estadual": return "pRedAliqIBSUF";
                        case "% Aliq Efetiva IBS Estadual": return "pAliqEfetIBSUF";
                        case "Valor IBS Estadual": return "vIBSUF";
                    }
                    // Same fallback route as the shared table: an unmatched item caption comes
                    // back as passed.
                    break;

                // The CT-e table reuses some captions from the NF-e tables with different targets.
                // "Número da Nota" becomes "nCT" rather than "nNF", and "Forma de Entrada" becomes
                // "eMonitor". Many identifiers in this table start with upper-case letters
                // ("CNPJFilial" style).
                case "ReportCTeVO":
                    switch (propertyName)
                    {
                        case "Número da Nota": return "nCT";
                        case "Série": return "serie";
                        case "Forma de Entrada": return "eMonitor";
                        case "Chave CT-e": return "chCTe";
                        // These compact captions have no spaced counterpart in this table, so
                        // "Valor CTe" with a space is not recognised and is returned unchanged.
                        case "ValorCTe": return "vTPrest";
                        case "ValorLiquido": return "valorLiquido";
                        case "Data Emissão": return "dhEmi";
                        case "Data Entrada": return "DataEntrada";
                        case "CNPJ Matriz": return "CNPJ_Matriz";
                        case "CNPJ Filial": return "CNPJ_Filial";
                        case "Razão Social Filial": return "RazaoSocialFilial";
                        case "UF Filial": return "UFFilial";
                        case "CNPJ Emitente": return "CNPJEmitente";
                        case "Razão Social Emitente": return "xNomeEmitente";
                        case "UF Emitente": return "UFEmitente";
                        case "CNPJ Remetente": return "CNPJRemetente";
                        case "Razão Social Remetente": return "xNomeRemetente";
                        case "UF Remetente": return "UFRemetente";
                        case "Cód Municipio Remetente": return "cMunRemetente";
                        case "Municipio Remetente": return "xMunRemetente";
                        case "CNPJ Destinatário": return "CNPJDestinatario";
                        case "Razão Social Destinatário": return "xNomeDestinatario";
                        case "UF Destinatário": return "UFDestinatario";
                        case "Cód Municipio Destinatário": return "cMunDestinatario";
                        case "Municipio Destinatário": return "xMunDestinatario";
                        case "CNPJ Tomador": return "CNPJTomador";
                        case "Razão Social Tomador": return "xNomeTomador";
                        case "UF Tomador": return "UFTomador";
                        case "Cód Municipio Tomador": return "cMunTomador";
                        case "Municipio Tomador": return "xMunTomador";
                        case "CNPJ Recebedor": return "CNPJRecebedor";
                        case "Razão Social Recebedor": return "xNomeRecebedor";
                        case "UF Recebedor": return "UFRecebedor";
                        case "Cód Municipio Recebedor": return "cMunRecebedor";
                        case "Municipio Recebedor": return "xMunRecebedor";
                        case "CNPJ Expedidor": return "CNPJExpedidor";
                        case "Razão Social Expedidor": return "xNomeExpedidor";
                        case "UF Expedidor": return "UFExpedidor";
                        case "Cód Municipio Expedidor": return "cMunExpedidor";
                        case "Municipio Expedidor": return "xMunExpedidor";
                        case "Validação Integridade": return "integrityValidation";
                        // Lower-case "Sefaz" here; because comparison is ordinal, "Validação
                        // SEFAZ" sent with a ReportCTeVO falls through unchanged.
                        case "Validação Sefaz": return "validacaoSefaz";
                        case "Status Receita Federal": return "rfStatus";
                        case "Status Sintegra": return "sintegraStatus";
                        case "CFOP": return "CFOP";
                        case "Natureza da Operação": return "natOp";
                        case "Tipo Operação": return "tpOperacao";
                        // ICMS captions are grouped by the prefixes ICMS00, ICMS20, ICMS45, ICMS60
                        // and ICMS90. The ICMS45 group has only a CST entry, so any other ICMS45
                        // caption falls back to itself.
                        case "ICMS00 CST": return "CSTICMS00";
                        case "ICMS00 BC ICMS": return "vBCICMS00";
                        case "ICMS00 % ICMS": return "pICMSICMS00";
                        case "ICMS00 Valor ICMS": return "vICMSICMS00";
                        case "ICMS20 CST": return "CSTICMS20";
                        case "ICMS20 BC ICMS": return "vBCICMS20";
                        case "ICMS20 % ICMS": return "pICMSICMS20";
                        case "ICMS20 % Red BC": return "pRedBCICMS20";
                        case "ICMS20 Valor ICMS": return "vICMSICMS20";
                        case "ICMS45 CST": return "CSTICMS45";
                        case "ICMS60 CST": return "CSTICMS60";
                        case "ICMS60 BC ICMS-ST": return "vBCSTRetICMS60";
                        case "ICMS60 % ICMS-ST": return "pICMSSTRetICMS60";
                        case "ICMS60 Valor ICMS-ST": return "vICMSSTRetICMS60";
                        case "ICMS60 Cred ICMS-ST": return "vCredICMS60";
                        case "ICMS90 CST": return "CSTICMS90";
                        case "ICMS90 BC ICMS": return "vBCICMS90";
                        case "ICMS90 % ICMS": return "pICMSICMS90";
                        case "ICMS90 % Red BC": return "pRedBCICMS90";
                        case "ICMS90 Valor ICMS": return "vICMSICMS90";
                        case "ICMS90 Cred ICMS": return "vCredICMS90";
                        case "NFe Atrelada": return "chNFeRelacionada";
                        case "IE Tomador": return "IETomador";
                        case "Chave CTe Original": return "chCTeComp";
                        case "Observação": return "xObs";
                        case "Nome do Componente": return "xNomeComponente";
                        case "Valor do Componente": return "vComp";
                        case "Produto Predominante": return "proPred";
                        case "Placa": return "placa";
                        case "UF": return "uf";
                        case "Nr. Protocolo": return "nProt";

                        // The first caption of this group is "ICMS Outra CST", without the "UF"
                        // that its four siblings carry, and it must be sent exactly that way.
                        case "ICMS Outra CST": return "CSTICMSOutraUF";
                        case "ICMS Outra UF % Red BC": return "pRedBCOutraUF";
                        case "ICMS Outra UF BC ICMS": return "vBCOutraUF";
                        case "ICMS Outra UF % ICMS": return "pICMSOutraUF";
                        case "ICMS Outra UF Valor ICMS": return "vICMSOutraUF";

                        //Prest. Desacordo
                        case "Prestação em Desacordo": return "tpEvento";
                        // The comment above only groups entries visually. A switch has no
                        // sections, so these cases match like any others, and adding a caption
                        // elsewhere in the table has the same effect.
                        case "UF Início": return "UFIni";
                        case "Informação Fisco": return "xTextoObsFisco";
                        case "UF Fim": return "UFFim";
                        // An identity pair: "nDoc" maps to itself, the same result as the
                        // fallback.
                        case "nDoc": return "nDoc";
                        case "Tipo CTe": return "tpCTe";
                        // The CT-e IBS/CBS set is smaller than the item-level one and omits the IS
                        // and reduction captions. Those captions therefore return unchanged for a
                        // ReportCTeVO even though ReportDetailedItemsVO resolves them.
                        case "CST IBS CBS": return "cstIBSCBS";
                        case "cClassTrib IBS CBS": return "cClassTribIBSCBS";
                        case "Base IBS CBS": return "baseIBSCBS";
                        case "Valor IBS": return "vIBS";
                        case "% CBS": return "pCBS";
                        case "Valor CBS": return "vCBS";
                        case "% IBS Municipal": return "pIBSMun";
                        case "Valor IBS Municipal": return "vIBSMun";
                        case "% IBS Estadual": return "pIBSUF";
                        case "Valor IBS Estadual": return "vIBSUF";
                    }
                    // An unmatched CT-e caption leaves here and reaches the final return.
                    break;

                // A small table in which familiar captions map to different targets: "Valor Nota"
                // becomes "vProd" rather than "vNF", and "Razão Social Emitente" becomes "xNome".
                case "ReportReferencedVO":
                    switch (propertyName)
                    {
                        case "CNPJ Filial": return "CNPJFilial";
                        case "CNPJ Emitente": return "CNPJEmit";
                        case "Razão Social Emitente": return "xNome";
                        case "Chave NF-e": return "chNFe";
                        case "Número Protocolo": return "nProt";
                        case "Número da Nota": return "nNF";
                        case "Valor Nota": return "vProd";
                        case "Data Emissão": return "dhEmi";
                        case "Natureza da Operação": return "natOp";
                        case "NF-e Referenciada": return "refNFe";
                        // The plural "Números" caption maps to "nNFRef" and is distinct from
                        // "Número da Nota", which maps to "nNF".
                        case "Números Notas Referenciadas": return "nNFRef";
                    }
                    // An unmatched caption for this type continues to the final return.
                    break;

                // An unrecognised type name skips every table, and the caption is returned at
                // once.
                default:
                    return propertyName;
            }

            // Reached only after a recognised type's table had no match. The outcome is the same
            // as the default branch, so a caller cannot tell a fallback from a pair that maps to
            // itself.
            return propertyName;
        }
    }
}
