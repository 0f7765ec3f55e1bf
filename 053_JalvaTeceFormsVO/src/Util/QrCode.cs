/*
 * Turns a string into the bytes of a PNG image of its QR code by way of the MessagingToolkit
 * QRCodeEncoder, using byte encoding and error-correction level M.
 */
using MessagingToolkit.QRCode.Codec;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace JalvaTec.eForms.VO.Util
{
    /// <summary>
    /// Wrapper para QRCode
    /// </summary>
    public class QrCode
    {
        public static byte[] QRGen(string input)
        {
            string id = input;
            int version = 0;

            // A null input throws NullReferenceException here, before any encoding.
            if (id.Length <= 17)
                version = 1;
            else if (id.Length <= 32)
                version = 2;
            else if (id.Length <= 53)
                version = 3;
            else if (id.Length <= 78)
                version = 4;
            else if (id.Length <= 108)
                version = 5;
            else if (id.Length <= 134)
                version = 6;
            else if (id.Length <= 154)
                version = 7;
            else if (id.Length <= 192)
                version = 8;
            else if (id.Length <= 230)
                version = 9;
            else if (id.Length <= 271)
                version = 10;
            else if (id.Length <= 321)
                version = 11;
            else if (id.Length <= 367)
                version = 12;
            else if (id.Length <= 425)
                version = 13;
            else if (id.Length <= 458)
                version = 14;
            else if (id.Length <= 520)
                version = 15;
            else if (id.Length <= 586)
                version = 16;
            else if (id.Length <= 644)
                version = 17;
            else if (id.Length <= 718)
                version = 18;
            else if (id.Length <= 792)
                version = 19;
            else if (id.Length <= 858)
                version = 20;

            var qrCodeEncoder = new QRCodeEncoder();
            // Byte mode encodes the text as bytes, so digits, letters and other characters all go
            // through one mode.
            qrCodeEncoder.QRCodeEncodeMode = MessagingToolkit.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            // Level M lets a reader recover roughly 15 percent of damaged codewords under the QR
            // code standard.
            qrCodeEncoder.QRCodeErrorCorrect = MessagingToolkit.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
            qrCodeEncoder.QRCodeVersion = 0;
            // Encode returns the symbol as a Bitmap, which is then turned into bytes below.
            Bitmap img = qrCodeEncoder.Encode(id);

            MemoryStream ms = new MemoryStream();
            // The Bitmap is written as PNG into an in-memory stream, and ToArray returns only the
            // bytes written, which become the method's result.
            img.Save(ms, ImageFormat.Png);
            byte[] result = ms.ToArray();

            return result;
        }

    }
}
