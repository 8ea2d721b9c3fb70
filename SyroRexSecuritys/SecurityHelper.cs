/*
 * Reversibly scrambles data with DES under key/IV pairs built into the class. Strings become
 * Base64 ciphertext under the default pair. Encrypt returns input unchanged when it is already
 * Base64 that decrypts under that pair, so applying it twice does not double-encrypt. Cell buffers
 * get only their first 1024 bytes encrypted, behind a header of marker bytes, version number and
 * ciphertext length, and the rest is copied as is. DecryptCell reads that header back in the same
 * order, so the layouts written and read must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SyroRex.Securitys
{
    public class SecurityHelper
    {

        #region 字符串加密

        /// <summary>
        /// Default pair for the string and stream helpers; DES needs exactly 8 bytes for each.
        /// </summary>
        static byte[] DEFAULT_RGBIV = new byte[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };
        static byte[] DEFAULT_RGBKey = new byte[] { 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28 };

        private static byte[] Encrypt(byte[] data)
        {
            return Encrypt(data, 0, data.Length);
        }
        private static byte[] Encrypt(byte[] data, int offset, int count)
        {
            return Encrypt(data, offset, count, DEFAULT_RGBKey, DEFAULT_RGBIV);
        }
        /// <summary>
        /// FlushFinalBlock pads and emits the last block, so the result is the next multiple of 8
        /// above count, e.g. 1024 input bytes give 1032. The buffer is read before the streams are
        /// closed.
        /// </summary>
        private static byte[] Encrypt(byte[] data, int offset, int count, byte[]  rgbKey ,byte[] rgbIV)
        {
            byte[] result;

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, des.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(data, offset, count);
            cStream.FlushFinalBlock();

            result = mStream.ToArray();

            mStream.Close();
            cStream.Close();
            des.Clear();

            return result;
        }
        /// <summary>
        /// Copies the input through the encryptor in 1024-byte chunks until Read returns 0, then
        /// rewinds the memory stream so the caller reads from its start.
        /// </summary>
        private static Stream Encrypt(Stream inStream)
        {

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, des.CreateEncryptor(DEFAULT_RGBKey, DEFAULT_RGBIV), CryptoStreamMode.Write);
            byte[] buffer = new byte[1024];
            int n = inStream.Read(buffer, 0, buffer.Length);
            while (n > 0)
            {
                cStream.Write(buffer, 0, n);
                n = inStream.Read(buffer, 0, buffer.Length);
            }
            cStream.FlushFinalBlock();
            mStream.Seek(0, SeekOrigin.Begin);
            GC.Collect();
            return mStream;
        }
        private static Stream Decrypt(Stream inStream)
        {

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, des.CreateDecryptor(DEFAULT_RGBKey, DEFAULT_RGBIV), CryptoStreamMode.Write);
            byte[] buffer = new byte[1024];
            int n = inStream.Read(buffer, 0, buffer.Length);
            while (n > 0)
            {
                cStream.Write(buffer, 0, n);
                n = inStream.Read(buffer, 0, buffer.Length);
            }
            cStream.FlushFinalBlock();
            mStream.Seek(0, SeekOrigin.Begin);
            GC.Collect();
            return mStream;
        }

        private static byte[] Decrypt(byte[] data)
        {
            return Decrypt(data, 0, data.Length);
        }
        private static byte[] Decrypt(byte[] data, int offset, int count)
        {
            return Decrypt(data, offset, count, DEFAULT_RGBKey, DEFAULT_RGBIV);
        }
        /// <summary>
        /// Any failure, such as a wrong key, a length that is not a multiple of 8 or bad padding,
        /// yields an empty array instead of an exception, so an empty result can mean failure as
        /// well as empty plaintext.
        /// </summary>
        private static byte[] Decrypt(byte[] data, int offset, int count, byte[] rgbKey, byte[] rgbIV)
        {
            byte[] result;
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, des.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(data, offset, count);
                cStream.FlushFinalBlock();

                result = mStream.ToArray();

                mStream.Close();
                cStream.Close();
                des.Clear();
            }
            catch
            {
                result = new byte[0] { };
            }
            return result;
        }

        /// <summary>
        /// Runs a full decrypt with the default pair and discards the output; true only if no
        /// exception is thrown, e.g. on the padding check.
        /// </summary>
        private static bool IsDecryptable(byte[] data)
        {
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                des.CreateDecryptor(DEFAULT_RGBKey, DEFAULT_RGBIV).TransformFinalBlock(data, 0, data.Length);
                des.Clear();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// "Encrypted" here means only that s parses as Base64; when it does not, result receives
        /// the UTF-8 bytes of s instead.
        /// </summary>
        private static bool IsEncrypted(string s, out byte[] result)
        {
            try
            {
                result = Convert.FromBase64String(s);
                return true;
            }
            catch
            {
                result = System.Text.Encoding.UTF8.GetBytes(s);
                return false;
            }
        }

        /// <summary>
        /// A plain string that is valid Base64 and happens to pass IsDecryptable is returned
        /// unencrypted. Otherwise, e.g., 5 ASCII characters become 5 bytes, then 8 cipher bytes,
        /// then 12 Base64 characters.
        /// </summary>
        public static string Encrypt(string s)
        {
            byte[] b;
            if (IsEncrypted(s, out b) && IsDecryptable(b))
            {
                return s;
            }
            else
            {
                return Convert.ToBase64String(Encrypt(System.Text.Encoding.UTF8.GetBytes(s)));
            }
        }
        /// <summary>
        /// Base64 input that fails to decrypt comes back as an empty string, because the byte
        /// Decrypt returns an empty array; non-Base64 input is returned unchanged.
        /// </summary>
        public static string Decrypt(string s)
        {
            byte[] b;
            if (IsEncrypted(s, out b))
            {
                return System.Text.Encoding.UTF8.GetString(Decrypt(b));
            }
            else
            {
                return s;
            }
        }

        #endregion

        #region cell数据加密

        /// <summary>
        /// Stored in the cell header as a 4-byte int and used to pick the key/IV pair on both
        /// sides.
        /// </summary>
        public enum EncryptCellVersion
        {
            V1 = 1,
            V2 = 2,
            V3 = 3
        }

        /// <summary>
        /// Marker written at the start of every encrypted cell and matched byte by byte by
        /// IsCellEncrypted.
        /// </summary>
        static byte[] ENCRYPT_HEAD = Encoding.UTF8.GetBytes("ENCRYPT");

        static byte[] VERSION_1_RGBIV = new byte[] { 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38 };
        static byte[] VERSION_1_RGBKey = new byte[] { 0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48 };

        static byte[] VERSION_2_RGBIV = new byte[] { 0x51, 0x52, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58 };
        static byte[] VERSION_2_RGBKey = new byte[] { 0x61, 0x62, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68 };

        static byte[] VERSION_3_RGBIV = new byte[] { 0x71, 0x72, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78 };
        static byte[] VERSION_3_RGBKey = new byte[] { 0x81, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88 };

        /// <summary>
        /// Indexes cellData up to the marker length, so callers must check the length first, as
        /// both cell methods do.
        /// </summary>
        private static bool IsCellEncrypted(byte[] cellData)
        {
            bool isHead = true;
            for (int i = 0; i < ENCRYPT_HEAD.Length; i++)
            {
                if (ENCRYPT_HEAD[i] != cellData[i])
                {
                    isHead = false;
                    break;
                }
            }
            return isHead;
        }

        /// <summary>
        /// 加密cell数据（前1KB）
        /// </summary>
        /// <param name="cellData">cell原始数据</param>
        /// <returns>加密后数据</returns>
        public static byte[] EncryptCell(byte[] cellData, EncryptCellVersion version = EncryptCellVersion.V1)
        {
            // Null comes back as null.
            if (cellData == null)
                return cellData;

            // Buffers under 1024 bytes are returned unchanged, as are buffers that already start
            // with the marker.
            if (cellData.Length < ENCRYPT_HEAD.Length || cellData.Length < 1024) //太小的数据无需加密
                return cellData;
            if (IsCellEncrypted(cellData))
                return cellData;

            List<byte> result = new List<byte>();

            // Layout: 7-byte marker, 4-byte version, 4-byte ciphertext length, ciphertext, then
            // bytes 1024 onward. BitConverter writes in the machine's byte order. A 3000-byte
            // input gives 7+4+4+1032+1976 = 3023 bytes.
            result.AddRange(ENCRYPT_HEAD);
            result.AddRange(BitConverter.GetBytes((int)version));

            int offset = 0; 
            int count = 1024;

            switch (version)
            {
                case EncryptCellVersion.V1:
                // Unknown version numbers use the V1 pair while the header still records the
                // number given; DecryptCell maps unknown numbers to V1 as well, so such buffers
                // still round-trip.
                default:
                    {
                        byte[] temp = Encrypt(cellData, offset, count, VERSION_1_RGBKey, VERSION_1_RGBIV);
                        result.AddRange(BitConverter.GetBytes(temp.Length));
                        result.AddRange(temp);
                    }
                    break;
                case EncryptCellVersion.V2:
                    {
                        byte[] temp = Encrypt(cellData, offset, count, VERSION_2_RGBKey, VERSION_2_RGBIV);
                        result.AddRange(BitConverter.GetBytes(temp.Length));
                        result.AddRange(temp);
                    }
                    break;
                case EncryptCellVersion.V3:
                    {
                        byte[] temp = Encrypt(cellData, offset, count, VERSION_3_RGBKey, VERSION_3_RGBIV);
                        result.AddRange(BitConverter.GetBytes(temp.Length));
                        result.AddRange(temp);
                    }
                    break;
            }

            // Copies the unencrypted tail after the first 1024 bytes.
            for (int i = count; i < cellData.Length; i++)
            {
                result.Add(cellData[i]);
            }

            return result.ToArray();
        }

        /// <summary>
        /// 解密cell加密后的数据
        /// </summary>
        /// <param name="cellData">cell加密后的数据</param>
        /// <returns>加密前数据</returns>
        public static byte[] DecryptCell(byte[] cellData)
        {
            // Null, buffers shorter than the marker and buffers without the marker are all
            // returned unchanged as plaintext.
            if (cellData == null)
                return cellData;

            if (cellData.Length < ENCRYPT_HEAD.Length) //太小的数据无需解密
                return cellData;
            if (!IsCellEncrypted(cellData))
                return cellData;

            MemoryStream stream = new MemoryStream(cellData);
            BinaryReader reader = new BinaryReader(stream);

            //读取HEAD
            reader.ReadBytes(ENCRYPT_HEAD.Length);

            // Reads the two ints in the order EncryptCell wrote them: version, then ciphertext
            // length.
            EncryptCellVersion version = (EncryptCellVersion)reader.ReadInt32();
            int encryptCount = reader.ReadInt32();
            List<byte> result = new List<byte>();

            switch (version)
            {
                case EncryptCellVersion.V1:
                default:
                    // If decryption fails, the first part of the output is empty rather than an
                    // exception being thrown.
                    result.AddRange(Decrypt(reader.ReadBytes(encryptCount), 0, encryptCount, VERSION_1_RGBKey, VERSION_1_RGBIV));
                    break;
                case EncryptCellVersion.V2:
                    result.AddRange(Decrypt(reader.ReadBytes(encryptCount), 0, encryptCount, VERSION_2_RGBKey, VERSION_2_RGBIV));
                    break;
                case EncryptCellVersion.V3:
                    result.AddRange(Decrypt(reader.ReadBytes(encryptCount), 0, encryptCount, VERSION_3_RGBKey, VERSION_3_RGBIV));
                    break;

            }
            // Tail length is the total minus the 7-byte marker, the two 4-byte ints and the
            // ciphertext: 3023-7-8-1032 = 1976 for the example above. ReadBytes returns fewer
            // bytes if the stream ends early.
            int count = cellData.Length - ENCRYPT_HEAD.Length - 8 - encryptCount;
            result.AddRange(reader.ReadBytes(count));
            reader.Close();
            stream.Close();

            return result.ToArray();
        }

        #endregion
    }
}
