// Stand-in for the maker's Raltanex.Utils.ArrayTools, written for this program: the members it calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Raltanex.Utils
{
    public static class ArrayTools
    {
        public static string RemoveDiacritics(this string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        public static string LimitCharsRange(string value, char min, char max, char replacement)
        {
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] < min || chars[i] > max)
                    chars[i] = replacement;
            }
            return new string(chars);
        }

        public static T[] Shuffle<T>(Random rnd, T[] array)
        {
            Shuffle(rnd, (IList<T>)array);
            return array;
        }

        public static void Shuffle<T>(Random rnd, List<T> list)
        {
            Shuffle(rnd, (IList<T>)list);
        }

        private static void Shuffle<T>(Random rnd, IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = rnd.Next(i + 1);
                T tmp = list[i];
                list[i] = list[j];
                list[j] = tmp;
            }
        }
    }
}
