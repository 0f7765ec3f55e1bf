/*
 * Duplex modal settings plus one nested dangerous-burden section. It is created with the instance,
 * so it stays non-null until a caller assigns null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals
{
    public class ModalConfigPlaneRoad : ModalConfigDuplex
    {
        private ModalConfigDangerousBurden _dangerousBurden = new ModalConfigDangerousBurden();

        public ModalConfigDangerousBurden DangerousBurden
        {
            get { return _dangerousBurden; }
            set { _dangerousBurden = value; }
        }
    }
}
