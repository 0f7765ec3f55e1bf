/*
 * Serializable value object for one grid entry, holding a row position, a long identifier, an
 * integer status and a linked-server string. The constructor sets all four, and each property
 * reads or replaces its field with no checks.
 */
using System;

namespace JalvaTec.eForms.Services.Business.Cold
{
	[Serializable]
	public class ColdGridItemVO
	{
		private int _row;
		private long _oid;
		private int _status;
        private string _fromLinkedServer = string.Empty;

		public ColdGridItemVO(int row, long oid, int status, string fromLinkedServer)
		{
			_row = row;
			_oid = oid;
			_status = status;
            // This overwrites the empty-string default, so a null argument leaves the property
            // null.
            _fromLinkedServer = fromLinkedServer;
		}

		public int Row
		{
			get
			{
				return _row;
			}
			set
			{
				_row = value;
			}
		}

		public long Oid
		{
			get
			{
				return _oid;
			}
			set
			{
				_oid = value;
			}
		}

		public int Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}

        public string FromLinkedServer
        {
            get
            {
                return _fromLinkedServer;
            }
            set
            {
                _fromLinkedServer = value;
            }
        }
	}
}
