/*
 * Uploads a byte array in one HTTP PUT with the given Authorization header value. It throws
 * BizException when the response status is not in the 2xx range.
 */
using SyroRex.Exceptions;
using System;
using System.IO;
using System.Net;

namespace GarroRa.Utils
{
    class QCloudUtils
    {
        private const int UploadBufferSize = 1048576; // ~1 MB

        public static void Put(string url, string authorization, byte[] data)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "PUT";
            req.Headers[HttpRequestHeader.Authorization] = authorization;

            using (var stream = req.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            using (var resp = (HttpWebResponse)req.GetResponse())
            {
                // Formats the status as its number, so 204 passes and a 3xx code throws.
                // GetResponse already throws WebException for error statuses before this check.
                if (!resp.StatusCode.ToString("D").StartsWith("2"))
                {
                    throw new BizException("上传数据出错");
                }
            }
        }
    }
}
