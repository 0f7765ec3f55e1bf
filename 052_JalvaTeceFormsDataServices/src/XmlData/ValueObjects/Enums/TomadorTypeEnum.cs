/*
 * Lists the tomador kinds with explicit values 0 to 4. Toma4, at 0, carries the lowercase label
 * "toma4"; each other member carries its own name as its label.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    public enum TomadorTypeEnum
    {
        [Description("toma4")]
        Toma4 = 0,
        [Description("Remetente")]
        Remetente = 1,
        [Description("Expedidor")]
        Expedidor = 2,
        [Description("Recebedor")]
        Recebedor = 3,
        [Description("Destinatário")]
        Destinatario = 4
    }	
}
