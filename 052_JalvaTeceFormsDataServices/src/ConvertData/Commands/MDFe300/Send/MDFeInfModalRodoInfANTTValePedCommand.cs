/*
 * Reads field 1 of a delimited record and passes it as categCombVeic to AddOptionalTag. No
 * wrapping element is opened or closed, so the tag lands inside whatever element is currently open
 * in the builder.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    class MDFeInfModalRodoInfANTTValePedCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        //Indexes
        private static readonly int categCombVeic = 1;

        public MDFeInfModalRodoInfANTTValePedCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Break line
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddOptionalTag(nameof(categCombVeic), fields[categCombVeic], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Errors name <categCombVeic> as the parent rather than an enclosing element;
                    // a line with only one field lands here.
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTValePedcategCombVeic, "<categCombVeic>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTValePedcategCombVeic, "<categCombVeic>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
