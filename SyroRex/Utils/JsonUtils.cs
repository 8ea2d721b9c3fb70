using Newtonsoft.Json;

namespace SyroRex.Utils
{
    /// <summary>
    /// JSON 序列化（Newtonsoft.Json 默认设置）
    /// </summary>
    public static class JsonUtils
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
