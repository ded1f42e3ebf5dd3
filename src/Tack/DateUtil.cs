/*
 * Static time helpers: the local current time, a round trip between DateTime and the decimal
 * string of DateTime.ToBinary (which keeps the Kind), and elapsed seconds between two times.
 */
using UnityEngine;
using System;


namespace Tack
{
    public class DateUtil : MonoBehaviour
    {
        public static DateTime getNow()
        {
            return DateTime.Now;
        }
        public static DateTime parseFromBinaryStr(string s)
        {
            // Convert.ToInt64 throws FormatException on non-numeric text, and a null string
            // converts to 0, which FromBinary turns into DateTime.MinValue.
            return DateTime.FromBinary(Convert.ToInt64(s));
        }
        public static string toBinaryStr(DateTime d)
        {
            return d.ToBinary().ToString();
        }
        /// <summary>
        /// fromからの経過時間を秒数で返す
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        public static double getPassedTime(DateTime from)
        {
            return getPassedTime(from, DateTime.Now);
        }
        /// <summary>
        /// fromからtoまでの経過時間[秒数]を返す
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public static double getPassedTime(DateTime from, DateTime to)
        {
            // The result is negative when `to` is earlier than `from`, and it keeps fractional
            // seconds.
            TimeSpan span = to - from;
            return span.TotalSeconds;
        }
    }
}
