/*
 * Holds one page's data for PCL building and rewrites the barcode fields in its XML registers
 * before output. GetXmlDataRegistersFormated parses XmlDataRegisters and passes each barcode value
 * through the page's BarcodeWrapper. It returns the rewritten XML as text and leaves
 * XmlDataRegisters itself unchanged.
 */
using JalvaTec.eForms.EPrint.Core.Utils;
using JalvaTec.eForms.Utilities.Extensions;
using System;
using System.Xml.Linq;

namespace JalvaTec.eForms.EPrint.Core.Domain.Pcls
{
    public class PclBuilderPage
    {
        public virtual string GroupFileName { get; set; }
        public virtual string XmlDataRegisters { get; set; }
        public virtual string Commands { get; set; }
        public virtual byte[] MaskBuffer { get; set; }
        public virtual BarcodeWrapper BarcodeWrapper { get; set; }
        public virtual bool isPaperA5 { get; set; }
        public virtual string PositionH { get; set; }
        public virtual string PositionV { get; set; }

        public PclBuilderPage()
        {
            // Created here so GetXmlDataRegistersFormated can format barcodes on a fresh page; a
            // setter can still replace it.
            BarcodeWrapper = new BarcodeWrapper();
        }

        public virtual string GetXmlDataRegistersFormated()
        {
            XDocument xdataRegisters = XDocument.Parse(XmlDataRegisters);
            // When the XMLBody lookup gives null, the loop is skipped and the parsed document is
            // returned re-serialized but otherwise unchanged.
            var datas = xdataRegisters.FindElement("XMLBody")?.FindChildren("datatype");
            if (datas != null)
                foreach (XElement dataType in datas)
                {
                    string dataTypeTag = dataType.Value;
                    // The value to rewrite is the datatype's sibling element named value, reached
                    // through their shared parent.
                    XElement dataTypeValue = dataType.Parent.FindChild("value");

                    // Only tags starting with CB that have a value passing
                    // NotEmptyNullOrWhiteSpace are rewritten; an unlisted tag such as CB_X matches
                    // no case and keeps its value.
                    if (dataTypeTag.StartsWith("CB") && dataTypeValue.ValueOrDefault().NotEmptyNullOrWhiteSpace())
                    {
                        switch (dataTypeTag)
                        {
                            case "CB_128":
                                dataTypeValue.SetValue(BarcodeWrapper.FormatCode128(dataTypeValue.Value));
                                break;
                            case "CB_128A":
                                dataTypeValue.SetValue(BarcodeWrapper.FormatCode128A(dataTypeValue.Value));
                                break;
                            case "CB_128B":
                                dataTypeValue.SetValue(BarcodeWrapper.FormatCode128B(dataTypeValue.Value));
                                break;
                            case "CB_128C":
                                dataTypeValue.SetValue(BarcodeWrapper.FormatCode128C(dataTypeValue.Value));
                                break;
                            case "CB_2-5":
                                dataTypeValue.SetValue(BarcodeWrapper.FormatCode25(dataTypeValue.Value));
                                break;
                            case "CB_3-9":
                                dataTypeValue.SetValue(BarcodeWrapper.FormatCode39(dataTypeValue.Value));
                                break;
                        }
                    }
                }
            return xdataRegisters.ToString();
        }

    }
}
