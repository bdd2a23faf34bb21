/*
 * Reflection helpers that compare two objects property by property. PublicInstancePropertiesEqual
 * walks the public, non-indexed instance properties of the static type T. It keeps only those
 * whose type IsSimpleType accepts and that are not named in ignore, using GetUnderlyingType for
 * each property's type. It reports equality when no pair of values differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Win.Common
{
    public static class CompareObjects
    {
        public static bool PublicInstancePropertiesEqual<T>(this T self, T to, params string[] ignore) where T : class
        {
            // When either side is null the reference check below decides: both null gives true,
            // one null gives false. Properties added by a derived runtime type are not compared,
            // because typeof(T) is used.
            if (self != null && to != null)
            {
                var type = typeof(T);
                var ignoreList = (ignore != null && ignore.Length > 0) ? new List<string>(ignore) : new List<string>();
                var unequalProperties =
                    from pi in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    where !ignoreList.Contains(pi.Name) && pi.GetUnderlyingType().IsSimpleType() && pi.GetIndexParameters().Length == 0
                    select new { pi, selfValue = type.GetProperty(pi.Name).GetValue(self, null) } into selfEntry
                    select new { selfEntry, toValue = type.GetProperty(selfEntry.pi.Name).GetValue(to, null) } into entry
                    where entry.selfEntry.selfValue != entry.toValue && (entry.selfEntry.selfValue == null || !entry.selfEntry.selfValue.Equals(entry.toValue))
                    select entry.selfEntry.selfValue;
                return !unequalProperties.Any();
            }
            return self == to;
        }
    }

    public static class TypeExtensions
    {
        public static bool IsSimpleType(this Type type)
        {
            // Value types, including enums and nullable structs, and string count as simple, so
            // properties of class or collection type are skipped here and by Utils.FillPropertes.
            return type.IsValueType || type.IsPrimitive ||
                   new[] { typeof(string), typeof(decimal), typeof(DateTime), typeof(DateTimeOffset), typeof(TimeSpan), typeof(Guid) }.Contains(type) ||
                   (Convert.GetTypeCode(type) != TypeCode.Object);
        }

        public static Type GetUnderlyingType(this MemberInfo member)
        {
            // Constructors, nested types and any other member kind throw ArgumentException.
            switch (member.MemberType)
            {
                case MemberTypes.Event:
                    return ((EventInfo)member).EventHandlerType;
                case MemberTypes.Field:
                    return ((FieldInfo)member).FieldType;
                case MemberTypes.Method:
                    return ((MethodInfo)member).ReturnType;
                case MemberTypes.Property:
                    return ((PropertyInfo)member).PropertyType;
                default:
                    throw new ArgumentException
                    (
                        "Input MemberInfo must be if type EventInfo, FieldInfo, MethodInfo, or PropertyInfo"
                    );
            }
        }
    }
}
