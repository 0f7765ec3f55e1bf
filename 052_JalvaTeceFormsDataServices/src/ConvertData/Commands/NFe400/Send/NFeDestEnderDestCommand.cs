/*
 * Adds no members of its own: the record data and the grupo argument go straight to the
 * NFeUtilExecuteAddress constructor, so all behaviour comes from that base class.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDestEnderDestCommand : NFeUtilExecuteAddress
    {
        public NFeDestEnderDestCommand(String data, String grupo) : base(data, grupo) { }
    }
}
