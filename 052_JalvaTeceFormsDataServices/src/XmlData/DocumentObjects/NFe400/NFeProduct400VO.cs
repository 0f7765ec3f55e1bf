using System.Collections;
using System.Xml.Serialization;


namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    /// <summary>
    /// Every value is kept as text, so numbers and dates are passed through unparsed. The ArrayList
    /// fields carrying an XmlElement attribute are written as repeated elements with no wrapper.
    /// </summary>
    public class NFeProduct400VO : XmlDataBaseClass
    {
        /// <summary>
        ///  Codigo do produto, podendo conter apenas letras, números, e os seguintes caracteres: “.”,”-“, e “/”. 
        ///  A composição deste campo, não poderá ter os seguintes valores: 'ISSQN', 'ICMSTot', 'NCM' ou 'EXTIPI'.
        /// </summary>
        public string cProd = string.Empty;

        /// <summary>
        /// GTIN (Global Trade Item Number) do produto, antigo código EAN ou código de barras
        /// </summary>
        public string cEAN = string.Empty;

        /// <summary>
        /// A Descrição do Produto, Deverá ser exibido em destaque no corpo do ECF (nunca no cabeçalho); 
        /// Nas aplicações que necessitem lançar o produto em duas linhas no ECF e, para evitar o truncamento na descrição, a descrição do produto não deve ser 
        /// maior que 56 caracteres
        /// </summary>
        public string xProd = string.Empty;

        /// <summary>
        /// NCM - Nomenclatura de Mercosul (8 posições), de acordo com a sua atividade o documento pode ser emitido com NCM de 2, 4 ou 6 posições.
        /// </summary>
        public string NCM = string.Empty;
        
        /// <summary>
        /// Nomenclatura de Valor Aduaneiro e Estatístico.
        /// </summary>
        [XmlElement(ElementName = "NVE", Type = typeof(string))]
        public ArrayList NVE = new ArrayList();

        /// <summary>
        /// Código Especificador da Substituição Tributária – CEST, que estabelece a sistemática de uniformização e identificação das mercadorias e 
        /// bens passíveis de sujeição aos regimes de substituição tributária e de antecipação do recolhimento do imposto (NT 2015/002)
        /// </summary>
        public string CEST = string.Empty;

        /// <summary>
        /// Indicador de Escala Relevante, conforme Lei n. 11.196/2005; Valores Válidos: S - Produzido em Escala Relevante; N - Produzido em Escala não Relevante;
        /// </summary>
        public string indEscala = string.Empty;

        /// <summary>
        /// Informar o CNPJ do fabricante da mercadoria, obrigatório para produto em escala NÃO relevante.
        /// </summary>
        public string CNPJFab = string.Empty;

        /// <summary>
        /// Preenchimento de acordo com a tabela de Códigos de Benefício Fiscal na UF utilizados pela Nota Fiscal Eletrônica (Nota Técnica Específica).
        /// </summary>
        public string cBenef = string.Empty;

        /// <summary>
        /// Preencher com o valor constante na TIPI (Ver AJUSTE SINIEF 6/89): 
        /// Três dígitos - código de exceção da TIPI; Caso a TIPI não preveja exceção para o produto utilizar “000”. 
        /// TAG NT2010/001 que adiciona a possibilidade de informar o ex-tipi com dois dígitos
        /// </summary>
        public string EXTIPI = string.Empty;

        /// <summary>
        /// CFOP de 4 dígitos, informar o CFOP com os valores definidos na tabela 5.4, informar somente números
        /// </summary>
        public string CFOP = string.Empty;

        /// <summary>
        /// Informar a unidade comercial. Poderá ser utilizada qualquer unidade de medida adotada pelo contribuinte, conforme Convenio de CODIGO DE UNIDADES DE MEDIDA – ANEXO IX.
        /// </summary>
        public string uCom = string.Empty;

        /// <summary>
        /// Deve ser informado o conteúdo da quantidade do produto que efetivamente está sendo comercializado. 
        /// O campo foi aumentado para 4 casas decimais, para permitir corrigir problemas de arredondamento quando na venda a granel.
        /// </summary>
        public string qCom = string.Empty;

        /// <summary>
        /// Informar o valor unitário de comercialização do produto, compreendendo os valores de todas as parcelas acessórias, como, por exemplo, 
        /// frete e seguro, ainda que cobradas em separado (grupo OL). NOTA: nas aplicações que o número de casas decimais for maior para 4 casas decimais, 
        /// a divisão do total do item pela quantidade apresentada na NFC-e deve ser igual ao valor unitário do item com a aproximação de 10 decimais.
        /// </summary>
        public string vUnCom = string.Empty;

        /// <summary>
        /// Valor final do produto. Este campo é a composição do “Valor Total Bruto dos Produtos”, subtraido o valor do campo “Valor do desconto” do item.
        /// </summary>
        public string vProd = string.Empty;

        /// <summary>
        /// GTIN (Global Trade Item Number) da unidade tributável, antigo código EAN ou código de barras.
        /// </summary>
        public string cEANTrib = string.Empty;

        /// <summary>
        /// Informar a unidade de tributação do Item, conforme catálogo de commodities de mercado de acordo com a EAN-128. Informar o termo UN caso não 
        /// seja aplicado nenhum tipo específico para cada item.
        /// </summary>
        public string uTrib = string.Empty;

        /// <summary>
        /// Informar a quantidade tributável de acordo com o registro EAN.
        /// </summary>
        public string qTrib = string.Empty;

        /// <summary>
        /// Informar o valor Unitário tributável. NOTA: nas aplicações que o número de casas decimais for maior para 4 casas decimais,
        /// a divisão do total do item pela quantidade tributável da NFC-e deve ser igual ao valor unitário com a aproximação de 10 decimais.
        /// </summary>
        public string vUnTrib = string.Empty;

        /// <summary>
        /// Possui o valor total do frete
        /// </summary>
        public string vFrete = string.Empty;

        /// <summary>
        /// É possível registrar uma taxa de seguro
        /// </summary>
        public string vSeg = string.Empty;

        /// <summary>
        /// Permite colocar o valor do desconto por item do documento fiscal
        /// </summary>
        public string vDesc = string.Empty;

        /// <summary>
        /// Registra valor de qualquer desconpesa acessoria do documento fiscal.
        /// </summary>
        public string vOutro = string.Empty;

        /// <summary>
        /// Esta variavel recebe um valor True - 1, False - 0 para informar se o item terá sua soma direcionada para o total do documento.
        /// </summary>
        public string indTot = string.Empty;

        /// <summary>
        /// Grupo de Declaração de Importação
        /// </summary>
        [XmlElement(ElementName = "DI", Type = typeof(NFeDI400VO))]
        public ArrayList DI = new ArrayList();

        /// <summary>
        /// Grupo de informações de exportação
        /// </summary>
        [XmlElement(ElementName = "detExport", Type = typeof(NFeDetExport400VO))]
        public ArrayList detExport = new ArrayList();

        /// <summary>
        /// Número do Pedido de compra –
        /// O numero do pedido que gerou a venda do documento fiscal.
        /// </summary>
        public string xPed = string.Empty;

        /// <summary>
        /// Número do item do Pedido de Compra
        /// Numero do item do pedido.
        /// </summary>
        public string nItemPed = string.Empty;

        /// <summary>
        /// Número de controle da FCI – Ficha de conteúdo de Importação
        /// </summary>
        public string nFCI = string.Empty;

        /// <summary>
        /// GTIN (Global Trade Item Number) da unidade comercial do produto, antigo código EAN ou código de barras, 
        /// com o conteúdo do campo vazio “”, sem informação ou com o literal “SEM GTIN”.
        /// </summary>
        public string cBarra = string.Empty;

        /// <summary>
        /// GTIN (Global Trade Item Number) da unidade tributável do produto, com o conteúdo do campo vazio “”, sem informação ou com o literal “SEM GTIN”.
        /// </summary>
        public string cBarraTrib = string.Empty;

        /// <summary>
        /// Grupo de informação de créditos presumidos do IBS e da CBS na Zona Franca de Manaus e Áreas de Livre Comércio
        /// </summary>
        [XmlElement(ElementName = "gCred", Type = typeof(NFegCred400VO))]
        public ArrayList gCred = new ArrayList();

        /// <summary>
        /// Indicador de bem móvel usado (0-não / 1-sim)
        /// </summary>
        public string indBemMovelUsado = string.Empty;

        /// <summary>
        /// Indicador de enquadramento para crédito presumido do IBS da Zona Franca de Manaus (ZFM).
        /// </summary>
        public string tpCredPresIBSZFM = string.Empty;

        /// <summary>
        /// Informar o valor unitário de comercialização do produto após os abatimentos legais nos valores de PIS e COFINS. 
        /// NOTA1: nas aplicações que o número de casas decimais for maior que 2 casas decimais,
        /// 
        /// NOTA2: a divisão do total do item pela quantidade apresentada na NF-e deve ser igual ao valor unitário do item com a aproximação de 10 decimais.
        /// </summary>
        public string vUnComLiq = string.Empty;

        /// <summary>
        /// Valor total do item (líquido) "tributado" para fins de ressarcimento de ICMS ST
        /// </summary>
        public string vProdLiq = string.Empty;

        /// <summary>
        /// Código da classificação da atividade para o Simples Nacional
        /// </summary>
        public string cAtivSN = string.Empty;

        /// <summary>
        /// Grupo de informações de rastreabilidade do produto
        /// </summary>
        [XmlElement(ElementName = "rastro", Type = typeof(NFeRastro400VO))]
        public ArrayList rastro = new ArrayList();

        /// <summary>
        /// Grupo de Veiculos novos
        /// </summary>
        public NFeVeicProd400VO veicProd;
        
        /// <summary>
        /// Grupo do Medicamento
        /// </summary>
        public NFeMed400VO med;
        
        /// <summary>
        /// Grupo de detalhamento de Armas de fogo
        /// </summary>
        [XmlElement(ElementName = "arma", Type = typeof(NFeArma400VO))]
        public ArrayList arma = new ArrayList();

        /// <summary>
        /// Combustivel
        /// </summary>
        public NFeComb400VO comb;

        /// <summary>
        /// Numero do RECOPI
        /// </summary>
        public string nRECOPI = string.Empty;

        /// <summary>
        /// Campos dinamicos, usado opcionalmente.
        /// </summary>
        public ArrayList dynamicField = new ArrayList();
    }

    /// <summary>
    /// Grupo de Declaração de Importação, este campo esta deprecated mais será mantido durante o período de transição para o v4.00
    /// </summary>
    public class NFeDI400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Número do Documento de Importação (DI/DSI/DIRE/DA) 
        /// </summary>
        public string nDI = string.Empty;

        /// <summary>
        /// Data de Registro do documento de Importação (DI/DSI/DIRE/DA) 
        /// </summary>
        public string dDI = string.Empty;

        /// <summary>
        /// Local de Desembarço 
        /// </summary>
        public string xLocDesemb = string.Empty;

        /// <summary>
        /// Sigla da UF onde ocoreu o Desembaraço aduaneiro 
        /// </summary>
        public string UFDesemb = string.Empty;

        /// <summary>
        /// Data do desembaraço adualeiro 
        /// </summary>
        public string dDesemb = string.Empty;

        /// <summary>
        /// Via de transporte internacional informada na Declaração de Importção (DI) 
        /// </summary>
        public string tpViaTransp = string.Empty;

        /// <summary>
        /// Valor da AFRMM - Adicional ao Frete para Renovação da Marinha Mercante 
        /// </summary>
        public string vAFRMM = string.Empty;

        /// <summary>
        /// Forma de importação quanto a intermediação 
        /// </summary>
        public string tpIntermedio = string.Empty;

        /// <summary>
        /// CNPJ do adquirente ou do encomendante 
        /// O campo é opcional, pois o CNPJ pode não ser conhecido no ato do faturamento
        /// </summary>
        public string CNPJCPF = string.Empty;

        /// <summary>
        /// Sigla da UF do adquirente ou do encomendante 
        /// Informar EX para operações com o exterior
        /// </summary>
        public string UFTerceiro = string.Empty;

        /// <summary>
        /// Código do Exportador 
        /// Chave do cadastro de exportadores. Enviar o mesmo código usado no Bloco H (cExportador) do arquivo SPED Fiscal, Convênio ICMS 143/06
        /// </summary>
        public string cExportador = string.Empty;

        /// <summary>
        /// Grupo de Adições da DI
        /// </summary>
        [XmlElement(ElementName = "adi", Type = typeof(NFeAdi400VO))]
        public ArrayList adi = new ArrayList();
    }

    public class NFeAdi400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Número da Adição 
        /// </summary>
        public string nAdicao = string.Empty;

        /// <summary>
        /// Numero sequencial do item dentro da Adição
        /// </summary>
        public string nSeqAdic = string.Empty;

        /// <summary>
        /// Código do fabricante estrangeiro 
        /// Chave do cadastro de fabricantes do exportador. Enviar o mesmo código usado no Bloco H (cDest) do arquivo SPED Fical, Convênio ICMS 143/06. Sendo de preenchimento opcional
        /// </summary>
        public string cFabricante = string.Empty;

        /// <summary>
        /// Valor do Desconto do Item da DI – Adição 
        /// O grupo de informação de despesas aduaneiras deve ser informado via aplicativo do Fisco
        /// </summary>
        public string vDescDI = string.Empty;

        /// <summary>
        /// Número do ato concessório de Drawback 
        /// </summary>
        public string nDraw = string.Empty;
    }

    public class NFeDetExport400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Grupo das informações de exportação Indireta
        /// Identificação do exportador com notas de remessa
        /// </summary>
        public NFeExportInd400VO exportInd;

        /// <summary>
        /// Número do ato concessório de Drawback
        /// </summary>
        public string nDraw = string.Empty;
    }

    public class NFeExportInd400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Número do Registro de Exportação 
        /// Este número deve ser atribuído a todo registro submetido a despacho de exportação
        /// </summary>
        public string nRE = string.Empty;

        /// <summary>
        /// Chave de acesso da NF-e recebida para exportação.
        /// </summary>
        public string chNFe = string.Empty;

        /// <summary>
        /// Quantidade do item realmente exportado 
        /// Compat. SPED Fical, campo 05 do Registro H155
        /// </summary>
        public string qExport = string.Empty;
    }

    public class NFeRastro400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Número do Lote do produto 
        /// </summary>
        public string nLote = string.Empty;

        /// <summary>
        /// Quantidade de produto no Lote
        /// </summary>
        public string qLote = string.Empty;

        /// <summary>
        /// Data de fabricação produto
        /// </summary>
        public string dFab = string.Empty;

        /// <summary>
        /// Data de validade Produto
        /// </summary>
        public string dVal = string.Empty;

        /// <summary>
        /// Código de agregação 
        /// Código de Barras ou QR Code. Esse campo deve ser preenchido quando o produto é acondicionado em embalagem de múltiplas unidades (agregação)
        /// </summary>
        public string cAgreg = string.Empty;
    }

    public class NFegCred400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Código de crédito presumido de IBS ZFM
        /// </summary>
        public string cCredPresumido = string.Empty;

        /// <summary>
        /// Percentual de Crédito Presumido de IBS ZFM
        /// </summary>
        public string pCredPresumido = string.Empty;

        /// <summary>
        /// Valor de crédito presumido de IBS ZFM
        /// </summary>
        public string vCredPresumido = string.Empty;
    }

    public class NFeVeicProd400VO : XmlDataBaseClass
    {
        /// <summary>
        /// Like the other fields here, this one is written as a child element of the same name and
        /// starts empty.
        /// </summary>
        public string tpOp = string.Empty;

        public string chassi = string.Empty;

        public string cCor = string.Empty;

        public string xCor = string.Empty;

        public string pot = string.Empty;

        public string cilin = string.Empty;

        public string pesoL = string.Empty;

        public string pesoB = string.Empty;

        public string nSerie = string.Empty;

        public string tpComb = string.Empty;

        public string nMotor = string.Empty;
        
        public string CMT = string.Empty;

        public string dist = string.Empty;

        public string anoMod = string.Empty;

        public string anoFab = string.Empty;

        public string tpPint = string.Empty;

        public string tpVeic = string.Empty;
        
        public string espVeic = string.Empty;
        
        public string VIN = string.Empty;
        
        public string condVeic = string.Empty;

        public string cMod = string.Empty;

        public string cCorDENATRAN = string.Empty;

        public string lota = string.Empty;

        public string tpRest = string.Empty;
    }

    /// <summary>
    /// The fields have no attributes, so each becomes a child element named after the field.
    /// </summary>
    public class NFeMed400VO : XmlDataBaseClass
    {
        public string cProdANVISA = string.Empty;

        public string vPMC = string.Empty;

        public string xMotivoIsencao = string.Empty;
    }

    /// <summary>
    /// Each instance is written as one entry of the product's repeated arma elements.
    /// </summary>
    public class NFeArma400VO : XmlDataBaseClass
    {
        public string tpArma = string.Empty;

        public string nSerie = string.Empty;

        public string nCano = string.Empty;

        public string descr = string.Empty;
    }

    public class NFeComb400VO : XmlDataBaseClass
    {
        /// <summary>
        /// CIDE and encerrante stay null unless they are assigned, and they are left out of the
        /// output while null.
        /// </summary>
        public NFeCide400VO CIDE;

        public NFeEncerrante400VO encerrante;

        /// <summary>
        /// Código de produto da ANP, utilizar a codificação de produtos do Sistema de Informações de Movimentação de Produtos – SIMP
        /// </summary>
        public string cProdANP = string.Empty;

        /// <summary>
        /// Descrição do produto conforme ANP
        /// </summary>
        public string descANP = string.Empty;

        /// <summary>
        /// Percentual do GLP derivado do petróleo no produto GLP (cProdANP=210203001)
        /// </summary>
        public string pGLP = string.Empty;

        /// <summary>
        /// Percentual de Gás Natural Nacional – GLGNn para o produto GLP (cProdANP=210203001)
        /// </summary>
        public string pGNn = string.Empty;

        /// <summary>
        /// Percentual de Gás Natural Importado – GLGNi para o produto GLP (cProdANP=210203001)
        /// </summary>
        public string pGNi = string.Empty;

        /// <summary>
        /// Valor de partida (cProdANP=210203001)
        /// </summary>
        public string vPart = string.Empty;

        /// <summary>
        /// Codificador do Agente de Intermediação
        /// </summary>
        public string CODIF = string.Empty;

        /// <summary>
        /// Quantidade de combustível faturada à temperatura ambiente
        /// </summary>
        public string qTemp = string.Empty;

        /// <summary>
        /// UF de consumo
        /// </summary>
        public string UFCons = string.Empty;

        /// <summary>
        /// Percentual de índice de mistura do Biodiesel
        /// </summary>
        public string pBio = string.Empty;

        /// <summary>
        /// Each origComb entry is written as its own sibling element, with no wrapping element
        /// around the list.
        /// </summary>
        [XmlElement(ElementName = "origComb", Type = typeof(NFeOrigComb400VO))]
        public ArrayList origComb = new ArrayList();
    }

    /// <summary>
    /// All values are plain strings, so no arithmetic between them is done here.
    /// </summary>
    public class NFeCide400VO : XmlDataBaseClass
    {
        public string qBCProd = string.Empty;

        public string vAliqProd = string.Empty;

        public string vCIDE = string.Empty;
    }

    /// <summary>
    /// Each field serializes as a child element and starts empty.
    /// </summary>
    public class NFeEncerrante400VO : XmlDataBaseClass
    {
        public string nBico = string.Empty;

        public string nBomba = string.Empty;

        public string nTanque = string.Empty;

        public string vEncIni = string.Empty;
        
        public string vEncFin = string.Empty;
    }

    /// <summary>
    /// Each instance is written as one repeated origComb element of the fuel group.
    /// </summary>
    public class NFeOrigComb400VO : XmlDataBaseClass
    {
        public string indImport = string.Empty;

        public string cUFOrig = string.Empty;

        public string pOrig = string.Empty;
    }

    /// <summary>
    /// Campo Dinamico, campo chumbado no nome da tag para facilitar a manipulação do mesmo
    /// </summary>
    public class NFeDynamicField400VO : XmlDataBaseClass
    {
        /// <summary>
        /// The name and value fields are each written as separate child elements.
        /// </summary>
        public string name = string.Empty;

        public string value = string.Empty;
    }
}
