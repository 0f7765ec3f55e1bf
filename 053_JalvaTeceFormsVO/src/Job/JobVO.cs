using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Security;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static JalvaTec.eForms.VO.Connection.OutputConnection.WayConnectionVO;
using static JalvaTec.eForms.VO.Util.InitField;


namespace JalvaTec.eForms.VO.Job
{
    [Serializable()]
    public class TorrelioJobVO : ICloneable
    {
        /// <summary>
        /// Every list, dictionary and dynamic field holder starts non-null so callers can add to
        /// them without checks; scalar fields start from the shared InitField defaults.
        /// </summary>
        public TorrelioJobVO()
        {
            DynamicField = new DynamicFields();
            DynamicFieldLandscape = new DynamicFields();
            FormsSequentialControl = new Hashtable();
            AutomaticFields = new List<AutomaticField>();
            DadosAdicionais = new List<DadosAdicionaisVO>();
            Formulary = new List<FormularyVO>();

            sequentialControl = iNumberOpt;
            pjlFooterData = iTextOpt;
            PjlHeaderData = iTextOpt;
            kind = iNumberOpt;  //1: Aquarios, 2:Somente Referências
            lotSize = iNumberOpt;
            Name = iTextOpt;
            jobName = iTextOpt;
            id = iNumberOpt;
            // Input is read as UTF-8 by default (None maps to UTF-8 in GetEncodingFileReadType),
            // while the output compression encoding below defaults to Unicode.
            EncodeType = JobEncodeType.None;
            CertName = iTextOpt;
            FileFinalTag = iTextOpt;
            JobKey = Util.InitField.iTextOpt;
            JobKeyEntry = Util.InitField.iTextOpt;
            B2BCopyEmails = Util.InitField.iTextOpt;
            CertificatesAlertsEmails = Util.InitField.iTextOpt;
            EncodeCompressType = JobEncodeType.Unicode;
            VersionDll = Util.InitField.iTextOpt;
            RemoveSpecialAndAccentedCharacters = false;
            UtilizeManualDfe = false;
        }        

        /// <summary>
        /// Returns the fourth underscore-separated part of jobName when it has exactly 14
        /// characters, else an empty string. Example: "A_B_C_12345678000199" gives
        /// "12345678000199". Throws if jobName is null.
        /// </summary>
        public string GetCnpjFromJobName
        {
            get
            {
                var armazem = jobName.Split('_');

                // Needs at least four parts; a name with three or fewer parts yields an empty
                // string.
                if (armazem.Length > 3)
                    if (armazem[3].Length == 14)
                        return armazem[3];

                return string.Empty;
            }
        }

        /// <summary>
        /// Versão do Job que identifica qual dll do engine deverá ser usado
        /// </summary>
        public string VersionDll { get; set; }

        /// <summary>
        /// Campo Preenchido para New VO de TorrelioJobVO
        /// </summary>
        public string CertificatesAlertsEmails { get; set; }

        /// <summary>
        /// Campo preenchido para new VO TorrelioJobVO
        /// </summary>
        public string B2BCopyEmails { get; set; }

        public string JobKey { get; set; }
        public string JobKeyEntry { get; set; }
        public string FileFinalTag { get; set; }
        /// <summary>
        /// Nome do Certificado
        /// </summary>
        public string _certName { get; set; }
        /// <summary>
        /// The getter resolves the name through JobCertificateCache using id and the stored value,
        /// so what is read back may differ from what was set.
        /// </summary>
        public string CertName
        {
            get
            {
                return JobCertificateCache.GetJobCertificateName(id, _certName);
            }
            set
            {
                _certName = value;
            }
        }
        /// <summary>
        /// Para Gerar a pasta do Pool do job somente moveremos para a pasta de Error.
        /// </summary>
        public bool UseOnlyFormsOutput { get; set; }
        /// <summary>       
        /// Tipo de Codificação do arquivo de entrada do job
        ///</summary>
        public JobEncodeType EncodeType { get; set; }
        public int SyncParalelism { get; set; }
        public int id { get; set; }
        /// <summary>
        /// Nome do Job
        /// </summary>
        public string jobName { get; set; }
        public int lotSize { get; set; }
        /// <summary>
        /// Código que irá informar que tipo de job é. Podem ser 2 tipos: 
        ///1 = Aquarios
        ///2 = Somente referências
        /// </summary>
        public int kind { get; set; }
        /// <summary>
        /// Variavel armazenará o caminho do arquivo em PJL que será inserido no final do arquivo gerado no modelo PCL do job se o mesmo for do tipo Job_printer
        /// </summary>
        public string pjlFooterData { get; set; }
        public string Name { get; set; }
        public string PjlFooterData { get; set; }
        public string PjlHeaderData { get; set; }
        public bool haveOutputConnectionFormsAndCold { get; set; }
        public int sequentialControl { get; set; }
        /// <summary>
        /// Propriedade recebe informação referente a inclução do valor recebido no campo TORRELIOSpaceDataAnalysis da entity job.
        /// Toda a lógica e para criptografia e salvamento do valor referente a essa propriedade deverão ser feitos no proprio ADM.
        /// </summary>
        public bool TORRELIOSpaceDataAnalysis { get; set; }
        /// <summary>
        /// Propriedade recebe informação referente a inclução do valor recebido no campo TORRELIOSpaceFinancialReconciliation da entity job.
        /// Toda a lógica e para criptografia e salvamento do valor referente a essa propriedade deverão ser feitos no proprio ADM.
        /// </summary>
        public bool TORRELIOSpaceFinancialReconciliation { get; set; }
        /// <summary>
        /// Valueobject que armazena as infomações de conexão
        /// </summary>
        public InputConnectionVO InputConnection { get; set; }

        public TORRELIOLinkComponentVO TORRELIOLinkComponent { get; set; }

        /// <summary>
        /// Valueobject que armazena informações dos formulários
        /// </summary>
        public List<FormularyVO> Formulary { get; set; }
        public ThreadTORRELIOJobVO ThreadTORRELIOJob { get; set; }
        /// <summary>
        /// Lista que armazena informações para campos de carácteres automáticos;
        /// </summary>
        public List<AutomaticField> AutomaticFields { get; set; }
        public List<DadosAdicionaisVO> DadosAdicionais { get; set; }
        /// <summary>
        /// Hashtable que armazena o controlador de paginação dos formulários;
        /// </summary>
        public Hashtable FormsSequentialControl { get; set; }

        /// <summary>
        /// Valueobject que carrega as informações para controlar a paginação. 
        /// A propriedade usará a action 'Connection' da entity 'TORRELIOConnectionByLayoutQuery'
        /// </summary>
        public WayConnectionVO WayPrintControl { get; set; }

        /// <summary>
        /// Armazena os VO's de campos dinâmicos portrait
        /// </summary>
        public DynamicFields DynamicField { get; set; }

        /// <summary>
        /// Armazena os VO's de campos dinâmicos de horizontal
        /// </summary>
        public DynamicFields DynamicFieldLandscape { get; set; }
        public int DynamicFieldLandscapeId { get; set; }
        public bool IntegrateOnlyOldCstats { get; set; }

        /// <summary>
        /// Se estiver todo o valor inteiro a true, só será integrado cstats do Sefaz, independente se estiver processando eventos
        /// </summary>
        public bool DontIntegrateEventsCstats { get; set; }

        /// <summary>
        /// Tipo de encoding utilizado no arquivo final de saida
        /// </summary>
        public JobEncodeType EncodeCompressType { get; set; }
        public bool UtilizeManualDfe { get; set; }

        /// <summary>
        /// Propriedade inserida para que possa existir um logo dentro do formulário
        /// </summary>
        public LogoVO Logo { get; set; }
        public bool UseSyncWS { get; set; }
        /// <summary>
        /// Propriedade que visa identificar se no processamento do job o arquivo final deve ser
        /// processado na transformação ZPL
        /// </summary>
        public bool UseZplPrint { get; set; }

        /// <summary>
        /// Nome do modelo de ZPL para impressão termica
        /// </summary>
        public string ZplModel { get; set; }

        public string ZplFileName { get; set; }        

        /// <summary>
        /// Excluded from JSON because it is computed from EncodeCompressType; only UTF8 gives
        /// UTF-8, every other value gives Unicode.
        /// </summary>
        [JsonIgnore]
        public Encoding GetEncodingCompressType
        {
            get
            {
                System.Text.Encoding encoding = System.Text.Encoding.Unicode;

                if (this.EncodeCompressType == JobEncodeType.UTF8)
                    encoding = System.Text.Encoding.UTF8;

                return encoding;
            }
        }

        /// <summary>
        /// Excluded from JSON because it is computed from EncodeType; values without a case fall
        /// back to UTF-8.
        /// </summary>
        [JsonIgnore]
        public Encoding GetEncodingFileReadType
        {
            get
            {
                System.Text.Encoding encoding = System.Text.Encoding.UTF8;

                switch (this.EncodeType)
                {
                    case JobEncodeType.None:
                    case JobEncodeType.UTF8:
                        encoding = System.Text.Encoding.UTF8;
                        break;
                    case JobEncodeType.Default:
                        encoding = System.Text.Encoding.Default;
                        break;
                    case JobEncodeType.Unicode:
                        encoding = System.Text.Encoding.Unicode;
                        break;
                    default:
                        break;
                }

                return encoding;
            }
        }

        public ExportFileFormatVO ExportFileFormat { get; set; }

        public bool RemoveSpecialAndAccentedCharacters { get; set; }

        /// <summary>
        /// Performs a shallow Clone of the object, cloning each formulary.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone shares every reference field with the source (connections, lists,
            // hashtable); only the formulary list is rebuilt so its items can be changed
            // separately.
            var cloned = (TorrelioJobVO)this.MemberwiseClone();

            if (cloned.Formulary != null)
            {
                cloned.Formulary = cloned.Formulary.Select(x => (FormularyVO)x.CloneDefault()).ToList();
            }

            return cloned;
        }
    }

    [Serializable()]
    public class DadosAdicionaisVO
    {
        public DadosAdicionaisVO() { }

        /// <summary>
        /// Fields start as empty strings, so the parameterless constructor yields no nulls.
        /// </summary>
        public DadosAdicionaisVO(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name = string.Empty;
        public string Value = string.Empty;
    }
}
