/*
 * Wraps Newtonsoft.Json so that serialization and parsing failures turn into fallback values
 * instead of exceptions.
 */
using Newtonsoft.Json;
using System;

namespace PTLSystems.Service.PublicF
{
    public class JsonHelper
    {
        #region JSON序列化
        /// <summary>
        /// 本框架新方法
        /// </summary>
        /// <param name="obj">JSON对象</param>
        /// <returns></returns>
        public static string SerializeObject(object obj)
        {
            try
            {
                return JsonConvert.SerializeObject(obj);
            }
            catch (Exception)
            {
                // An object that cannot be serialized, such as one that refers back to itself,
                // yields an empty string.
                return string.Empty;
            }
        }
        #endregion

        #region JSON反序列化
        /// <summary>
        /// JSON反序列化
        /// </summary>
        /// <typeparam name="T">json模式</typeparam>
        /// <param name="str">待解析的字符串</param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string str) where T : new()
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(str);
            }
            catch (Exception)
            {
                // Invalid JSON yields a fresh T from its parameterless constructor, which looks
                // the same as a successful parse of an empty object.
                return new T();
            }
        }

        /// <summary>
        /// JSON反序列化,[新方法 标准用法]
        /// </summary>
        /// <param name="str">待解析的字符串</param>
        /// <returns></returns>
        public static object DeserializeObject(string str)
        {
            try
            {
                return JsonConvert.DeserializeObject(str);
            }
            catch (Exception)
            {
                // On invalid JSON the caller receives a plain object instead of the JObject,
                // JArray or value that is normally returned.
                return new object();
            }
        }
        #endregion
    }
}
