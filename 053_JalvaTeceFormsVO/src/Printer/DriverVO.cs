/*
 * Keeps a driver's commands both as the ordered Commands list and as DictCommands keyed by Name;
 * Add, Delete and Clear update both. XmlSerializer skips DictCommands, so a deserialized driver
 * has it empty while Commands is filled.
 */
using JalvaTec.eForms.VO.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.Printer
{
	public class DriverVO : ICloneable
	{
		#region Public Fields

		public long Id;

		public String Name;

		[XmlIgnore]
		public IDictionary<String, DriverCommandVO> DictCommands = new Dictionary<string, DriverCommandVO>();

		public List<DriverCommandVO> Commands = new List<DriverCommandVO>();

		public string XmlData;

		#endregion Public Fields

		#region Public Methods

		/// <summary>Adiciona comando</summary>
		/// <param name="dcvo">DriverCommandVO</param>
		public void Add(DriverCommandVO dcvo)
		{
			this.Commands.Add(dcvo);
			// The indexer overwrites on a repeated Name while the list keeps both entries.
			this.DictCommands[dcvo.Name] = dcvo;
		}

		/// <summary>
		/// Remove os Comandos do Driver
		/// </summary>
		public void Clear()
		{
			this.Commands.Clear();
			this.DictCommands.Clear();
		}

		public Object Clone()
		{
			return CoreUtil.Clone(this);
		}

		/// <summary>Deleta comando</summary>
		/// <param name="id">Nome do comando</param>
		public void Delete(String id)
		{
			DriverCommandVO dcvo;
			// Unknown names are ignored; List.Remove then drops the entry the dictionary held.
			if (this.DictCommands.TryGetValue(id, out dcvo))
			{
				this.DictCommands.Remove(id);
				this.Commands.Remove(dcvo);
			}
		}

		#endregion Public Methods
	}
}
