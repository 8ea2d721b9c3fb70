using System;
using System.ComponentModel;
using System.Reflection;

namespace SyroRex.Utils
{
    /// <summary>
    /// 枚举帮助类
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// 枚举值的显示名：取 [Description]，没有时用枚举名
        /// </summary>
        public static string GetDisplay(Enum value)
        {
            string name = value.ToString();
            FieldInfo field = value.GetType().GetField(name);
            if (field != null)
            {
                var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (attribute != null)
                {
                    return attribute.Description;
                }
            }
            return name;
        }

        /// <summary>
        /// 值是否为 T 中定义的枚举值
        /// </summary>
        public static bool IsDefine<T>(T value)
        {
            return Enum.IsDefined(typeof(T), value);
        }

        /// <summary>
        /// 整数转为枚举值（不检查是否定义）
        /// </summary>
        public static T Parse<T>(int value)
        {
            return (T)Enum.ToObject(typeof(T), value);
        }

        /// <summary>
        /// 按名称（或数字文字）解析枚举值，解析不了返回 false
        /// </summary>
        public static bool TryParse<T>(string text, out T value, bool ignoreCase) where T : struct
        {
            return Enum.TryParse(text, ignoreCase, out value);
        }
    }
}
