using Newtonsoft.Json;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace GarroRa.Handlers
{
    /// <summary>
    /// 工程接口的一次请求：令牌放在请求头 Token 中；POST 的 JSON 用 Newtonsoft.Json 按属性名序列化；
    /// 回复是载荷本身的 JSON（可为 null）。非 2xx 的回复体为 {"Message":"..."}，抛出 BizException(Message)。
    /// </summary>
    class ApiRequest
    {
        private const string TokenHeader = "Token";
        private const string JsonContentType = "application/json";
        private const string FormContentType = "application/x-www-form-urlencoded";

        private readonly string _token;

        public ApiRequest(string token)
        {
            _token = token;
        }

        /// <summary>
        /// GET，nameValues 依次为参数名、参数值，加到地址的查询参数中
        /// </summary>
        public void Get(string url, params string[] nameValues)
        {
            Send("GET", AddQueryParams(url, nameValues), null, null);
        }

        public T Get<T>(string url, params string[] nameValues)
        {
            return Deserialize<T>(Send("GET", AddQueryParams(url, nameValues), null, null));
        }

        public void PostAsJson<TIn>(string url, TIn data)
        {
            Send("POST", url, JsonContentType, JsonConvert.SerializeObject(data));
        }

        public TOut PostAsJson<TIn, TOut>(string url, TIn data)
        {
            return Deserialize<TOut>(Send("POST", url, JsonContentType, JsonConvert.SerializeObject(data)));
        }

        /// <summary>
        /// 表单 POST：queryParams 加到地址的查询参数中，formParams 作为表单内容
        /// </summary>
        public void Post(string url, Dictionary<string, string> queryParams, Dictionary<string, string> formParams)
        {
            Send("POST", AddQueryParams(url, queryParams), FormContentType, ToForm(formParams));
        }

        public T Post<T>(string url, Dictionary<string, string> queryParams, Dictionary<string, string> formParams)
        {
            return Deserialize<T>(Send("POST", AddQueryParams(url, queryParams), FormContentType, ToForm(formParams)));
        }

        private static string AddQueryParams(string url, string[] nameValues)
        {
            if (nameValues != null)
            {
                for (int i = 0; i + 1 < nameValues.Length; i += 2)
                {
                    url = url.AddQueryParam(nameValues[i], nameValues[i + 1]);
                }
            }
            return url;
        }

        private static string AddQueryParams(string url, Dictionary<string, string> queryParams)
        {
            if (queryParams != null)
            {
                foreach (var item in queryParams)
                {
                    url = url.AddQueryParam(item.Key, item.Value);
                }
            }
            return url;
        }

        private static string ToForm(Dictionary<string, string> formParams)
        {
            var sb = new StringBuilder();
            if (formParams != null)
            {
                foreach (var item in formParams)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(WebUtility.UrlEncode(item.Key)).Append('=').Append(WebUtility.UrlEncode(item.Value ?? string.Empty));
                }
            }
            return sb.ToString();
        }

        private static T Deserialize<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// 发出请求，返回回复体；错误回复转成 BizException
        /// </summary>
        private string Send(string method, string url, string contentType, string body)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = method;
            req.Headers[TokenHeader] = _token;
            if (body != null)
            {
                req.ContentType = contentType;
                var bytes = Encoding.UTF8.GetBytes(body);
                req.ContentLength = bytes.Length;
                using (var stream = req.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }

            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    return ReadBody(resp);
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse)
            {
                // 非 2xx：回复体 {"Message":"..."} 中的消息给用户看
                string text;
                using (var resp = (HttpWebResponse)e.Response)
                {
                    text = ReadBody(resp);
                }
                var error = JsonConvert.DeserializeObject<ErrorModel>(text);
                throw new BizException(error?.Message, e);
            }
        }

        private static string ReadBody(HttpWebResponse resp)
        {
            using (var reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private class ErrorModel
        {
            public string Message { get; set; }
        }
    }
}
