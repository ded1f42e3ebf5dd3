/*
 * Static facade over PlayerPrefs. It offers typed get and set pairs, booleans stored as int 1 or
 * 0, key deletion, and generic lists stored as Base64 text of BinaryFormatter output. Getters
 * without a default return PlayerPrefs' own default for a missing key: 0, 0f or an empty string.
 * None of the setters call PlayerPrefs.Save.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

namespace Tack
{
    /// <summary>
    /// セーブデータのラッパー
    /// iOSでPlayerPrefsだと消えてしまうため、現状はゲーム中データの保存はSaveManager、Configのデータの保存はPlayerPrefsを使用
    /// セーブデータはここで全てやるが、Config系はそのまま利用しても構わない
    /// </summary>
    public class SaveWrapper : MonoBehaviour
    {
        public static int getInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }
        public static int getInt(string key, int i)
        {
            return PlayerPrefs.GetInt(key, i);
        }
        public static float getFloat(string key)
        {
            return PlayerPrefs.GetFloat(key);
        }
        public static float getFloat(string key, float f)
        {
            return PlayerPrefs.GetFloat(key, f);
        }
        public static string getString(string key)
        {
            return PlayerPrefs.GetString(key);
        }
        public static string getString(string key, string s)
        {
            return PlayerPrefs.GetString(key, s);
        }
        /// <summary>
        /// Any positive stored int reads as true. A key written by setInt as 5 is true; 0, a
        /// negative value or a missing key is false.
        /// </summary>
        public static bool getBool(string key)
        {
            int i = PlayerPrefs.GetInt(key,0);
            if (i > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The default flag becomes 1 or 0 and matters only when the key is missing; a stored value
        /// always decides otherwise.
        /// </summary>
        public static bool getBool(string key, bool flag)
        {
            int d = 0;
            if (flag)
            {
                d = 1;
            }
            int i = PlayerPrefs.GetInt(key, d);
            if (i > 0)
            {
                return true;
            }
            return false;
        }
        public static void setInt(string key, int i)
        {
            PlayerPrefs.SetInt(key, i);
        }
        public static void setFloat(string key, float f)
        {
            PlayerPrefs.SetFloat(key, f);
        }
        public static void setString(string key, string s)
        {
            PlayerPrefs.SetString(key, s);
        }
        public static void setBool(string key, bool flag)
        {
            if (flag)
            {
                PlayerPrefs.SetInt(key, 1);
            }
            else
            {
                PlayerPrefs.SetInt(key, 0);
            }
        }
        public static void deleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }
        public static void deleteAll()
        {
            PlayerPrefs.DeleteAll();
        }
        /// <summary>
        /// A missing key yields a new empty list. An existing key is deserialized as List&lt;T&gt;,
        /// so T must match the type that setList wrote.
        /// </summary>
        public static List<T> getList<T>(string key)
        {
            List<T> list = new List<T>();
            if (PlayerPrefs.HasKey(key))
            {
                string src = PlayerPrefs.GetString(key);
                list = _deserialize<List<T>>(src);
            }
            return list;
        }
        /// <summary>
        /// BinaryFormatter throws on types not marked [Serializable], so T must be serializable.
        /// </summary>
        public static void setList<T>(string key, List<T> list)
        {
            string str = _serialize<List<T>>(list);
            PlayerPrefs.SetString(key, str);
        }
        private static string _serialize<T>(T o)
        {
            BinaryFormatter f = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            f.Serialize(ms, o);
            // Base64 turns the binary output into text that PlayerPrefs.SetString can store.
            return Convert.ToBase64String(ms.GetBuffer());
        }
        private static T _deserialize<T>(string s)
        {
            BinaryFormatter f = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(Convert.FromBase64String(s));
            // The cast throws InvalidCastException if the stored object is not a T.
            return (T)f.Deserialize(ms);
        }
    }
}
