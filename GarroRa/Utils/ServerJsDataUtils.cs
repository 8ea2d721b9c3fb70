/*
 * Decodes server data that is Base64 of UTF-8 JSON and deserializes it with camel-case names, so a
 * JSON field userName fills a property UserName. Invalid Base64 throws FormatException.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GarroRa.Utils
{
    class ServerJsDataUtils
    {
        public static T DeserializeObject<T>(string serverData)
        {
            var str = Encoding.UTF8.GetString(Convert.FromBase64String(serverData));
            return JsonConvert.DeserializeObject<T>(str, new JsonSerializerSettings()
            {
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new CamelCaseNamingStrategy()
                }
            });
        }
    }
}
