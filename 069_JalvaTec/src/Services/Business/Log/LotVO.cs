using System.Collections.Generic;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.Services.Business.Log
{
    public class LotVO
    {
        /// <summary>
        /// Defaults: the id fields hold InitField sentinels and a new lot starts in the Sent
        /// status.
        /// </summary>
        private long _lotid = InitField.iNumberOpt;
        private string _reception = InitField.iTextOpt;
        private int _connectionid = InitField.iNumberOpt;
        private LotStatus _status = LotStatus.Sent;
        /// <summary>
        /// Starts empty. The public setter can replace it with null, so code that takes a list from
        /// elsewhere should not assume it is non-null.
        /// </summary>
        private List<long> _listProcessID = new List<long>();
        /// <summary>
        /// Starts at 0, not at the InitField sentinel used by the other id fields, so a 0 here
        /// means the job is unset.
        /// </summary>
        private int _jobid = 0;
        

        public List<long> ListProcessID
        {
            get { return _listProcessID; }
            set { _listProcessID = value; }
        }

        public int JobID
        {
            get { return _jobid; }
            set { _jobid = value; }
        }

        public long Lotid
        {
            get { return this._lotid; }
            set { this._lotid = value; }
        }

        public string Reception
        {
            get { return this._reception; }
            set { this._reception = value; }
        }

        public int Connectionid
        {
            get { return this._connectionid; }
            set { this._connectionid = value; }
        }

        public LotStatus Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        /// <summary>
        /// Flag que indica que algum informação adicional deverá ser utilizada na obtenção do lote.
        /// Isso é necessário pois não temos implementação para particionamento.
        /// Este atributo não está mapeado no banco de dados e será utilizado pela rotina de obtenção de lote virtuais
        /// para parametrizar a obtenção conforme necessidade.
        /// </summary>
        public bool? Synchronous { get; set; }
    }
}
