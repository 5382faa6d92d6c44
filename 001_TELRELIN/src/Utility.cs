using System;
using System.Security.Cryptography;
using System.Text;

namespace TELRELIN
{
    /// <summary>
    /// Random numbers and text digests shared by the tables, the client and the server.
    /// </summary>
    public static class Utility
    {
        private static Random m_Random = new Random();

        public static void Initialize()
        {
            m_Random = new Random();
        }

        public static int GetRandomInt()
        {
            return m_Random.Next();
        }

        /// <summary>
        /// Both ends are included: (1, 4) gives 1, 2, 3 or 4.
        /// </summary>
        public static int GetRandomInt(int nMin, int nMax)
        {
            return m_Random.Next(nMin, nMax + 1);
        }

        public static float GetRandomFloat(float fMin, float fMax)
        {
            return fMin + (float)m_Random.NextDouble() * (fMax - fMin);
        }

        /// <summary>
        /// Returns 1 or -1 with equal chance.
        /// </summary>
        public static int GetRandomAddOrCost()
        {
            return m_Random.Next(2) == 0 ? -1 : 1;
        }

        /// <summary>
        /// Picks an index with a chance proportional to its weight: {1, 3} gives 1 three times in
        /// four. All weights 0 (or none) gives -1.
        /// </summary>
        public static int CumulativeDistribution(int[] nProbs)
        {
            int nTotal = 0;
            foreach (int nProb in nProbs)
            {
                nTotal += nProb;
            }
            if (nTotal <= 0)
            {
                return -1;
            }

            int nRand = GetRandomInt(0, nTotal - 1);
            for (int i = 0; i < nProbs.Length; i++)
            {
                if (nRand < nProbs[i])
                {
                    return i;
                }
                nRand -= nProbs[i];
            }
            return -1;
        }

        /// <summary>
        /// Lower-case hex of the MD5 of the UTF-8 text, 32 characters.
        /// </summary>
        public static string GetMD5Hash(string pText)
        {
            return ToHex(MD5.HashData(Encoding.UTF8.GetBytes(pText)));
        }

        /// <summary>
        /// Lower-case hex of the SHA-256 of the UTF-8 text, 64 characters.
        /// </summary>
        public static string GetSHA256Hash(string pText)
        {
            return ToHex(SHA256.HashData(Encoding.UTF8.GetBytes(pText)));
        }

        private static string ToHex(byte[] hash)
        {
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
