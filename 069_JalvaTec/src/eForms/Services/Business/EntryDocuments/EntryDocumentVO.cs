/*
 * Holds one entry document record as plain get/set properties over private fields, with no
 * validation or derived values, so each property returns exactly what was last assigned or the
 * type default.
 */
using System;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Free value object representation of the db entry document table
    /// </summary>
    public class EntryDocumentVO
    {
        private long _id;
        private string _documentData;
        private int _statusProcess;
        private string _message;
        private int _entryKind;
        /// <summary>
        /// Both DateTime fields stay DateTime.MinValue until a caller assigns them.
        /// </summary>
        private DateTime _dateEmi;
        private DateTime _insertDate;
        private long _entryAccountID;
        /// <summary>
        /// situationKind and hash lack the underscore prefix of the other fields but back
        /// SituationKind and Hash in the same way.
        /// </summary>
        private int situationKind;
        private int hash;
        private string _keyNFe;
        /// <summary>
        /// CNPJ is held as a long, so leading zeros of the number are not part of the stored value
        /// and must be restored by formatting where a fixed-width text is needed.
        /// </summary>
        private long _cnpj;
        private int _authorizationInsert;
        private int _insertedERP_COLD;
        private string _razaosocial;
        /// <summary>
        /// ValorTotNota is a double, so the amount is stored as binary floating point rather than
        /// decimal.
        /// </summary>
        private double _valorTotNota;

        public long ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string KeyNFe
        {
            get { return _keyNFe; }
            set { _keyNFe = value; }
        }

        public string DocumentData
        {
            get { return _documentData; }
            set { _documentData = value; }
        }

        public int StatusProcess
        {
            get { return _statusProcess; }
            set { _statusProcess = value; }
        }

        public long CNPJ
        {
            get { return _cnpj; }
            set { _cnpj = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public int EntryKind
        {
            get { return _entryKind; }
            set { _entryKind = value; }
        }

        public DateTime DateEmi
        {
            get { return _dateEmi; }
            set { _dateEmi = value; }
        }

        public DateTime InsertDate
        {
            get { return _insertDate; }
            set { _insertDate = value; }
        }

        public long EntryAccountID
        {
            get { return _entryAccountID; }
            set { _entryAccountID = value; }
        }

        /// <summary>
        /// The getter and setter map straight to the field, so SituationKind is 0 until set.
        /// </summary>
        public int SituationKind
        {
            get { return situationKind; }

            set { situationKind = value; }
        }

        public int Hash
        {
            get { return hash; }
            set { hash = value; }
        }

        public int AuthorizationInsert
        {
            get { return _authorizationInsert; }
            set { _authorizationInsert = value; }
        }

        public int InsertedERP_COLD
        {
            get { return _insertedERP_COLD; }
            set { _insertedERP_COLD = value; }
        }

        public string Razaosocial
        {
            get { return _razaosocial; }
            set { _razaosocial = value; }
        }

        public double ValorTotNota
        {
            get { return _valorTotNota; }
            set { _valorTotNota = value; }
        }
    }
}
