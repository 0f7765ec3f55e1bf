/*
 * Holds the parts of a document number as settable properties, all set once by the constructor:
 * nullable CnpjBase, CnpjOrdem and CnpjDv, plus strings Model, Serie and DocumentNumber.
 */
namespace JalvaTec.eForms.Services.Util
{
    public class DocNumberFields
    {
        public long? CnpjBase { get; set; }
        public int? CnpjOrdem { get; set; }
        public byte? CnpjDv { get; set; }
        public string Model { get; set; }
        public string Serie { get; set; }
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Arguments are stored as given, nulls included, with no validation.
        /// </summary>
        public DocNumberFields(long? cnpjBase, 
                               int? cnpjOrdem, 
                               byte? cnpjDv, 
                               string model, 
                               string serie, 
                               string documentNumber)
        {
            CnpjBase = cnpjBase;
            CnpjOrdem = cnpjOrdem;
            CnpjDv = cnpjDv;
            Model = model;
            Serie = serie;
            DocumentNumber = documentNumber;
        }
    }
}
