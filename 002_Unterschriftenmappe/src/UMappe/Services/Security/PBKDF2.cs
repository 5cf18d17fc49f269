/*
 * Implements PBKDF2 with HMAC-SHA256. Each output block is the XOR of c chained HMACs keyed by the
 * password and seeded with the salt plus a big-endian block index, and the blocks are joined and
 * cut to the requested length.
 */
using System;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;

namespace UMappe.Services.Security
{
    public class PBKDF2
    {
        /// <summary>
        /// One HMAC instance serves all blocks and calls, and each Init rekeys and resets it.
        /// </summary>
        private readonly Org.BouncyCastle.Crypto.IMac mHmac = new HMac(new Sha256Digest());

        private void F(byte[] Si, byte[] S, int c, byte[] U, byte[] Ui, int pos_U)
        {
            var state = mHmac.GetMacSize();
            byte[] Ui_1 = new byte[state];
            var param = new KeyParameter(Si);

            mHmac.Init(param);
            if (S != null) { mHmac.BlockUpdate(S, 0, S.Length); }
            mHmac.BlockUpdate(U, 0, U.Length);
            mHmac.DoFinal(Ui_1, 0);
            // The first HMAC output seeds the block and later ones are XORed in, so a c of 1
            // yields U1 alone.
            Array.Copy(Ui_1, 0, Ui, pos_U, Ui_1.Length);

            for (var i = 1; i < c; i++)
            {
                mHmac.Init(param);
                mHmac.BlockUpdate(Ui_1, 0, Ui_1.Length);
                mHmac.DoFinal(Ui_1, 0);

                for (var n = 0; n < Ui_1.Length; n++)
                {
                    Ui[pos_U + n] ^= Ui_1[n];
                }
            }
        }

        private void INT(byte[] Intt, int i)
        {
            Intt[0] = (byte)(i >> 24);
            Intt[1] = (byte)(i >> 16);
            Intt[2] = (byte)(i >> 8);
            Intt[3] = (byte)i;
        }

        public byte[] GenerateDerivedKey(int dkLen, byte[] mPassword, byte[] mSalt, int mIterationCount)
        {
            int hLen = mHmac.GetMacSize();
            // Ceiling division: a dkLen of 40 with an hLen of 32 gives (40+31)/32 = 2 blocks, or
            // 64 bytes, which are trimmed to 40.
            int l = ((dkLen + hLen) - 1) / hLen;
            byte[] TOut_1 = new byte[l * hLen];
            byte[] Intt = new byte[4];

            for (int i = 1; i <= l; i++)
            {
                // Block indices start at 1.
                INT(Intt, i);
                F(mPassword, mSalt, mIterationCount, Intt, TOut_1, (i - 1) * hLen);
            }

            byte[] TOut = new byte[dkLen];
            System.Buffer.BlockCopy(TOut_1, 0, TOut, 0, dkLen);
            return TOut;
        }
    }
}
