/*
 * Splits a byte array into a flat list of Tag objects, building one tag after another from a
 * shared index until that index reaches the end of the data.
 */
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Store
{
	internal class ASN1Helper
	{
		private byte[] _rawdata;
		public List<Tag> TagList;

		public ASN1Helper(ref byte[] rawdata)
		{
			_rawdata = rawdata;
			TagList = new List<Tag>();
			LoadTagList();
		}

		private void LoadTagList()
		{
			int index = 0;

			while (index < _rawdata.Length)
			{
				// Only the Tag constructor can move index, through the ref parameter, so the loop
				// ends only once it advances past the array length.
				var tag = new Tag(ref _rawdata, ref index);
				if (tag != null)
				{
					TagList.Add(tag);
				}
			}
		}
	}
}
