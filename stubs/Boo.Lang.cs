// Stand-in for the UnityScript runtime (Boo.Lang): only the helpers that the
// decompiled scripts call. No registry serves it.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string a, string b) { return a + b; }

        public static bool EqualityOperator(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
                return Convert.ToDouble(a) == Convert.ToDouble(b);
            return a.Equals(b);
        }

        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType);
        }
    }
}
