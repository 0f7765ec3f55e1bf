/*
 * Pairs a command Name with its Command text; Clone goes through CoreUtil.Clone, which copies both
 * public string fields.
 */
using JalvaTec.eForms.VO.Util;
using System;

namespace JalvaTec.eForms.VO.Printer
{
	public class DriverCommandVO : ICloneable
	{
		#region Public Fields

		public String Name;

		public String Command;

		#endregion Public Fields

		#region Public Methods

		public Object Clone()
		{
			return CoreUtil.Clone(this);
		}

		#endregion Public Methods
	}
}
