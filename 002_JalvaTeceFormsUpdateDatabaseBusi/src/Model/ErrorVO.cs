/*
 * Pairs a success flag with a message. In the code shown, Code is true on success
 * (UpdateTbParameters, ToErrorVO) and false when errors were recorded.
 */
namespace JalvaTec.eForms.UpdateDatabase.Business.Model
{
    public class ErrorVO
    {
        private bool _code;

        /// <summary>
        /// Código do erro.
        /// </summary>
        public bool Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _msg;

        /// <summary>
        /// Mensagem completa do erro.
        /// </summary>
        public string Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        public ErrorVO(bool code, string msg)
        {
            this._code = code;
            this._msg = msg;
        }
    }
}
