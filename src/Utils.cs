/*
 * Computes an MD5 hash of text. It encodes the text as UTF-8, hashes the bytes, then turns the
 * 16-byte digest into a 32-character uppercase hex string.
 */
using System.Security.Cryptography;

    /// <summary>
    /// 工具类
    /// </summary>
    public static class Utils
    {
        public static string GetMD5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                // The hex digits are lowercase and are uppercased only at this point, so the
                // result contains only 0-9 and A-F.
                return GetbyteToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str))).ToUpper();
            }
        }

        /// <summary>
        /// Gets the bytes to string.
        /// </summary>
        /// <returns>The bytes to string.</returns>
        /// <param name="data">Data.</param>
        private static string GetbyteToString(byte[] data)
        {
            System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
            
            for(int i=0;i<data.Length;i++)
            {
                // "x2" always gives two digits. A byte of 10 becomes "0a", which keeps every byte
                // at a fixed width in the string.
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }
    }
