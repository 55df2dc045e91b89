/*
 * Declares a lazy Select extension in System.Linq, together with an ExtensionAttribute in
 * System.Runtime.CompilerServices for extension methods.
 */
using System.Collections.Generic;

namespace System.Linq
{
    public static class Enumerable
    {
        public static IEnumerable<TResult> Select<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
        {
            // The iterator is deferred: nothing runs until enumeration, and selector is called
            // once per item. A null source throws only when enumeration begins.
            foreach (TSource item in source)
            {
                yield return selector(item);
            }
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class ExtensionAttribute : Attribute
    {
    }
}
