using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines;using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar os campos do Seguro de Transporte doco bloco OS:
	/// Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormSegCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// Cell positions of the insurance record; index 0 is the record marker.
		/// </summary>
		private static readonly int respSeg = 1 ;
		private static readonly int xSeg = 2 ;
		private static readonly int nApol = 3 ;

		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormSegCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormSegCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{
			
			string[] cells = Data.Split(Separator);
			
			try 
			{
				// Opened before any field is read; the finally block closes it so the XML stays
				// balanced on error.
				sb.Append("<seg>");

				// The responsible party is required; insurer name and policy number are left out
				// when empty.
				AddTag("respSeg", cells[ respSeg ], sb, 	ConhecimentoInfCTeNormSeg, "<seg>") ;
				AddOptionalTag("xSeg", cells[ xSeg ], sb );
				AddOptionalTag("nApol", cells[ nApol ], sb );
			}
			catch( System.IndexOutOfRangeException ioore) 
			{
				Engine.CreateError( new TransformError( 
					NumberLine, 
					ConhecimentoInfCTeNormSeg, 
					"<seg>", 
					"", 
					"Falta Campos", 
					ioore.Message ));
				
			}

			catch( Exception exc ) 
			{ 
				Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormSeg, "<seg>", "","Problema não identificado", exc.Message));
			}
			finally
			{
				// Always runs, pairing the unconditional opening tag.
				sb.Append("</seg>" ) ;
			}
		}
	}

}
