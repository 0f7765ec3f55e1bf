/*
 * Finishes the emit group. It writes the optional IE, IEST, IM and CNAE tags, the required CRT
 * tag, and the optional tpRegimeIBSCBS and ISUFEmit tags, then appends the emit end tag in
 * finally. Only the first line of the data is split, so text after the first line break is
 * ignored. It relies on NFeEmitHeaderCommand having appended the emit start tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeEmitFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeEmitFooterCommand(string data) : base(data)
        {
        }
        #endregion

        #region  non Public variable
        
        #region  fields, constructor arguments = 1
        /// <summary>
        /// These are positions 4 to 10 of the first line; positions 0 to 3 are not read here.
        /// </summary>
        static readonly int IE = 4;
        static readonly int IEST = 5;
        static readonly int IM = 6;
        static readonly int CNAE = 7;
        static readonly int CRT = 8;
        static readonly int ISUFEmit = 9;
        static readonly int tpRegimeIBSCBS = 10;
        
        #endregion
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                String[] dataParameters = reader.ReadLine().Split(AbstractTransformToXml.Separator);
                
                try
                {
                    // These four calls index the element directly, so a first line with fewer than
                    // nine parts throws before CRT is written.
                    AddOptionalTag("IE", dataParameters[IE], sb);
                    AddOptionalTag("IEST", dataParameters[IEST], sb);
                    AddOptionalTag("IM", dataParameters[IM], sb);
                    AddOptionalTag("CNAE", dataParameters[CNAE], sb);
                    AddTag("CRT", dataParameters[CRT], sb, NotaEmit, "<emit>");
                    // tpRegimeIBSCBS (position 10) is written before ISUFEmit (position 9); the
                    // tag order follows these calls, not the positions.
                    AddOptionalTag("tpRegimeIBSCBS", dataParameters, tpRegimeIBSCBS, sb);
                    AddOptionalTag("ISUFEmit", dataParameters, ISUFEmit, sb);
                    
                    
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaEmit, "<emit>", "", "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaEmit, "<emit>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</emit>");
                }
            }
        }
        
    }

}
