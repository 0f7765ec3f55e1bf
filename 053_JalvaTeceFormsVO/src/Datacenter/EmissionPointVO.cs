/*
 * Settings of one emission point: printers, directories, document kind, job keys, contingency and
 * encoding, integration flags, and links to filial parameters, web services and filial. The
 * constructor sets encoding to Undefined, document kind to None and the controlled print batch
 * quantity to 1. Every other member keeps its type default, so strings start null and ids start at
 * zero.
 */
namespace JalvaTec.eForms.VO.Datacenter
{
    public class EmissionPointVO
    {
        public EmissionPointVO()
        {
            this.Encoding = EncodingEnum.Undefined;
            this.ControlledPrintDocumentBatchQuantity = 1;
            this.DocumentKind = DocumentKindEnum.None;
        }

        public long Id { get; set; }

        public bool IsActive { get; set; }

        public string Name { get; set; }

        public string PrinterName { get; set; }

        public string ContingencyPrinterName { get; set; }

        public string DirectoryName { get; set; }

        public string FormsAddress { get; set; }

        public DocumentKindEnum DocumentKind { get; set; }

        public string JobKey { get; set; }

        public string EventJobKey { get; set; }

        public ContingencyKindEnum ContingencyKind { get; set; }

        public EncodingEnum Encoding { get; set; }

        public bool UseEpecIntegration { get; set; }

        public bool UseStaticIntegration { get; set; }

        public bool ReturnPrintIfAutorized { get; set; }

        public long FilialParametersId { get; set; }

        public long WebservicesId { get; set; }

        public bool UseAuditorNFe { get; set; }

        public bool UseADE { get; set; }

        public string IntegrationDirectory { get; set; }

        public string RemotePrintDirectory { get; set; }

        public int ControlledPrintDocumentBatchQuantity { get; set; }

        public long FilialId { get; set; }

        public string ConnectorConfigXml { get; set; }
    }
}
