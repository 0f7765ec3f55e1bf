/*
 * Adapter kinds numbered 0 to 12. The values are explicit, so the stored numbers stay the same if
 * the members are reordered.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum AdapterTypeEnum
    {
        NFeTXTAdapter = 0,

        MDFeTXTAdapter = 1,

        EntryTXTAdapter = 2,

        CTeXMLAdapter = 3,

        NFeXMLAdapter = 4,

        MDFeXMLAdapter = 5,

        EntryXMLAdapter = 6,

        CTeConvertXMLAdapter = 7,

        CTeConvertTXTAdapter = 8,

        SPLAdapter = 9,

        NFeAdapter = 10,

        CTeAdapter = 11,

        MDFeAdapter = 12
    }
}
