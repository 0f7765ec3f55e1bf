/*
 * Describes one conversion error: where it occurred (line, group, tag), a description, the
 * exception as both text and object, and the document it belongs to.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO
{
    /// <summary>
    /// ErrorDTO, as ErrorDTO (015) implements it.
    /// </summary>
    public interface IErrorDTO
    {
        int NumberLine { get; set; }
        string IdGroup { get; set; }
        string GroupName { get; set; }
        string Tag { get; set; }
        string Description { get; set; }
        string Exc { get; set; }
        Exception Except { get; set; }
        string DocumentIdentifier { get; set; }
        string DocumentNumber { get; set; }
    }
}
