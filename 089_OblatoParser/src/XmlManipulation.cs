#pragma warning disable 1591

namespace Oblato.Parser
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// Classe para Criação, Seleção, Leitura e Escrita de XMLs
    /// </summary> 
	/// <exemple>
	///		<code>
	///			XmlManipulation gpXml= new XmlManipulation(Xml);
	///			gpXml.XmlTargetName = "MXMLUNI";
	///			gpXml.UrlPath = "MXMLUNI.xsd";
	///			gpXml.InsertTag("MXMLUNI", "Email", "usuario@example.com");			
	///			if (gpXml.IsValidSchema())
	///			{
	///				Assert.IsTrue(gpXml.ProcessXML().Contains("<Email>usuario@example.com</Email>"));
	///			}
	///		</code>
	///	</exemple>
    public sealed class XmlManipulation
    {
        /// <remarks>
        /// Variable to control when to use &lt;Tag&gt;&lt;Tag&gt; 
        /// </remarks>
        private bool ResultWithTag = false;

        /// <remarks>
        /// Variable to control when to override &lt;Tag&gt;&lt;Tag&gt; 
        /// </remarks>
        private bool OverrideResultWithTag = false;

        /// <remarks>
        /// Variable to control which the read is serialized and fast
        /// </remarks>
        private bool FastRead = false;

        /// <remarks>
        /// Variable to control which the read is organized,
        /// not separating the termos of search.
        /// To scan 'ETag3', first read the 'ETag1'.
        /// <code>
        ///		<![CDATA[EtapaHonor><ETag1></ETag2><ETag1><ETag2></ETag2><ETag3>]]>
        /// </code>
        /// </remarks>
        private bool FirstRead = false;

        /// <remarks>
        /// Variable that stores the current position of the search
        /// only when the end of the search FastRead = false
        /// </remarks>
        private int FastPoint = 0;

        /// <remarks>
        /// Variable if you have a previous idea of the size string
        /// </remarks>
        private int Size = 0;

        /// <remarks>
        /// Variable impress a namespace to the output in the XML
        /// </remarks>
        private string Prefix = "";

        /// <remarks>
        /// Variable to get the only namespace in the result
        /// </remarks>
        private string TagPrefix = "";

        /// <remarks>
        /// Variable to get the only namespace in the result
        /// </remarks>
        private string TagAux = "";

        /// <remarks>
        /// Variable that stores the content of the XML
        /// </remarks>
        private StringBuilder XML = null;
        private Hashtable htTagsAction, htTagsXml, htTagsString, htTagsDeleteAttribute, htIndex = null;
        private StringBuilder sb = null;
        private string path = null;
        private Match Mt = null, MtReader = null;
        private Regex Rg = null, RgReader = null;
        private string errors = null;
        private string Quote = "\"";
        private XmlTextReader XtScan = null;
        private System.Xml.Schema.XmlSchemaSet xmlSchColl = null;

        public string XmlTargetName;
        public string TagResult;
        public string[] TagParentResult;

        /// <summary>
        /// Propriedade que retorna o conteudo do XML
        /// </summary>
        public string XMLBase
        {
            get
            {
                return XML.ToString();
            }
			set
			{
				// Size is used only as the initial capacity when the builder is created. Setting
				// XMLSize drops the builder, so the next set recreates it.
				if (XML == null)
				{
					XML = new StringBuilder(Size);
				}else
				{
					XML.Remove(0, XML.Length);
				}
				XML.Remove(0, XML.Length);
				XML.Append(value);
			}
        }

        /// <summary>
        /// Propriedade que retorna o tamanho do XML
        /// </summary>
        public int XMLSize
        {
            get
            {
                return Size;
            }
            set
            {
                Size = value;
                // The current content is discarded. XMLBase must be set again before it is read,
                // or the getter throws on null.
                XML = null;
            }
        }

		/// <summary>
        /// Propriedade que retorna ou altera o delimitador de atributos no XML
		/// </summary>
		public string AttributeQuote
		{
			get
			{
				return Quote;
			}
			set
			{
				Quote = value;
			}
		}

        /// <summary>
        /// Propriedade que retorna ou altera se o processamento é rápido e serializado
        /// o mesmo que a pesquisa do ProcessXML, TagSeek e SelectTag não Volta a posição inicial
        /// </summary>
        public bool IsSerialized
        {
            get
            {
                return FastRead;
            }
            set
            {
                // Switching the mode restarts the serialized search position from the beginning of
                // the text.
                FastPoint = 0;
                FastRead = value;
            }
        }

        /// <summary>
        /// Propriedade que retorna o XML na pesquisa da Tag retirando a própria Tag
        /// </summary>
        public string XMLResult
        {
            get
            {
                int a;
                bool NextTag = true;
                if (MtReader.Success)
                {
                    if (ResultWithTag == false)
                    {
                        return MtReader.Groups[1].Value;
                    }else
                    {
                        // When the captured text has a '>' before any '<', the capture begins with
                        // the attributes and the end of the start tag. In that case the opening
                        // tag is rebuilt as "<TagAux " and not as "<TagAux>".
                        for (a = 0; a < MtReader.Groups[1].Value.Length; a++)
                        {
                            if (MtReader.Groups[1].Value[a] == '>')
                            {
                                NextTag = false;
                                break;
                            }else
                                if (MtReader.Groups[1].Value[a] == '<')
                                {
                                    NextTag = true;
                                    break;
                                }
                        }

                        if (NextTag == true)
                        {
                            return "<" +TagAux+">"+ MtReader.Groups[1].Value + "</"+TagAux+">";
                        }else
                        {
                            return "<" +TagAux+" " + MtReader.Groups[1].Value + "</"+TagAux+">";
                        }
                    }
                }else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Propriedade que define o caminho do Arquivo de Validaçao XML
        /// Se for uma URI a refêrencia será ../
        /// </summary>
		public string UrlPath
		{
			get
			{
				return path;
			}
			set
			{
				try
				{
					path = value;
					if (xmlSchColl == null)
					{
						xmlSchColl = new System.Xml.Schema.XmlSchemaSet();
					}
					// Contains is checked against the path used as a namespace. The schema is then
					// added under XmlTargetName, so XmlTargetName must be set before UrlPath.
					if (!xmlSchColl.Contains(value))
					{
						// Any load failure, whether file or schema, is rethrown with only the
						// message, and the path is kept even when the load fails.
						xmlSchColl.Add(XmlTargetName, new XmlTextReader(value));
					}
				}
				catch (System.Exception ex)
				{
					throw new System.Exception("Erro ao carrega Caminho/Arquivo de Schema XML! " + ex.Message);
				}
			}
		}

        #region "C E R N E I R A"

		/// <summary>
		/// Contrutor da Classe
		/// </summary>
        public XmlManipulation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Contrutor da Classe recebendo um XML
        /// </summary>
        /// <param name="xml"></param>
        public XmlManipulation(string xml)
        {
            // The action tables are created first, then the XML is stored.
            InitializeComponent(xml);
        }

        /// <summary>
        /// Limpa os Recursos do Objeto, para pegar novos resultados
        /// O mesmo que instanciar o objeto novamente
        /// </summary>
        public void InitializeComponent()
        {

            if (htTagsAction == null)
            {
                htTagsAction = new Hashtable();
            }else
            {
                htTagsAction.Clear();
            }

            if (htTagsXml == null)
            {
                htTagsXml = new Hashtable();
            }else
            {
                htTagsXml.Clear();
            }

            if (htTagsString == null)
            {
                htTagsString = new Hashtable();
            }else
            {
                htTagsString.Clear();
            }

            if (htTagsDeleteAttribute == null)
            {
                htTagsDeleteAttribute = new Hashtable();
            }else
            {
                htTagsDeleteAttribute.Clear();
            }

            if (XML == null)
            {
                XML = new StringBuilder();
            }else
            {
                XML.Remove(0, XML.Length);
            }

            if (htIndex == null)
            {
                htIndex = new Hashtable();
            }else
            {
                htIndex.Clear();
            }

            Prefix = "";
            TagPrefix = "";
            XMLBase = "";            
            ResultWithTag = false;
        }

        /// <summary>
        /// Limpa os Recursos do Objeto, para pegar novos resultados e recebe um XML
        /// o mesmo que Initialize() mais Build()
        /// </summary>
        /// <param name="xml"></param>
        public void InitializeComponent(string xml)
        {
            InitializeComponent();
            XMLBase = xml;
        }

        #endregion

        #region "I N F O R M A Ç Õ E S"

        /// <summary>
        /// Verifica se existe Ações de Manipulação XML
        /// Uma vez declarada para ativar a manupulação
        /// </summary>
        /// <returns></returns>
        public bool HasAction()
        {
            return (htTagsAction.Count > 0);
        }
        #endregion

        /// <summary>
        /// Método para formatar mensagens ruins, formatar XML
        /// </summary>
        /// <param name="XML">Mensagem</param>
        /// <returns>Canonical XML</returns>
        public string MakeXmlCanonical(string XML)
        {
            int I, T;
            // Only tabs and carriage returns are dropped. Line feeds and spaces are kept, so
            // "a\r\n\tb" becomes "a\nb".
            StringBuilder CanonicalXml = new StringBuilder(XML.Length);

            T = XML.Length;
            for (I = 0; I < T; I++)
            {
                switch (XML[I])
                {
                    case '\t':
                    case '\r':
                        break;
                    default:
                        CanonicalXml.Append(XML[I]);
                        break;
                }
            }

            return CanonicalXml.ToString();
        }

        #region "P R O P R I E D A D E   E   M É T O D O S"

        #region "Inserção de Tags e Informações"

        #region "Insere Namespace"

		/// <summary>
		/// Método que Insere um Namespace para a Tag selecionada
		/// </summary>
		/// <param name="Tag">Tag de Referência</param>
		/// <param name="Prefix">Namespace</param>
        public void InsertTagPrefix(string Tag, string Prefix)
        {
            if (htTagsAction.ContainsKey(Tag) == false)
            {
                htTagsAction.Add(Tag, new ArrayList());
                htTagsString.Add(Tag, null);
            }

            // The "%" marker is stored once per tag. A later call only replaces the prefix text
            // and moves TagPrefix to this tag.
            if (((ArrayList)htTagsAction[Tag]).Contains("%") == false)
            {
                ((ArrayList)htTagsAction[Tag]).Add("%");
            }

            htTagsString[Tag] = Prefix;
            // Only one prefixed tag is tracked at a time, and the last call wins.
            TagPrefix = Tag;
        }
        #endregion

        #region "Inserção Tag (Unque, Tag Rnn,Tag Repetição)"

        /// <summary>
        /// Método que Insere um Elemento no XML, pode estar antes ou depois da Tag referenciada
        /// </summary>
        /// <param name="RefTag">Tag de Referência</param>
        /// <param name="Tag">Tag a ser Inserida</param>
        /// <param name="Value">Valor da Tag</param>
        /// <param name="IsAfter">Determina se vai ficar Antes ou Depois</param>
        public void InsertTag(string RefTag, string Tag, string Value, bool IsAfter)
        {
            if (htTagsAction.ContainsKey(RefTag) == false)
            {
                htTagsAction.Add(RefTag, new ArrayList());
            }

            if (htTagsXml.ContainsKey(RefTag) == false)
            {
                htTagsXml.Add(RefTag, new XmlData());
            }

            if (((ArrayList)htTagsAction[RefTag]).Contains("#") == false)
            {
                ((ArrayList)htTagsAction[RefTag]).Add("#");
            }

            if (IsAfter == true)
            {
                ((XmlData)htTagsXml[RefTag]).sbAft.Append("<" + Tag + ">" + Value + "</" + Tag + ">");
            }else
            {
                ((XmlData)htTagsXml[RefTag]).sbBef.Append("<" + Tag + ">" + Value + "</" + Tag + ">");
            }

        }

        /// <summary>
        /// Método que insere Tag Atributo, sempre antes de fechar a tag
        /// </summary>
        /// <param name="Tag"></param>
        /// <param name="Name"></param>
        /// <param name="Value"></param>
        public void InsertTagAttribute(string Tag, string Name, string Value)
        {
            if (htTagsAction.ContainsKey(Tag) == false)
            {
                htTagsAction.Add(Tag, new ArrayList());
            }

            if (htTagsXml.ContainsKey(Tag) == false)
            {
                htTagsXml.Add(Tag, new XmlData());
            }

            if (((ArrayList)htTagsAction[Tag]).Contains("!At") == false)
            {
                ((ArrayList)htTagsAction[Tag]).Add("!At");
            }

            // Queues a delete for the same attribute name each time a tag gets an inserted
            // attribute. This way the inserted value replaces an existing one instead of
            // duplicating it.
            DeleteTagAttribute(Tag, Name);

            ((XmlData)htTagsXml[Tag]).sbAttribute.Append(" " + Name + "=" + Quote + Value + Quote);
        }

        /// <summary>
        /// Método que Insere qualquer XML no XML informado, pode estar antes ou depois da Tag referenciada
        /// </summary>
        /// <param name="RefTag">Tag de Referência</param>
        /// <param name="ValidXml">Xml válido a ser Inserido</param>
        /// <param name="IsAfter">Determina se vai ficar Antes ou Depois</param>
        public void InsertXML(string RefTag, string ValidXml, bool IsAfter)
        {
            if (htTagsAction.ContainsKey(RefTag) == false)
            {
                htTagsAction.Add(RefTag, new ArrayList());
            }

            if (htTagsXml.ContainsKey(RefTag) == false)
            {
                htTagsXml.Add(RefTag, new XmlData());
            }

            if (((ArrayList)htTagsAction[RefTag]).Contains("#") == false)
            {
                ((ArrayList)htTagsAction[RefTag]).Add("#");
            }

            if (IsAfter == true)
            {
                ((XmlData)htTagsXml[RefTag]).sbAft.Append(ValidXml);
            }else
            {
                ((XmlData)htTagsXml[RefTag]).sbBef.Append(ValidXml);
            }
        }

        /// <summary>
        /// Método que Atualiza o Valor da Tag
        /// </summary>
        /// <param name="Tag">Tag de Referência</param>
        /// <param name="NewValue">Tag a ser Inserida</param>
        public void UpdateTagValue(string Tag, string NewValue)
        {
            if (htTagsAction.ContainsKey(Tag) == false)
            {
                htTagsAction.Add(Tag, new ArrayList());
                htTagsString.Add(Tag, null);
            }

            if (((ArrayList)htTagsAction[Tag]).Contains("*") == false)
            {
                ((ArrayList)htTagsAction[Tag]).Add("*");
            }

            htTagsString[Tag] = NewValue;
        }

        /// <summary>
        /// Método que remove o atributo de uma tag
        /// </summary>
        /// <param name="Tag">Tag de Referência</param>
        /// <param name="Attribute">Atributo a ser deletado</param>
        public void DeleteTagAttribute(string Tag, string Attribute)
        {
            if (htTagsAction.ContainsKey(Tag) == false)
            {
                htTagsAction.Add(Tag, new ArrayList());
            }

            if (((ArrayList)htTagsAction[Tag]).Contains("!A$") == false)
            {
                ((ArrayList)htTagsAction[Tag]).Add("!A$");
            }

            if (htTagsDeleteAttribute.ContainsKey(Tag) == false)
            {
                htTagsDeleteAttribute.Add(Tag, new ArrayList());
                ((ArrayList)htTagsDeleteAttribute[Tag]).Add(Attribute);
            }else
            {
                // This checks the list for the tag name rather than the attribute, so a second
                // attribute name is normally added even when it is already present.
                if (((ArrayList)htTagsDeleteAttribute[Tag]).Contains(Tag) == false)
                {
                    ((ArrayList)htTagsDeleteAttribute[Tag]).Add(Attribute);
                }
            }
        }

        /// <summary>
        /// Método que Exclui uma determinada tag de repetição, única ou intercambiavel
        /// </summary>
        /// <param name="Tag"></param>
        public void DeleteTag(string Tag)
        {
            if (htTagsAction.ContainsKey(Tag) == false)
            {
                htTagsAction.Add(Tag, new ArrayList());
            }

            if (((ArrayList)htTagsAction[Tag]).Contains("$") == false)
            {
                ((ArrayList)htTagsAction[Tag]).Add("$");
            }
        }

        /// <summary>
        /// Método que Exclui uma determinada tag de repetição, query única ou intercambiavel
        /// do XML informado diferente da propriedade XMLBase
        /// </summary>
        /// <param name="XML"></param>
        /// <param name="Tag"></param>
        /// <returns></returns>
        public string DeleteTag(string XML, string Tag)
        {
            // Removes the first element written with exactly "<Tag>", with no attributes, along
            // with its content. Later occurrences stay.
            Rg = new Regex("(.*?)<" + Tag + ">(.*?)</" + Tag + ">(.*)", RegexOptions.Singleline);
            Mt = Rg.Match(XML);
            if (Mt.Success)
            {
                return Mt.Groups[1].Value + Mt.Groups[3].Value;
            }else
            {
                return XML;
            }
        }

        #endregion

        #region "Inserção em Grupos de Tag"

        /// <summary>
        /// Método que insere um determinado XML no grupo de tags, na posição selecionada.
        /// Posição 0, pega todas as Tags
        /// Posição com Index, pega apenas a Tag que está nesta posição
        /// </summary>
        /// <param name="RefTag">Tag que será refêrencia para inserção</param>
        /// <param name="XML">XML de Inserção</param>
        /// <param name="Index">Position de Inserção,1,2,3,4...</param>
        /// <param name="IsAfter">Se é antes ou depois da refêrencia</param>
        public void InsertXMLInGroup(string RefTag, string XML, int Index, bool IsAfter)
        {

            if (htTagsAction.ContainsKey(RefTag) == false)
            {
                htTagsAction.Add(RefTag, new ArrayList());
                htTagsXml.Add(RefTag, new XmlDataGroup());
                ((XmlDataGroup)htTagsXml[RefTag]).Position = 0;

                if (htIndex == null)
                {
                    htIndex = new Hashtable();
                }

                if (htIndex.ContainsKey(RefTag) == false)
                {
                    // A counter of -1 means no element with this name has been seen yet.
                    // ProcessXML increments the counter before it is used as an index.
                    htIndex.Add(RefTag, -1);
                }
            }

            if (((ArrayList)htTagsAction[RefTag]).Contains("IG@") == false)
            {
                ((ArrayList)htTagsAction[RefTag]).Add("IG@");
            }

            if (((XmlDataGroup)htTagsXml[RefTag]).htValues.ContainsKey(Index) == false)
            {
                ((XmlDataGroup)htTagsXml[RefTag]).htValues.Add(Index, new XmlData());
            }

            if (IsAfter == false)
            {
                ((XmlData)((XmlDataGroup)htTagsXml[RefTag]).htValues[Index]).sbBef.Append(XML);
            }else
            {
                ((XmlData)((XmlDataGroup)htTagsXml[RefTag]).htValues[Index]).sbAft.Append(XML);
            }
        }

        /// <summary>
        /// Método que insere um determinado XML no grupo de tags, na posição selecionada.
        /// 0,pega todas as Tags
        /// Tag Index, pega apenas a Tag que está nesta posição
        /// </summary>
        /// <param name="RefTag">Tag que será refêrencia para inserção</param>
        /// <param name="Tag">Nome da Tag de Inserção</param>
        /// <param name="Index">Position de Inserção,1,2,3,4...</param>
        /// <param name="Value">Value da Tag</param>
        /// <param name="IsAfter">Se é antes ou depois da refêrencia</param>
        public void InsertTagInGroup(string RefTag, string Tag, int Index, string Value, bool IsAfter)
        {
            InsertXMLInGroup(RefTag, "<" + Tag + ">" + Value + "</" + Tag + ">", Index, IsAfter);
        }


        /// <summary>
        /// Método que Atualiza a Tag em determinada Posição, dentro de um grupo
        /// </summary>
        /// <param name="Tag">Tag de Referência</param>
        /// <param name="Index">Index de Atualição</param>
        /// <param name="Value">Tag a ser Inserida</param>
        public void UpdateTagValueInGroup(string Tag, int Index, string Value)
        {
            if (htTagsAction.ContainsKey(Tag) == false)
            {
                htTagsAction.Add(Tag, new ArrayList());
                htTagsXml.Add(Tag, new XmlDataGroup());
                ((XmlDataGroup)htTagsXml[Tag]).Position = 0;

                if (htIndex == null)
                {
                    htIndex = new Hashtable();
                }

                if (htIndex.ContainsKey(Tag) == false)
                {
                    htIndex.Add(Tag, -1);
                }
            }

            if (((ArrayList)htTagsAction[Tag]).Contains("UP@") == false)
            {
                ((ArrayList)htTagsAction[Tag]).Add("UP@");
            }

            ((XmlDataGroup)htTagsXml[Tag]).htValues.Add(Index, Value);
        }

        /// <summary>
        /// Método que Insere um Grupo de Tags, um grupo é uma tag que possuí várias tags
        /// </summary>
        /// <param name="RefGroup">Tag de Referência</param>
        /// <param name="Group">>Grupo da Tag a ser Inserida</param>
        /// <param name="IsAfter">Determina se vai ficar Antes ou Depois</param>
        public void InsertGroup(string RefGroup, string Group, bool IsAfter)
        {
            InsertXML (RefGroup, Group, IsAfter);
        }
        #endregion

        #endregion

        #region "Processamento do XML e Seleção de Tags"

        /// <summary>
        /// Método que Processa o XML, altera, insere e deleta tags.
        /// O XML deverá ter por padrão "
        /// Também pode-se usar &quot; (Double Quote), jamais ponto e vírgula ' , embora o XML ache plausível
        /// pois o método usa StreamReader
        /// </summary>
        /// <param name="XML"></param>
        /// <param name="ReturnException"></param>
        /// <returns></returns>
        public string ProcessXML(string XML, bool ReturnException)
        {
            try
            {
                return ProcessXML(XML);
            }catch
            {
                // Any failure becomes "" unless ReturnException asks for a generic exception. The
                // original error is not passed on.
                if (ReturnException == true) throw new Exception("Erro ao processar o XML!");
                return "";
            }
        }

        /// <summary>
        /// Método que Processa o XML, altera, insere e deleta tags.
        /// O XML deverá ter por padrão " ou em alguns casos &quot;
        /// </summary>
        /// <param name="XML">XmlData</param>
        /// <param name="AttributeQuote">Tipo de Quote &quot;, ou ' ou \"</param>
        /// <returns></returns>
        public string ProcessXML(string XML, string AttributeQuote)
        {
            // This changes the quote for all later InsertTagAttribute calls as well.
            Quote = AttributeQuote;
            return ProcessXML(XML);
        }

        /// <summary>
        /// Método que Processa o XML, altera, insere e deleta tags.
        /// A string deverá conter um XML válido
        /// </summary>
        /// <returns></returns>
        public void ProcessXML(StringBuilder stringBuilder)
        {
            //Vazio ou incompleto o XML
            if (htTagsAction.Count == 0)
            {
                return;
            }

            //Vazio
            if (stringBuilder.Length == 0)
            {
                return;
            }

            if (sb != null)
            {
                sb.Remove(0, sb.Length);
            }else
            {
                sb = new StringBuilder();
            }

            // The text is copied into the shared buffer, and ProcessXML("") is called to process
            // it in place. The caller's builder is replaced only when output was produced.
            sb.Append(stringBuilder.ToString());
            ProcessXML("");
            if (sb.Length > 0)
            {
                stringBuilder.Remove(0 , stringBuilder.Length);
                stringBuilder.Append(sb.ToString());
            }
        }

        /// <summary>
        /// Método que Processa o XML, altera, insere e deleta tags.
        /// </summary>
        /// <returns></returns>
        public string ProcessXML(string XML)
        {
            ArrayList htTags = null;
            bool Re = false;
            string Name = "";
            XmlTextReader xmlt;
            int I;

            // An empty argument means the input comes from the internal buffer, which
            // ProcessXML(StringBuilder) fills beforehand. This path requires sb to be non-null.
            if (XML == "")
            {
                XML = this.sb.ToString().Trim();
                this.sb.Remove(0, this.sb.Length);
                Re = true;
            }else
            {
                if (sb!= null)
                {
                    sb.Remove(0, sb.Length);
                }else
                {
                    sb = new StringBuilder();
                }
            }

            //Vazio ou incompleto o XML
            if (htTagsAction.Count == 0)
            {
                return XML;
            }

            //Vazio
            if (XML.Length < 1)
            {
                return "";
            }

            //Suporta XML com xml version
            if (XML.Substring(0, 5).ToLower() == "<?xml")
            {
                // The text up to the first '>' is treated as the declaration and copied to the
                // output unchanged. The reader then parses only the remainder.
                Rg = new Regex(@"(<?.*?>)(.*)", RegexOptions.Singleline);
                Mt = Rg.Match(XML);
                XML = Mt.Groups[2].Value;
                sb.Append(Mt.Groups[1].Value);
            }

            xmlt = new XmlTextReader(new StringReader(XML));
            // External resources are never resolved while the text is re-read.
            xmlt.XmlResolver = null;

            
            // Single forward pass that rebuilds the document into sb: each node is re-emitted,
            // with the queued actions for its tag name applied as it passes. Actions are keyed by
            // tag name only, so every element with that name is affected, not just the first one.
            while (xmlt.Read())
            {
                switch (xmlt.NodeType)
                {
                    #region "Elemento (Tag Abertura)"

                    case XmlNodeType.Element:

                        Name = xmlt.Name;
                        htTags = ((ArrayList)htTagsAction[Name]);
                        if (htTags != null)
                        {
                            #region "Processamento de Tags"

                            //Troca por em baixo
                            if (htTags.Contains("#") == true)
                            {
                                sb.Append(((XmlData)htTagsXml[Name]).sbBef.ToString());

                                //Reset Only XML Tag
                                if (htIndex != null && htIndex.ContainsKey(xmlt.Name))
                                {
                                    htIndex[xmlt.Name] = -1;
                                }
                            }
                            //Deleta Tag por completo, tag única ou intercambiavel
                            if (htTags.Contains("$") == true)
                            {
                                // Deletion skips every node up to the matching end tag by name. If
                                // the tag nests inside itself, the skip stops at the first inner
                                // close, so the rest of the outer element is written out again.
                                if (xmlt.IsEmptyElement == false)
                                {
                                    while (xmlt.Read())
                                    {
                                        if (xmlt.NodeType == XmlNodeType.EndElement && xmlt.Name == Name)
                                        {
                                            break;
                                        }
                                    }
                                }

                                //Reset Only XML Tag
                                if (htIndex != null && htIndex.ContainsKey(xmlt.Name))
                                {
                                    htIndex[xmlt.Name] = -1;
                                }
                            }else
                            {
                                //Insere Namespace TAG Ou TAGS REPET
                                if (htTags.Contains("%") == true && Prefix.Length == 0)
                                {
                                    // The prefix is fixed once, on the first element that carries
                                    // the "%" action. It is then applied to every element written
                                    // after it, tagged or not, until the end tag named by
                                    // TagPrefix clears it.
                                    Prefix = htTagsString[Name].ToString() + ":";
                                }

                                //Abre a tag XML
                                if (htTags.Contains("!At") == true) //Insere atributo, normalmente usada em conjunto com Sub Elementos
                                {
                                    // The attributes queued by InsertTagAttribute are written
                                    // before the element's own attributes. Those original
                                    // attributes are still copied below unless they were marked
                                    // for deletion.
                                    sb.Append ("<" + Prefix + Name + ((XmlData)htTagsXml[Name]).sbAttribute.ToString());
                                }else
                                {
                                    sb.Append("<" + Prefix + Name);
                                }

                                //Method Insert Tag With Namespace And Process Attribute, Insert Tag-Attribute
                                //Trata os atributos caso exista alguma Ação no XML
                                if (xmlt.HasAttributes == true)
                                {
                                    //with Delete Attribute in method XMLProcessDeleteTagElementAttribute
                                    if (htTags.Contains("!A$") == true)
                                    {
                                        for (I = 0; I < xmlt.AttributeCount; I++)
                                        {
                                            xmlt.MoveToAttribute(I);
                                            // InsertTagAttribute always queues "!A$" for a tag it
                                            // touches. The lookup here therefore only finds a list
                                            // when DeleteTagAttribute ran for this same Name.
                                            if (((ArrayList)htTagsDeleteAttribute[Name]).Contains(xmlt.Name) == false)
                                            {
                                                sb.Append(" " + xmlt.Name + "=" + xmlt.QuoteChar + System.Security.SecurityElement.Escape(xmlt.Value) + xmlt.QuoteChar);
                                            }
                                        }
                                    }else
                                    {
                                        //Redeclara Atributos de forma Natural
                                        for (I = 0; I < xmlt.AttributeCount; I++)
                                        {
                                            xmlt.MoveToAttribute(I);
                                            sb.Append(" " + xmlt.Name + "=" + xmlt.QuoteChar + System.Security.SecurityElement.Escape(xmlt.Value) + xmlt.QuoteChar);
                                        }
                                    }

                                    xmlt.MoveToElement();
                                }

                                //Fecha a tag XML
                                sb.Append(">");

                                //Update Tag XML, Update Tags XMLRepet, Update Tag XML and Value
                                if (htTags.Contains("*") == true)
                                {
                                    sb.Append(htTagsString[Name]);

                                    //Para as tags com delete tag ou deletetag attribure
                                    if (xmlt.IsEmptyElement == false)
                                    {
                                        xmlt.Read();
                                    }

                                    //Verifica se as tags são empty tags ou tags qualquer
                                    if (xmlt.NodeType == XmlNodeType.EndElement || xmlt.IsEmptyElement == true)
                                    {
                                        //Troca por em cima
                                        if (htTags.Contains("#") == true)
                                        {
                                            sb.Append(((XmlData)htTagsXml[Name]).sbAft.ToString());
                                        }

                                        sb.Append("</" + Prefix + Name + ">");
                                    }

                                    //Reset Only XML Tag
                                    if (htIndex != null && htIndex.ContainsKey(xmlt.Name))
                                    {
                                        htIndex[xmlt.Name] = -1;
                                    }

                                    ((ArrayList)htTagsAction[Name]).Remove("*");
                                    // This break leaves the switch, so the group handling below is
                                    // skipped for an updated tag.
                                    break;
                                }else
                                {
                                    if (xmlt.IsEmptyElement == true)
                                    {
                                        sb.Append("</" + Prefix + Name + ">");
                                    }
                                }
                            }

                            //Check Tags Groups IG@ and Update Tags Groups UP@
                            if (htTags.Contains("IG@") == true)
                            {
                                // When IG@ and UP@ are on the same tag, only the UP@ block below
                                // advances the counter. This keeps each element from counting
                                // twice.
                                if (htTags.Contains("UP@") == false)
                                {
                                    // htIndex starts at -1, so the first element with this name
                                    // becomes index 0. The group entries must be added with keys
                                    // 0, 1, 2… in document order. A key that is missing makes the
                                    // cast read null and throws.
                                    htIndex[xmlt.Name] = int.Parse(htIndex[xmlt.Name].ToString()) + 1;
                                }

                                sb.Append(((XmlData)((XmlDataGroup)htTagsXml[Name]).htValues[int.Parse(htIndex[xmlt.Name].ToString())]).sbBef.ToString());
                            }

                            //Check Tags Groups UP@
                            if (htTags.Contains("UP@") == true)
                            {
                                // The counter for the update goes 0, 1, 2… per element with this
                                // name. htValues must hold a key for each of these indices, or the
                                // ToString call on the missing entry throws.
                                htIndex[xmlt.Name] = int.Parse(htIndex[xmlt.Name].ToString()) + 1;
                                // Reads past the start tag to the text, then to the end tag. This
                                // assumes the element has at most one text child before it closes.
                                xmlt.Read();

                                if (xmlt.NodeType != XmlNodeType.EndElement && xmlt.IsEmptyElement == false)
                                {
                                    xmlt.Read();
                                }

                                if (xmlt.NodeType == XmlNodeType.EndElement || xmlt.IsEmptyElement == true)
                                {
                                    if (htTags.Contains("UP@") == true)
                                    {
                                        sb.Append(((XmlDataGroup)htTagsXml[Name]).htValues[int.Parse(htIndex[xmlt.Name].ToString())].ToString());
                                    }

                                    sb.Append("</" + Prefix + xmlt.Name + ">");
                                }
                            }
                            
                            #endregion
                        }else
                        {
                            sb.Append("<" + Prefix + Name);
                            if (xmlt.HasAttributes == true)
                            {
                                for (I = 0; I < xmlt.AttributeCount; I++)
                                {
                                    xmlt.MoveToAttribute(I);
                                    sb.Append(" " + xmlt.Name + "=" + xmlt.QuoteChar + System.Security.SecurityElement.Escape(xmlt.Value) + xmlt.QuoteChar);
                                }
                                xmlt.MoveToElement();
                            }

                            sb.Append(">");
                            if (xmlt.IsEmptyElement == true)
                            {
                                sb.Append("</" + Prefix + Name + ">");
                            }
                        }
                        break;
                    #endregion

                    #region "Text (Characteres)"

                    case XmlNodeType.Text:
                        // Text is written from its decoded Value escaped again, so "&amp;" in
                        // the input is written as "&amp;".
                        sb.Append(System.Security.SecurityElement.Escape(xmlt.Value));
                        break;

                    case XmlNodeType.CDATA:
                        sb.Append("<![CDATA[" + xmlt.Value + "]]>");
                        break;

                    case XmlNodeType.Comment:
                        sb.Append("<!--" + xmlt.Value + "-->");
                        break;

                    case XmlNodeType.ProcessingInstruction:
                        sb.Append("<?" + xmlt.Name + " " + xmlt.Value + "?>");
                        break;
                    #endregion

                    #region "EndElement (Tag Fechamento)"

                    case XmlNodeType.EndElement:
                        Name = xmlt.Name;
                        sb.Append("</" + Prefix + Name + ">");

                        // TagPrefix holds the tag that started the prefix. When that element
                        // closes, prefixing stops, so only that element and whatever comes inside
                        // it are prefixed.
                        if (TagPrefix == Name)
                        {
                            TagPrefix = "";
                            Prefix = "";
                        }

                        htTags = ((ArrayList)htTagsAction[Name]);
                        if (htTags != null)
                        {
                            #region "Processamento de Tags"

                            //Troca Por Em Cima
                            if (htTags.Contains("#") == true)
                            {
                                sb.Append(((XmlData)htTagsXml[Name]).sbAft.ToString());
                            }else
                            {
                                //Check Tags Groups  IG@ and UP@
                                if (htTags.Contains("IG@") == true)
                                {
                                    sb.Append(((XmlData)((XmlDataGroup)htTagsXml[Name]).htValues[int.Parse(htIndex[xmlt.Name].ToString())]).sbAft.ToString());
                                }
                            }

                            #endregion
                        }

                        // Once the counter reaches the number of queued entries, it wraps back to
                        // -1. The next run of elements with the same name then starts from entry 0
                        // again. For example, with two entries, elements three and four receive
                        // entries 0 and 1.
                        if ((htIndex != null && htIndex.ContainsKey(xmlt.Name)) && int.Parse(htIndex[xmlt.Name].ToString()) >= -1)
                        {
                            if ((XmlDataGroup)htTagsXml[Name] != null)
                            {
                                if (int.Parse(htIndex[xmlt.Name].ToString()) >= ((XmlDataGroup)htTagsXml[Name]).htValues.Count)
                                {
                                    htIndex[xmlt.Name] = -1;
                                }
                            }
                        }
                        break;
                    #endregion

                    #region "Attribute (Node Element)"

                    case XmlNodeType.Attribute:
                        break;
                    #endregion
                }
            }

            xmlt.Close();
            // This resets all queued actions and empties XMLBase after every run. Actions must be
            // queued again before each ProcessXML call.
            InitializeComponent();

            //Retorna o que foi processado, ou deixa o resultado no buffer interno
            if (Re == false)
            {
                return sb.ToString();
            }else
            {
                return "";
            }
        }

        #endregion

        #region "Métodos \ Seleção \ Leitura \ Escrita \ Processamento "

        /// <summary>
        /// Método que Obtem Valor pelo Elemento (TAG) dentro a tag informada [Não recursivo]
        /// </summary>
        /// <param name="XML">Xml Prepersado</param>
        /// <param name="Tag">Nome da Tag a fechar a seleção de filhos</param>
        /// <param name="Attribute">Nome do Atributo da Tag</param>
        /// <param name="AttributeValue">Valor do Atributo, caso seja o mesmo retorna o XML</param>
        /// <returns></returns>
        public string SelectTag(string XML, string Tag, string Attribute, string AttributeValue)
        {
            // Only double quotes are recognized around the value. The start of the group may also
            // be a space, so a value written as  Attribute= x" is accepted too.
            Rg = new Regex("<" + Tag + @".*?" + Attribute + "=[ \"](.*?)\"", RegexOptions.Singleline);
            Mt = Rg.Match(XML);

            while (Mt.Success)
            {
                if (Mt.Groups[1].Value == AttributeValue)
                {
                    // Once a match is found, the result runs from the start of that element up to
                    // the first closing tag with the same name.
                    Rg = new Regex(@".*?</" + Tag + ">", RegexOptions.Singleline);
                    Mt = Rg.Match(XML, Mt.Index);
                    return Mt.Groups[0].Value;
                }

                Mt = Mt.NextMatch();
            }
            return "";
        }

        #region "Selecção de Tags em Grupos"

        #region "Selecionar Tags Escaneando Posições"

        /// <summary>
        /// Método que executa o XMLScanner-Reader
        /// </summary>
        /// <param name="ValidXml">XML Preparado</param>
        public void ExecuteXMLScan(string ValidXml)
        {
            // The "<?xml" check needs at least five characters.
            if (ValidXml.Substring(0, 5).ToLower() == "<?xml")
            {
                Rg = new Regex(@"(<?.*?>)(.*)", RegexOptions.Singleline);
                Mt = Rg.Match(ValidXml);
                ValidXml = Mt.Groups[2].Value;
            }

            // The reader opened here stays open until NextTag drains and closes it.
            this.XtScan = new XmlTextReader(new StringReader(ValidXml));
            this.XtScan.XmlResolver = null;
        }

        /// <summary>
        /// Método que lê o restante do XMLScanner-Reader e fecha os recursos
        /// Retorna sempre true
        /// </summary>
        /// <returns></returns>
        public bool NextTag()
        {
            // Drains and closes the scan reader. Calling it again, or without ExecuteXMLScan, does
            // nothing and still returns true.
            if (this.XtScan != null && this.XtScan.ReadState != ReadState.Closed)
            {
                while (this.XtScan.Read())
                {
                }

                this.XtScan.Close();
                this.XtScan = null;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Método que Executa o XMLReader, serializa tudo em tempo de execução de memória
        /// </summary>
        /// <param name="TagRepet">Tags de Repetição Exemplo Tags1</param>
        /// <param name="TagGroup">Tag do grupo a fechar dentro da repetição citada acima, Exemplo Tag0</param>
        public void ExecuteXMLReader(string TagRepet, string TagGroup)
        {
            FirstRead = true;

            // On empty XMLBase, MtReader keeps its previous value, which is null on a new object.
            // In that case Read throws.
            if (this.XML.Length > 0)
            {
                ResultWithTag = false;
                OverrideResultWithTag = false;
                // The "[ >]" after the name keeps longer names that share the prefix from
                // matching. Group 1 is the content of the first repeating element, but it is not
                // used to limit the later search.
                this.RgReader = new Regex(@"<" + TagRepet + @"[ >](.*?)</" + TagRepet + @">", RegexOptions.Singleline);
                this.MtReader = this.RgReader.Match(this.XML.ToString());

                if (this.MtReader.Success)
                {
                    // From here on, Read searches for TagGroup across the whole XMLBase, not only
                    // inside the first TagRepet block.
                    this.RgReader = new Regex(@"<" + TagGroup + @"[ >](.*?)</" + TagGroup + @">", RegexOptions.Singleline);
                }
            }
        }

        /// <summary>
        /// Método que Executa o XMLReader, serializa tudo em tempo de execução de memória
        /// </summary>
        /// <param name="TagRepet">Tags de Repetição Exemplo Tags1</param>
        /// <param name="TagGroup">Tag do grupo a fechar dentro da repetição citada acima, Exemplo Tag0</param>
		public void ExecuteXMLReaderWithAttribute(string ValidXml, string TagRepet, string TagGroup)
		{
			XMLBase= ValidXml;
			
			if(this.XML.Length > 0)
			{
				ResultWithTag = false;
				FirstRead = true;
				this.RgReader = new Regex(@"<"+TagRepet+@"[ >](.*?)</"+TagRepet+@">", RegexOptions.Singleline);
				this.MtReader = this.RgReader.Match(this.XML.ToString());

				if (this.MtReader.Success)
				{
					// This has no "[ >]" guard, so group 1 begins right after the name and
					// includes the attributes. XMLResult rebuilds the opening tag with a space for
					// this case.
					this.RgReader = new Regex(@"<"+TagGroup+@"(.*?)</"+TagGroup+@">", RegexOptions.Singleline);
				}
			}
		}
        /// <summary>
        /// Método que Executa o XMLReader, serializa tudo em tempo de execução de memória
        /// </summary>
        /// <param name="ValidXml">Xml Validado</param>
        /// <param name="TagRepet">Tags de Repetição Exemplo Tags1</param>
        /// <param name="TagGroup">Tag do grupo a fechar dentro da repetição citada acima, Exemplo Tag0</param>
        public void ExecuteXMLReader(string ValidXml, string TagRepet, string TagGroup)
        {
            XMLBase = ValidXml;
            ExecuteXMLReader(TagRepet, TagGroup);
        }

        /// <summary>
        /// Método que Executa o XMLReader, serializa tudo em tempo de execução de memória
        /// </summary>
        /// <param name="ValidXml">Xml Validado</param>
        /// <param name="TagRepet">Tags de Repetição Exemplo Tags1</param>
        /// <param name="TagGroup">Tag do grupo a fechar dentro da repetição citada acima, Exemplo Tag0</param>
        public void ExecuteXMLReader(string ValidXml, string TagRepet, string TagGroup, bool CompleteXMLResult)
        {            
            ExecuteXMLReader(ValidXml, TagRepet, TagGroup);
            // Passing true asks for XMLResult to wrap each entry back in its TagGroup tags.
            // OverrideResultWithTag inverts the flag, and ExecuteXMLReader always resets it to
            // false.
            ResultWithTag = OverrideResultWithTag == false ? CompleteXMLResult : !CompleteXMLResult;
            TagAux = TagGroup;
        }

        /// <summary>
        /// Método que lê a linha de acordo com o método XMLReader
        /// </summary>
        /// <returns>
        /// Verdadeiro ou falso se encontrou elemento
        /// Para pegar o xml match is using the CompleXMLWithTag
        /// </returns>
        public bool Read()
        {
            if (this.MtReader.Success)
            {
                if (FirstRead == true)
                {
                    FirstRead = false;
                    // The first Read starts at position 0 so that it returns the first group
                    // entry. Later reads continue past the content of the previous match.
                    this.MtReader = this.RgReader.Match(this.XML.ToString(), 0);
                }else
                {
                    // The next search starts at the end of the previous match, so that entry is
                    // skipped even when its content is empty.
                    this.MtReader = this.RgReader.Match(this.XML.ToString(), this.MtReader.Index + this.MtReader.Length);

                }
                return this.MtReader.Success;
            }else
            {
                return false;
            }
        }

        /// <summary>
        /// Método que volta todas as Tags (Elementos Filhos) dentro da Tag em questão
        /// Recomendado quando as tags são sempre às mesmas do início ao fim
        ///
        ///<Tag1>
        ///		<Tag2>
        ///			<Tag3>
        ///			</Tag3>
        ///			<Tag4>
        ///			</Tag4>
        ///		</Tag2>
        ///
        ///	<Tag1>
        ///		<Tag2>
        ///			<Tag3>
        ///			</Tag3>
        ///			<Tag4>
        ///			</Tag4>
        ///		</Tag2>
        ///</Tag1>
        /// </summary>
        /// <param name="ValidXml">Xml Validado</param>
        /// <returns></returns>
        public StringCollection GetTagArrayValues(string ValidXml)
        {
            StringCollection sc = new StringCollection();

            // "[^<]" skips empty content and nested opening tags, so only leaf text between '>'
            // and "</" is collected. Restarting at Index + 1 finds each leaf once.
            Rg = new Regex(">([^<].*?)</");

            Mt = Rg.Match(ValidXml);
            while (Mt.Success)
            {
                sc.Add(Mt.Groups[1].Value);
                // Restarting one character after the previous start lets overlapping candidates be
                // found again. Since every match begins at a '>', each '>' yields at most one
                // value.
                Mt = Rg.Match(ValidXml, Mt.Index + 1);
            }

            return sc;
        }

        #endregion

        #region "Seleção de Tags Sem Atributo"

        /// <summary>
        /// Método que Obtem Valor Atributo do Elemento (TAG) Único
        /// </summary>
        /// <param name="Xml">XmlData</param>
        /// <param name="Attribute">Atributo a Pesquisar</param>
        /// <returns></returns>
        public string TagSeekAttribute(string Xml,string Attribute)
        {
            // Spaces around '=' are optional, and the value ends at the next quote.
            Rg = new Regex(Attribute + "\\s*=\\s*\"(.*?)\"", RegexOptions.Singleline);
            Mt = Rg.Match(Xml);
            if (Mt.Success)
            {
                return Mt.Groups[1].Value;
            }else
            {
                return "";
            }
        }


        /// <summary>
        /// Método que Obtém Atributo de uma TAG de Elemento 
        /// </summary>
        /// <param name="Xml">Xml Prepersado</param>
        /// <param name="Tag">Nome da Tag</param>
        /// <param name="Attribute">Nome do Atributo da Tag</param>
        /// <returns></returns>
        public string TagSeekAttribute(string Xml, string Tag, string Attribute)
        {
            // The tag name is not anchored to '<', so any text containing the name also matches.
            // The value must be followed by a space or '>'.
            Rg = new Regex(Tag + @"(.*?)" + Attribute + @"=[""'](.*?)[""'][ >]", RegexOptions.Singleline);
            if (FastRead == true)
            {
                Mt = Rg.Match(Xml, FastPoint);
                if (Mt.Success == true)
                {
                    // Serialized mode continues from just past the previous value. A miss resets
                    // FastPoint to 0, so the next call starts over.
                    FastPoint = Mt.Index + Mt.Length;
                    return Mt.Groups[2].Value;
                }else
                {
                    FastPoint = 0;
                    return "";
                }
            }else
            {
                Mt = Rg.Match(Xml);
                if (Mt.Success == true)
                {
                    return Mt.Groups[2].Value;
                }else
                {
                    return "";
                }
            }
        }

        #region "Seleção de Tags com Atributos (Top Elements)"

        /// <summary>
        /// Método que Obtem Valor pelo Elemento (TAG) dentro de XmlData,
		/// retorna o que está dentro da tag sem o nome da tag
        /// </summary>
        /// <param name="Xml">XmlData</param>
        /// <param name="Tag">Nome da Tag a fechar a seleção</param>
        /// <returns></returns>
        public string TagSeekWithAttribute(string Xml, string Tag)
        {
            if (Tag.Trim() == "")
            {
                return "";
            }


            Rg = new Regex(@"<" + Tag + @"(.*?)>(.*?)</" + Tag + ">", RegexOptions.Singleline);
            Mt = Rg.Match(Xml);
            if (Mt.Success == true)
            {
                if (Mt.Groups.Count > 2)
                {
                    return Mt.Groups[2].Value;
                }else
                {
                    return "";
                }
            }else
            {
                return "";
            }
        }

        #endregion

        #region "Seleção de Tags Sem Atributo"

        /// <summary>
        /// Method gets a complete search in tag BiteAll (hh ... /hh), using the String property XMLBase
        ///
        /// This method returns in search string: "<BiteAll> 01nTXXXX2 </BiteAll>"
        /// To return the value only use: TagSeek (CompleXMLWithTag, "BiteAll") .Substring (1-BiteAll), and Lenghth-Length (-2).
        ///  
        /// </summary>
        /// <param name="Tag">Tag to be search</param>
        /// <returns>Search result</returns>
		public string TagSeekWithTagName(string Tag)
		{
			return TagSeekWithTagName(XMLBase, Tag);			
		}

        /// <summary>
        /// Method gets a complete search in tag BiteAll (hh ... /hh), using the String property XMLBase
        ///
        /// This method returns in search string: "<BiteAll> 01nTXXXX2 </BiteAll>"
        /// To return the value only use: TagSeek (CompleXMLWithTag, "BiteAll") .Substring (1-BiteAll), and Lenghth-Length (-2).
        /// 
        /// </summary>
        /// <param name="Xml">Xml data to be search</param>        
        /// <param name="Tag">Tag to be search</param>
        /// <returns>Search result</returns>
        public string TagSeekWithTagName(string XML, string Tag)
        {
            if (FastRead == true)
            {
                Rg = new Regex(@"<" + Tag + @"(.*?)>(.*?)</" + Tag + ">", RegexOptions.Singleline);
                Mt = Rg.Match(XML, FastPoint);
                if (Mt.Success == true)
                {
                    // FastPoint moves past the whole element, so each call returns the next
                    // occurrence.
                    FastPoint = Mt.Index + Mt.Groups[0].Value.Length;
                    return Mt.Groups[0].Value;
                }else
                {
                    // ".*" is greedy and spans across elements, so it can capture from an earlier
                    // tag up to a later prefixed one.
                    Rg = new Regex(@"<.*:" + Tag + @"(.*?)>(.*?)</.*:" + Tag + ">", RegexOptions.Singleline);
                    // The namespaced fallback searches from the start, not from FastPoint, so it
                    // can return the same element again on each call.
                    Mt = Rg.Match(XML );
                    if (Mt.Success == true)
                    {
                        FastPoint = Mt.Index + Mt.Groups[0].Value.Length;
                        return Mt.Groups[0].Value;
                    }else
                    {
                        FastPoint = 0;
                        return "";
                    }
                }
            }else
            {
                // Returns early only when both the tag and XMLBase are empty, even though the
                // search runs on the XML argument.
                if (Tag.Trim() == "" && this.XML.Length < 1)
                {
                    return "";
                }

                //Método que desconsidera o Namespace, procurando pelo Select Tag
                Rg = new Regex(@"<" + Tag + @"(.*?)>(.*?)</" + Tag + ">", RegexOptions.Singleline);
                Mt = Rg.Match(XML);
                if (Mt.Success == true)
                {
                    return Mt.Groups[0].Value;
                }else
                {
                    //Caso o XMLTag possua Namespace por padrão
                    Rg = new Regex(@"<.*?:" + Tag + @"(.*?)>(.*?)</.*?:" + Tag + ">", RegexOptions.Singleline);
                    Mt = Rg.Match(XML);

                    if (Mt.Success == true)
                    {
                        return Mt.Groups[0].Value;
                    }else
                    {
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Method gets a search in tag BiteAll (hh ...), using the String property XMLBase
        ///
        /// This method returns in search string: "01nTXXXX2"
        /// 
        /// </summary> 
        /// <param name="Tag">Tag to be search</param>
        /// <returns>Search result</returns>
        public string TagSeek(string Tag)
        {
			return TagSeek(XMLBase, Tag);
		}

		public string TagSeekInGroup(string Tag, string Group)
		{
            if (FastRead == true)
            {
                //Método  para pegar o yYEMISSAO, dentro da tag INITALIZE
                Rg = new Regex(@"<" + Group + @".*?<" + Tag + ">(.*?)</" + Tag + ">.*?</" + Group + ">", RegexOptions.Singleline);
                Mt = Rg.Match(XMLBase, FastPoint);
                if (Mt.Success == true)
                {
                    // FastPoint is set to the start of the match rather than its end. Unless the
                    // next call asks for a different Tag or Group, it finds the same group again.
                    FastPoint = Mt.Index;
                    return Mt.Groups[1].Value;
                }else
                {
                    FastPoint = 0;
                    return "";
                }
            }else
            {
                //Método  para pegar o yYEMISSAO, dentro da tag INITALIZE
                Rg = new Regex(@"<" + Group + @".*?<" + Tag + ">(.*?)</" + Tag + ">.*?</" + Group + ">", RegexOptions.Singleline);
                Mt = Rg.Match(XMLBase);
                if (Mt.Success == true)
                {
                    return Mt.Groups[1].Value;
                }else
                {
                    return "";
                }
            }
        }
        
		/// <summary>
        /// Método que Obtem o Valor da Tag dentro do XML informado
        /// </summary>
		public string TagSeek(string Xml, string Tag)
		{
            if (FastRead == true)
            {
                Rg = new Regex(@"<" + Tag + ">(.*?)</" + Tag + ">", RegexOptions.Singleline);
                Mt = Rg.Match(Xml, FastPoint);
                if (Mt.Success == true)
                {
                    // Advancing to the end of the match always moves past the element, so the
                    // next call finds the next occurrence.
                    FastPoint = Mt.Index + Mt.Length;
                    return Mt.Groups[1].Value;
                }else
                {
                    //Caso o XMLTag possua Namespace por padrão
                    Rg = new Regex(@"<.*:" + Tag + ">(.*?)</.*:" + Tag + ">", RegexOptions.Singleline);
                    Mt = Rg.Match(Xml, FastPoint);
                    if (Mt.Success == true)
                    {
                        FastPoint = Mt.Index + Mt.Length;
                        return Mt.Groups[1].Value;
                    }else
                    {
                        FastPoint = 0;
                        return "";
                    }
                }
            }else
            {
                Rg = new Regex(@"<" + Tag + ">(.*?)</" + Tag + ">", RegexOptions.Singleline);
                Mt = Rg.Match(Xml);
                if (Mt.Success == true)
                {
                    return Mt.Groups[1].Value;
                }else
                {
                    //Caso o XMLTag possua Namespace por padrão
                    Rg = new Regex(@"<.*?:" + Tag + ">(.*?)</.*?:" + Tag + ">", RegexOptions.Singleline);
                    Mt = Rg.Match(Xml);
                    if (Mt.Success == true)
                    {
                        return Mt.Groups[1].Value;
                    }else
                    {
                        return "";
                    }
                }
            }
        }
        
        /// <summary>
        /// Método que retorna um determinado valor a partir da Tag INICIADORA, usando como referência a Tag
        /// </summary>
		public string TagSeek(string Xml,string Tag,string Node)
		{

			if (Tag.Trim() == "")
			{
				return "";
			}

			// Only the first Node element is searched, and Tag must appear inside it without
			// attributes.
			Rg= new Regex(@"<"+Node+@">(.*?)</"+ Node+">", RegexOptions.Singleline);
			Mt= Rg.Match(Xml);
			if (Mt.Success == true)
			{
				Rg= new Regex(@"<"+Tag+@">(.*?)</" +Tag+ ">", RegexOptions.Singleline);
				Mt= Rg.Match(Mt.Groups[1].Value);
				if (Mt.Success == true)
				{
					return Mt.Groups[1].Value;
				}else
				{
					return "";
				}
			}else
			{
				return "";
			}
		}
        
        #region "Seleção de Tags Nodes"

        /// <summary>
        /// Método que Obtem Valor pelo Elemento (Node Tag) único.
        ///
        /// A Diferença do Xml Node está que ele possuí o cabeçalho:
        /// <![CDATA[<?xml version="1.0 encoding="ISO-8859-1" standalone="yes"?>]]>
        /// </summary>
        /// <param name="Xml">XmlData</param>
        /// <param name="Node">Nome da Tag</param>
        /// <returns></returns>
        public string TagSeekNode(string Xml, string Node)
        {
            if (Node.Trim() == "")
            {
                return "";
            }

            // Without Singleline, the element must open and close on the same line to match.
            Rg = new Regex(@"<" + Node + @">(.*?)</" + Node + ">");
            Mt = Rg.Match(Xml);
            if (Mt.Success == true)
            {
                return Mt.Groups[1].Value;
            }else
            {
                return "";
            }
        }

        #endregion

        #endregion

        #endregion

        #region "Contagem e Métodos para seleção de Blocos"
			
		/// <summary>
        /// Método que Obtem contagem de Tags em um determinado grupo da Tags Repetitivas
        /// </summary>
        /// <param name="XmlGroups">Grupo que contêm a Tag de Repetição</param>
        /// <param name="TagRepet">Tags de Repetição Exemplo Tags1</param>
        /// <param name="TagGroup">Tag do grupo da repetição citada acima, Exemplo Tag0</param>
        /// <returns></returns>
        public int GetCountTagsInGroup(string XmlGroups, string TagRepet, string TagGroup)
        {
            int iCount = 0;
            string XMLGroup;

            // There is no Singleline here. Only the first TagRepet block on one line is counted,
            // and group entries must also fit on a line.
            Rg = new Regex(@"<" + TagRepet + ">(.*?)</" + TagRepet + ">");
            Mt = Rg.Match(XmlGroups);
            if (Mt.Success == true)
            {
                XMLGroup = Mt.Groups[1].Value;
                Rg = new Regex(@"<" + TagGroup + ">(.*?)</" + TagGroup + ">");
                Mt = Rg.Match(XMLGroup);
                while (Mt.Success == true)
                {
                    iCount++;
                    // Each restart begins one character after the previous match, so every
                    // "<TagGroup>" start is counted once. For example, three entries give a count
                    // of 3.
                    Mt = Rg.Match(XMLGroup, Mt.Index + 1);
                }

                return iCount;
            }else
            {
                return 0;
            }

        }

        /// <summary>
        /// Método que Obtem contagem de Tags em um determinado grupo da Tags Repetitivas 
		/// as Tags Repetição e a Tag do grupo possuem atributos do inicio ao fim
        /// </summary>
        /// <param name="XmlGroups">Grupo que contêm a Tag de Repetição</param>
        /// <param name="TagRepet">Tags de Repetição Exemplo Tags1</param>
        /// <param name="TagGroup">Tag do grupo da repetição citada acima, Exemplo Tag0</param>
        /// <returns></returns>
        public int GetCountTagsInGroupWithAttribute(string XmlGroups, string TagRepet, string TagGroup)
        {
            int iCount = 0;
            string XMLGroup;

            // This requires a space after the TagRepet name, so the element must carry attributes
            // to match.
            Rg = new Regex(@"<" + TagRepet + @" (.*?)</" + TagRepet + ">", RegexOptions.Singleline);
            Mt = Rg.Match(XmlGroups);
            if (Mt.Success == true)
            {
                XMLGroup = Mt.Groups[1].Value;
                Rg = new Regex(@"<" + TagGroup + @"(.*?)</" + TagGroup + ">", RegexOptions.Singleline);
                Mt = Rg.Match(XMLGroup);
                while (Mt.Success == true)
                {
                    iCount++;
                    Mt = Rg.Match(XMLGroup, Mt.Index + 1);
                }

                return iCount;
            }else
            {
                return 0;
            }

        }
       
        /// <summary>
        /// Método que retorn o grupo de uma Tag de Repetição passado o Index da Repetição dentro do Grupo Determinado
        /// </summary>
        /// <param name="XmlGroups">Grupo que contêm a Tag de Repetição</param>
        /// <param name="TagRepet">Tags de Repetição Exemplo Tags1</param>
        /// <param name="TagGroup">Tag do grupo da repetição citada acima, Exemplo Tag0</param>
        /// <param name="Index">Index a ser encontrado</param>
        /// <returns></returns>
        public string GetGroup(string XmlGroups, string TagRepet, string TagGroup, int Index)
        {
            // Index is zero-based. The loop advances Index times from the first match, so Index 2
            // returns the third entry. Past the end, or on a negative Index, the result is "" or
            // the first entry.
            int Pos = -1;
            string XMLGroup;
            Rg = new Regex("<" + TagRepet + ">(.*?)</" + TagRepet + ">");
            Mt = Rg.Match(XmlGroups);
            // If TagRepet is absent, the group is empty and the result is "".
            XMLGroup = Mt.Groups[1].Value;

            Rg = new Regex("<" + TagGroup + ">(.*?)</" + TagGroup + ">");
            Mt = Rg.Match(XMLGroup);
            Pos++;

            while (Pos < Index && Mt.Success == true)
            {
                Pos++;
                Mt = Rg.Match(XMLGroup, Mt.Index + 1);
            }

            if (Mt.Success == true)
            {
                return Mt.Groups[1].Value;
            }else
            {
                return "";
            }
        }

        /// <summary>
        /// Método que retorn o grupo de uma Tag de Repetição passado o Index da Repetição dentro do Grupo Determinado
		/// As Tags Repetição e Grupo possuem atributo do inicio ao fim
        /// </summary>
        /// <param name="XmlGroups">Grupo que contêm a Tag de Repetição</param>
        /// <param name="TagRepet">Tags de Repetição Exemplo Tags1</param>
        /// <param name="TagGroup">Tag do grupo da repetição citada acima, Exemplo Tag0</param>
        /// <param name="Index">Index a ser encontrado</param>
        /// <returns></returns>
        public string GetGroupWithAttribute(string XmlGroups, string TagRepet, string TagGroup, int Index)
        {
            int Pos = -1;
            string XMLGroup;
            // This has no "[ >]" or space guard, so names that share the TagRepet prefix also
            // match. Group 1 begins with the attributes.
            Rg = new Regex("<" + TagRepet + @"(.*?)</" + TagRepet + ">");
            Mt = Rg.Match(XmlGroups);
            XMLGroup = Mt.Groups[1].Value;

            Rg = new Regex("<" + TagGroup + @"(.*?)</" + TagGroup + ">");
            Mt = Rg.Match(XMLGroup);
            Pos++;

            while (Pos < Index && Mt.Success == true)
            {
                Pos++;
                Mt = Rg.Match(XMLGroup, Mt.Index + 1);
            }

            if (Mt.Success == true)
            {
                return Mt.Groups[1].Value;
            }else
            {
                return "";
            }
        }
        
        #endregion         

        #region "V A L I D A Ç Ã O   D O   S C H E M A"

        /// <summary>
        /// Método que valida o XML e retorna se o XML está ok
        /// </summary>
        /// <returns></returns>
        public bool IsValidSchema()
        {
            try
            {
                // Any exception, including a missing schema path, is reported as an invalid
                // document.
                return IsValidSchema(XMLBase);
            }catch
            {
                return false;
            }
        }

        public bool ExistSchema(string xmlpath)
        {
            return false;
        }

        
        /// <summary>
        ///  Método Verifica se o XML informado é válido se não gera a exceção do XML caso inválido
        /// </summary>
        public bool IsValidSchema(string XmlData)
        {
            XmlReader r = null;
            XmlReaderSettings settings;
            StringReader XML;
            try
            {
                errors = string.Empty;

                settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                // The schema is loaded from the path on every call. The set that UrlPath builds is
                // not used here.
                settings.Schemas.Add(null, UrlPath);
                // Warnings are sent to the callback as well, so a warning alone makes the document
                // count as invalid.
                settings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings;
                
                settings.ValidationEventHandler +=  new ValidationEventHandler(ValidationCallBack);

                XML= new StringReader(XmlData);
                r = XmlReader.Create(XML, settings);
  
                while(r.Read()) 
                {
                }
                
                // errors is filled by ValidationCallBack during the Read loop. It is reset to
                // empty at the start of each call.
                if (errors != string.Empty)
                {
                    return false;
                }
                return true;              
            }catch
            {
                return false;
            }finally
            {
                // The reader is closed only if it stopped midway. After a full read its state is
                // EndOfFile, and it is left as is.
                if (r != null && r.ReadState == ReadState.Interactive)
                {
                    r.Close();
                }
            }
        }

        /// <summary>
        /// Método Valida o XML através do Schema (XSD) contido na propriedade PathSchema, 
        /// usando como false o usePath
        /// </summary>
        public void ValidateSchema()
        {
            ValidateSchema(XMLBase);
        }

        /// <summary>
        /// Método Valida o XML através do Schema (XSD) contido na propriedade PathSchema, 
        /// usa o caminho relativo da contido na propriedade ExecutePath
        /// </summary>
        public void ValidateSchema(string ValidXml)
        {
            XmlReader r = null;
            XmlReaderSettings settings;
            StringReader XML;
            try
            {
                errors = string.Empty;

                settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas.Add(null, UrlPath);
                settings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings;

                settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

                XML = new StringReader(ValidXml);
                r = XmlReader.Create(XML, settings);

                while (r.Read())
                {
                }

                if (errors.Length > 0)
                {
                    // This exception is caught below and wrapped again, so the message gets both
                    // prefixes.
                    throw new Exception("Erro ao Validar Schema XML " + errors);
                }
            }catch (Exception ex)
            {
                throw new Exception("Erro ao validar o XML." + ex.Message);
            }finally
            {
                if (r != null && r.ReadState == ReadState.Interactive)
                {
                    r.Close();
                }
            }
        }

        private void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            // Each validation message is appended on its own line. The object keeps this state, so
            // concurrent validations on one instance mix their messages.
            errors = errors + e.Message + "\r\n";
        }
        #endregion

        #endregion

        #endregion
    }
}
