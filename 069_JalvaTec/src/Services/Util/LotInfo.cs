/*
 * Copies of this struct share a single processors list. A default(LotInfo) has null references and
 * LotDate set to DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.Util
{
	public struct LotInfo
	{
		public string LotID;
		public string XmlLot;
		public List<IProcessor> processors;
		public DateTime LotDate;
	}
}
