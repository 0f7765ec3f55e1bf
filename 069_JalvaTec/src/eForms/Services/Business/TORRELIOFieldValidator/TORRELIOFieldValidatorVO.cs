/*
 * Pairs a field name with a message through get/set properties over private fields; both are null
 * on a new instance.
 */
namespace JalvaTec.eForms.Services.Business.TORRELIOFieldValidator
{
    public class TORRELIOFieldValidatorVO
    {
        private string fieldName;
        private string message;

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        public TORRELIOFieldValidatorVO()
        {
        }
    }
}
