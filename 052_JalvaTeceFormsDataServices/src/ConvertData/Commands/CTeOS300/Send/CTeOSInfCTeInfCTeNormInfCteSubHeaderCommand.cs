using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o inicio dos campos da InfCteSub do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Informações da CTe Substituida.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfCteSubHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// Index 1 holds the key of the document being replaced; index 0 is the record marker.
		/// </summary>
		private static readonly int chCte = 1 ;

		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfCteSubHeaderCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfCteSubHeaderCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{			
			// Empty cells are kept by the split, so a blank key still reaches the required-tag
			// check below.
			string[] cells = Data.Split(Separator);
			
			try 
			{
				// The opening tag is written before the field is read, so a short line still
				// leaves an open infCteSub that the footer command must close.
				sb.Append("<infCteSub>");
				
				// Required field; the last two arguments identify the block and parent tag for the
				// error this call reports.
				AddTag("chCte", cells[ chCte ], sb, 	ConhecimentoInfCTeNormInfCteSub, "<infCteSub>") ;
			}
			catch( System.IndexOutOfRangeException ioore) 
			{
				Engine.CreateError( new TransformError( 
					NumberLine, 
					ConhecimentoInfCTeNormInfCteSub, 
					"<infCteSub>", 
					"", 
					"Falta Campos", 
					ioore.Message ));
				
			}

			catch( Exception exc ) 
			{ 
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSub, "<infCteSub>", "","Problema não identificado", exc.Message));
			}
		}
	}

}
