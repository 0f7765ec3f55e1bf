// Stand-in for MessagingToolkit.QRCode.Codec.QRCodeEncoder (MessagingToolkit QR code library, not served).
// The QR code is made and drawn by ZXing.Net: 4 pixels per module, with ZXing's quiet zone.
using System.Drawing;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

namespace MessagingToolkit.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            ALPHA_NUMERIC,
            NUMERIC,
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            L,
            M,
            Q,
            H
        }

        private const int ModuleSize = 4;

        public QRCodeEncoder()
        {
            QRCodeEncodeMode = ENCODE_MODE.BYTE;
            QRCodeErrorCorrect = ERROR_CORRECTION.M;
        }

        /// <summary>ZXing picks the segment mode from the text itself; the text read back is the same.</summary>
        public ENCODE_MODE QRCodeEncodeMode { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        /// <summary>1 to 40; 0 picks the smallest version that holds the text.</summary>
        public int QRCodeVersion { get; set; }

        public Bitmap Encode(string content)
        {
            var options = new QrCodeEncodingOptions
            {
                ErrorCorrection = ToLevel(QRCodeErrorCorrect)
            };
            if (QRCodeVersion > 0)
                options.QrVersion = QRCodeVersion;

            var writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = options };
            var matrix = writer.Encode(content);
            options.Width = matrix.Width * ModuleSize;
            options.Height = matrix.Height * ModuleSize;
            return writer.Write(content);
        }

        private static ErrorCorrectionLevel ToLevel(ERROR_CORRECTION level)
        {
            switch (level)
            {
                case ERROR_CORRECTION.L: return ErrorCorrectionLevel.L;
                case ERROR_CORRECTION.Q: return ErrorCorrectionLevel.Q;
                case ERROR_CORRECTION.H: return ErrorCorrectionLevel.H;
                default: return ErrorCorrectionLevel.M;
            }
        }
    }
}
