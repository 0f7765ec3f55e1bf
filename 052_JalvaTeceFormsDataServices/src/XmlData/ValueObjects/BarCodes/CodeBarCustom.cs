/*
 * Plain holder for a barcode's name, code and type strings, all starting null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.BarCodes
{
    public class CodeBarCustom
    {
        public string Name;
        public string Code;
        public string Type;
    }
}
