// Stand-in for MessagingToolkit.QRCode.Codec.QRCodeEncoder (MessagingToolkit.QRCode, not served):
// encodes text as a QR code bitmap through ZXing.Net, with the encode mode, error correction level
// and version (0 = smallest that fits) the callers set.
using System.Collections.Generic;
using System.Drawing;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

namespace MessagingToolkit.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }

        public enum ERROR_CORRECTION { L, M, Q, H }

        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        public int QRCodeVersion { get; set; } = 7;

        public int QRCodeScale { get; set; } = 4;

        public Bitmap Encode(string content)
        {
            var hints = new Dictionary<EncodeHintType, object>
            {
                [EncodeHintType.ERROR_CORRECTION] = ToLevel(QRCodeErrorCorrect),
                [EncodeHintType.MARGIN] = 0,
                [EncodeHintType.CHARACTER_SET] = "ISO-8859-1"
            };
            if (QRCodeVersion > 0)
                hints[EncodeHintType.QR_VERSION] = QRCodeVersion;

            var matrix = new QRCodeWriter().encode(content, BarcodeFormat.QR_CODE, 0, 0, hints);
            int scale = QRCodeScale > 0 ? QRCodeScale : 1;
            var bitmap = new Bitmap(matrix.Width * scale, matrix.Height * scale);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                for (int y = 0; y < matrix.Height; y++)
                    for (int x = 0; x < matrix.Width; x++)
                        if (matrix[x, y])
                            g.FillRectangle(Brushes.Black, x * scale, y * scale, scale, scale);
            }
            return bitmap;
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
