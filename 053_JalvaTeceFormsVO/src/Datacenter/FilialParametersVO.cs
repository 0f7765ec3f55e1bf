/*
 * Per-filial document parameters: version strings for send, cancel and nullify, the ambient kind,
 * which starts as Producao, and the document and integration file kinds.
 */
namespace JalvaTec.eForms.VO.Datacenter
{
    public class FilialParametersVO
    {
        public FilialParametersVO()
        {
            this.AmbientKind = AmbientKindEnum.Producao;
        }

        public long Id { get; set; }

        public string Name { get; set; }

        public string SendVersion { get; set; }

        public string CancelVersion { get; set; }

        public string NullifyVersion { get; set; }

        public AmbientKindEnum AmbientKind { get; set; }

        public FileKindEnum DocumentKind { get; set; }

        public FileKindEnum IntegrationKind { get; set; }
    }
}
