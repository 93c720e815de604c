// Stand-in for the host platform: the helpers its Core library adds to sequences and objects.
// They live in the root namespace, so every file under NationalInstruments reaches them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments
{
    public static class EnumerableExtensions
    {
        public static bool HasExactly<T>(this IEnumerable<T> source, int count) => source.Take(count + 1).Count() == count;

        public static bool HasFewerThan<T>(this IEnumerable<T> source, int count) => source.Take(count).Count() < count;

        /// <summary>Position of the first item equal to <paramref name="item"/>, or -1.</summary>
        public static int IndexOf<T>(this IEnumerable<T> source, T item)
        {
            var index = 0;
            foreach (var candidate in source)
            {
                if (EqualityComparer<T>.Default.Equals(candidate, item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>Runs the action over a copy of the sequence, so the action may change the source.</summary>
        public static void SafeForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source.ToList())
            {
                action(item);
            }
        }

        public static int GetRank(this Array array) => array.Rank;

        public static T AsType<T>(this object value) where T : class => value as T;
    }
}
