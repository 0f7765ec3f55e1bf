/*
 * Writes a veicProd group for a new-vehicle product item from a separated record, turning
 * positions 1 to 24 into required tags in the same order. Each tag goes through AddTag with the
 * NotaDetVeiculo context, so validation and errors are reported against that group. The end tag is
 * appended in finally, so the group is closed whether the record is complete, short, or fails in
 * another way. A caught error is reported through Engine.CreateError instead of propagating.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    
    #region  DetProdVeiculoNovoCommand
    
    public class NFeDetProdVeicProdCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public NFeDetProdVeicProdCommand(string data) : base(data)
        {
        }
        #endregion

        #region  non Public variable
        
        #region  fields, constructor arguments = 1
        
        /// <summary>
        /// Positions run without gaps from 1 to 24 and match the order of the AddTag calls below.
        /// Position 0 is not read, so a complete record needs at least 25 parts.
        /// </summary>
        static readonly int tpOp = 1; // cc1_4
        static readonly int chassi = 2; // cc3_17
        static readonly int cCor = 3;
        static readonly int xCor = 4;
        static readonly int pot = 5;
        static readonly int cilin = 6;
        static readonly int pesoL = 7;
        static readonly int pesoB = 8;
        static readonly int nSerie = 9;
        static readonly int tpComb = 10;
        static readonly int nMotor = 11;
        static readonly int CMT = 12;
        static readonly int dist = 13;
        static readonly int anoMod = 14;
        static readonly int anoFab = 15;
        static readonly int tpPint = 16;
        static readonly int tpVeic = 17; // Atualizado no MOC v7.0
        static readonly int espVeic = 18;
        static readonly int VIN = 19;
        static readonly int condVeic = 20;
        static readonly int cMod = 21;
        static readonly int cCorDENATRAN = 22;
        static readonly int lota = 23;
        /// <summary>
        /// tpRest is the highest position, so it sets the minimum length of the split array.
        /// </summary>
        static readonly int tpRest = 24;
        
        #endregion
        
        #region  fields, constructor arguments > 1
        
        
        #endregion
        #endregion
        
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                // The start tag is appended before the try so the finally block always has an
                // opening tag to match.
                sb.Append("<veicProd>");
                reader.ReadLine(); // row with pipe and filed name
                string[] dataParameters = this.Data.Split(AbstractTransformToXml.Separator);
                
                try
                {
                    
                    
                    // No field in this group goes through AddOptionalTag, so each value is passed
                    // to AddTag even when it is empty.
                    AddTag("tpOp", dataParameters[tpOp], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("chassi", dataParameters[chassi], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("cCor", dataParameters[cCor], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("xCor", dataParameters[xCor], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("pot", dataParameters[pot], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("cilin", dataParameters[cilin], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("pesoL", dataParameters[pesoL], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("pesoB", dataParameters[pesoB], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("nSerie", dataParameters[nSerie], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("tpComb", dataParameters[tpComb], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("nMotor", dataParameters[nMotor], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("CMT", dataParameters[CMT], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("dist", dataParameters[dist], sb, NotaDetVeiculo, "<veicProd>");
                    
                    AddTag("anoMod", dataParameters[anoMod], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("anoFab", dataParameters[anoFab], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("tpPint", dataParameters[tpPint], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("tpVeic", dataParameters[tpVeic], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("espVeic", dataParameters[espVeic], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("VIN", dataParameters[VIN], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("condVeic", dataParameters[condVeic], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("cMod", dataParameters[cMod], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("cCorDENATRAN", dataParameters[cCorDENATRAN], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("lota", dataParameters[lota], sb, NotaDetVeiculo, "<veicProd>");
                    AddTag("tpRest", dataParameters[tpRest], sb, NotaDetVeiculo, "<veicProd>");
                    
                }
                catch (IndexOutOfRangeException e)
                {
                    // Example: a record with 20 parts (positions 0 to 19) writes tpOp through VIN.
                    // Then condVeic at position 20 throws and lands here with the missing-fields
                    // message.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetVeiculo, "<veicProd>", "", "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    // Any other exception from AddTag is reported as unidentified; the tags
                    // already appended are not removed from sb.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetVeiculo,"<veicProd>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    // This also runs after either catch, so a partial group is still closed.
                    sb.Append("</veicProd>");
                }
            }
        }
        
    }
    
    #endregion
    
    
}
