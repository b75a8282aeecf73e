// Stand-ins of the two script runtime libraries that LoadMapPicFromServerScript calls (no registry
// serves them here): the concatenation and conversion of Boo's runtime services, and UnityScript's
// parseInt. Only the called members.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;

        /// <summary>The value converted to the type.</summary>
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (toType == typeof(string)) return value.ToString();
            return Convert.ChangeType(value, toType);
        }
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        /// <summary>The number in the text; 0 for an empty or unparsable text.</summary>
        public static int parseInt(string value) => int.TryParse(value, out int number) ? number : 0;
    }
}
