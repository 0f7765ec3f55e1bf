/*
 * Declares two conversion enums, separator choices and response outcomes, numbered implicitly from
 * zero in declaration order.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.Services.Business.ConvertData {
    public enum ValueSeparatorEnum
    {
        Semicolon,
        Sharp,
        ExclamationMark,
        InterrogationMark
    }


    /// <summary>
    /// Success is 0, so a default-initialized value reads as success.
    /// </summary>
    public enum ConversionResponseKindEnum
    {
        Success,
        ConversionError,
        Error
    }
}
