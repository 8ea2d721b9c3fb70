/*
 * Converts objects and strings to bool, numbers, DateTime, string, Guid and nullable forms,
 * returning a default or null instead of passing parse errors on. Most object overloads treat null
 * and DBNull.Value as missing and parse the ToString() text. The generic Parse and TryParse use
 * Convert.ChangeType, and each Nullable*Parse maps a failed TryParse to null. Number and date text
 * is read with the current culture's formats.
 */
using System;
using System.Data.SqlTypes;

namespace SyroRex.Utils
{
    public class ConvertUtils
    {

        /// <summary>
        /// Only null is screened here; DBNull.Value turns into an empty string, which bool.Parse
        /// rejects, so it gives false.
        /// </summary>
        public static bool BooleanParse(object objValue)
        {
            if (objValue == null)
                return false;
            else
                return BooleanParse(objValue.ToString());
        }
        /// <summary>
        /// bool.Parse accepts "true" or "false" in any case, with surrounding white space; anything
        /// else, including null, is caught and gives false, so false also stands for failure.
        /// </summary>
        public static bool BooleanParse(string strValue)
        {
            try
            {
                return bool.Parse(strValue);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Empty and null text skip parsing; text such as "12a" fails TryParse, and both cases
        /// return defaultValue.
        /// </summary>
        public static int IntParse(string objValue, int defaultValue)
        {
            if (!string.IsNullOrEmpty(objValue))
            {
                int rValue;
                if (int.TryParse(objValue, out rValue))
                {
                    return rValue;
                }
            }
            return defaultValue;
        }
        public static int IntParse(string objValue)
        {
            return IntParse(objValue, 0);
        }
        /// <summary>
        /// Parses the value's text rather than converting it, so a boxed 3.7 fails int.Parse and
        /// gives defaultValue instead of a truncated number.
        /// </summary>
        public static int IntParse(object objValue, int defaultValue)
        {
            int returnValue = defaultValue;
            if (objValue != null && objValue != DBNull.Value)
            {
                try
                {
                    returnValue = int.Parse(objValue.ToString());

                }
                catch
                {
                    returnValue = defaultValue;
                }

            }
            return returnValue;
        }
        public static int IntParse(object objValue)
        {
            return IntParse(objValue, 0);
        }

        public static DateTime DateTimeParse(object objValue, DateTime defaultValue)
        {
            DateTime returnValue = defaultValue;
            if (objValue != null && objValue != DBNull.Value)
            {
                try
                {
                    returnValue = DateTime.Parse(objValue .ToString());

                }
                catch
                {
                    returnValue = defaultValue;
                }
                
            }
            return returnValue;
        }
        /// <summary>
        /// DateTime.MinValue is the result for missing or unparseable input, so it doubles as a
        /// failure marker.
        /// </summary>
        public static DateTime DateTimeParse(object objValue)
        {

            return DateTimeParse(objValue, DateTime.MinValue);
        }
        /// <summary>
        /// DateTime.TryParse returns false for null text, so null also gives defaultValue.
        /// </summary>
        public static DateTime DateTimeParse(string  str, DateTime defaultValue)
        {
            DateTime result;
            if (!DateTime.TryParse(str, out result))
            {
                result = defaultValue;
            }
            return result;
        }

        public static string StringParse(object objValue, string defaultValue)
        {
            string returnValue = defaultValue;
            if (objValue != null && objValue != DBNull.Value)
            {
                // The catch covers ToString overrides that throw, which then give defaultValue.
                try
                {
                    returnValue = objValue.ToString();

                }
                catch
                {
                    returnValue = defaultValue;
                }

            }
            return returnValue;
        }
        public static string StringParse(object objValue)
        {
            return StringParse(objValue, string.Empty);
        }

        public static float  FloatParse(object objValue)
        {
            return FloatParse(objValue.ToString());
        }
        /// <summary>
        /// Any parse failure, including null text, is caught and gives 0, so 0 cannot be told apart
        /// from a failed parse.
        /// </summary>
        public static float FloatParse(string strValue)
        {
            try
            {
                return float.Parse(strValue);
            }
            catch
            {
                return 0;
            }
        }

        public static double DoubleParse(object objValue)
        {
            return DoubleParse(objValue.ToString());
        }
        /// <summary>
        /// Behaves like FloatParse: any failure from double.Parse gives 0.
        /// </summary>
        public static double DoubleParse(string strValue)
        {
            try
            {
                return double.Parse(strValue);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Guid.Empty stands both for missing input and, through the string overload, for text the
        /// Guid constructor rejects.
        /// </summary>
        public static Guid GuidParse(object objValue)
        {
            if (objValue == null || objValue == DBNull.Value)
                return Guid.Empty;
            else
                return GuidParse(objValue.ToString());
        }
        public static Guid GuidParse(string value)
        {
            try
            {
                return new Guid(value);
            }
            catch
            {
                
                return Guid.Empty;
            }
        }



       
        /// <summary>
        /// Convert.ChangeType needs an IConvertible value and a supported target type, so targets
        /// such as Guid or Nullable&lt;int&gt; throw and give defaultValue; "12" to int succeeds.
        /// </summary>
        public static T Parse<T>(object objValue, T defaultValue)
        {
            T returnValue = defaultValue;
            if (objValue != null && objValue != DBNull.Value)
            {
                try
                {
                    returnValue = (T)Convert.ChangeType(objValue, typeof(T));
                }
                catch
                {
                    returnValue = defaultValue;
                }
            }
            return returnValue;
        }
        public static T Parse<T>(object objValue)
        {
            return Parse(objValue, default(T));
        }

        /// <summary>
        /// The out value is set on every path. False is returned both for null or DBNull and for a
        /// failed conversion. ChangeType rounds numbers, so a boxed 3.7 to int gives true and 4,
        /// unlike IntParse.
        /// </summary>
        public static bool TryParse<T>(object objValue, T defaultValue , out T returnValue)
        {
            if (objValue != null && objValue != DBNull.Value)
            {
                try
                {
                    returnValue = (T)Convert.ChangeType(objValue, typeof(T));
                    return true;
                }
                catch
                {
                    returnValue = defaultValue;
                    return false;
                }
            }
            returnValue = defaultValue;
            return false;
        }

        public static bool TryParse<T>(object objValue, out T returnValue)
        {
            return TryParse(objValue, default(T), out returnValue);
        }

        /// <summary>
        /// Yields null for missing or unconvertible input; for example, "abc" gives null and "42"
        /// gives 42.
        /// </summary>
        public static int? NullableIntParse(object objValue)
        {
            int temp;
            if (!TryParse(objValue, out temp))
                return null;

            return temp;
        }
        public static long? NullableInt64Parse(object objValue)
        {
            long temp;
            if (!TryParse(objValue, out temp))
                return null;

            return temp;
        }
        public static uint? NullableUIntParse(object objValue)
        {
            uint temp;
            if (!TryParse(objValue, out temp))
                return null;

            return temp;
        }
        public static bool? NullableBooleanParse(object objValue)
        {
            bool result;
            if (!TryParse(objValue, out result))
                return null;
            return result;
        }

        public static DateTime? NullableDateTimeParse(object objValue)
        {
            DateTime result;
            if (!TryParse(objValue, out result))
                return null ;

            return result;
        }

        public static float? NullableFloatParse(object objValue)
        {
            float result;
            if (!TryParse(objValue, out result))
                return null;

            return result;
        }
        public static double? NullableDoubleParse(object objValue)
        {
            double result;
            if (!TryParse(objValue, out result))
                return null;

            return result;
        }

        /// <summary>
        /// Uses double.TryParse directly instead of ChangeType, so null or non-numeric text gives
        /// null.
        /// </summary>
        public static double? NullableDoubleParse(string text )
        {
            double result;
            if (!double.TryParse(text, out result))
                return null;

            return result;
        }
        public static decimal? NullableDecimalParse(object objValue)
        {
            decimal  result;
            if (!TryParse(objValue, out result))
                return null;

            return result;
        }

      

    }
}
