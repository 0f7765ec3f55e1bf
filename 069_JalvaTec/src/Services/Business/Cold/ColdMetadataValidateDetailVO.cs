/*
 * Pairs a MetadataError kind with the ColdFieldVO it concerns. Both start unset and are filled
 * only through the property setters.
 */
namespace JalvaTec.Services.Business.Cold
{
    public class ColdMetadataValidateDetailVO		
    {
        private MetadataError _kind;
        private ColdFieldVO _field;

        public ColdMetadataValidateDetailVO()
        {
        }

        public MetadataError Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        public ColdFieldVO Field
        {
            get { return _field; }
            set { _field = value; }
        }
    }
}
