// Stands in for Gma.QrCodeNet (QrCode.Net, not served here): QrEncoder, QrCode and BitMatrix as the site calls them;
// the encoding is handed on to ZXing.Net's QR encoder (served).
using System;
using System.Collections.Generic;
using ZXing;
using ZXing.QrCode.Internal;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H
    }

    /// <summary>The modules of a QR code: true is dark.</summary>
    public class BitMatrix
    {
        private readonly bool[,] _modules;

        internal BitMatrix(bool[,] modules)
        {
            _modules = modules;
        }

        public int Width { get { return _modules.GetLength(0); } }

        public bool this[int i, int j] { get { return _modules[i, j]; } }
    }

    public class QrCode
    {
        public QrCode()
        {
            Matrix = new BitMatrix(new bool[0, 0]);
        }

        internal QrCode(BitMatrix matrix)
        {
            Matrix = matrix;
        }

        public BitMatrix Matrix { get; private set; }
    }

    public class QrEncoder
    {
        private readonly ErrorCorrectionLevel _level;

        public QrEncoder(ErrorCorrectionLevel errorCorrectionLevel)
        {
            _level = errorCorrectionLevel;
        }

        /// <summary>Encodes the text (UTF-8); false, with an empty code, when it does not fit a QR code.</summary>
        public bool TryEncode(string content, out QrCode qrCode)
        {
            try
            {
                var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.CHARACTER_SET, "UTF-8" } };
                QRCode code = Encoder.encode(content, ZXingLevel(_level), hints);
                ByteMatrix m = code.Matrix;
                bool[,] modules = new bool[m.Width, m.Height];
                for (int x = 0; x < m.Width; x++)
                    for (int y = 0; y < m.Height; y++)
                        modules[x, y] = m[x, y] == 1;
                qrCode = new QrCode(new BitMatrix(modules));
                return true;
            }
            catch (WriterException)
            {
                qrCode = new QrCode();
                return false;
            }
        }

        private static ZXing.QrCode.Internal.ErrorCorrectionLevel ZXingLevel(ErrorCorrectionLevel level)
        {
            switch (level)
            {
                case ErrorCorrectionLevel.M: return ZXing.QrCode.Internal.ErrorCorrectionLevel.M;
                case ErrorCorrectionLevel.Q: return ZXing.QrCode.Internal.ErrorCorrectionLevel.Q;
                case ErrorCorrectionLevel.H: return ZXing.QrCode.Internal.ErrorCorrectionLevel.H;
                default: return ZXing.QrCode.Internal.ErrorCorrectionLevel.L;
            }
        }
    }
}
