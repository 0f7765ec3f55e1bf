/*
 * Encodes the input text as a QR code in byte mode with error correction level L, the lowest
 * level, which recovers about 7% damage. It returns the image as PNG bytes.
 */
using System.Drawing;
using System.IO;
using MessagingToolkit.QRCode.Codec;

namespace JalvaTec.eForms.EPrint.Core.Utils
{
    public class QrCode
    {
        public static byte[] QRGen(string input)
        {
            string QrCode = input;

            QRCodeEncoder encoder = new QRCodeEncoder
            {
                QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE,
                QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L,
                QRCodeVersion = 0
            };

            // The bitmap is saved to an in-memory stream as PNG, and that stream's bytes are
            // returned.
            Bitmap bitmapQrCode = encoder.Encode(QrCode);

            MemoryStream ms = new MemoryStream();

            bitmapQrCode.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

            byte[] Imagemdevolver = ms.ToArray();

            return Imagemdevolver;
        }
    }
}
