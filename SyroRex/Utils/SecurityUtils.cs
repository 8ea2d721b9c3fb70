using System.Text;

namespace SyroRex.Utils
{
    /// <summary>
    /// 加密摘要帮助类
    /// </summary>
    public static class SecurityUtils
    {
        /// <summary>
        /// 字符串（UTF-8）的 SHA256 摘要，64 位小写十六进制
        /// </summary>
        public static string SHA256(string text)
        {
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(text));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
