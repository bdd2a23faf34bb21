// Stand-in for the ORM library's attributes, metadata and persistent base classes, as the
// project calls them. Rows live in MariaDB (see SqlStore.cs).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class KeyAttribute : Attribute
    {
        public KeyAttribute() { }
        public KeyAttribute(bool autoGenerate) { AutoGenerate = autoGenerate; }
        public bool AutoGenerate { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class SizeAttribute : Attribute
    {
        public SizeAttribute(int size) { Size = size; }
        public int Size { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NullableAttribute : Attribute
    {
        public NullableAttribute(bool isNullable) { IsNullable = isNullable; }
        public bool IsNullable { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
    public sealed class NonPersistentAttribute : Attribute { }

    /// <summary>On a class: the table name; on a member: the column name (or persisted although read-only).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
    public sealed class PersistentAttribute : Attribute
    {
        public PersistentAttribute() { }
        public PersistentAttribute(string mapTo) { MapTo = mapTo; }
        public string MapTo { get; }
    }

    /// <summary>A read-only member whose value is a path over other members, such as "Key.L_CID".</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PersistentAliasAttribute : Attribute
    {
        public PersistentAliasAttribute(string aliasExpression) { AliasExpression = aliasExpression; }
        public string AliasExpression { get; }
    }

    public enum LockingOption { None, Optimistic }
}

namespace DevExpress.Xpo.Metadata
{
    /// <summary>The set of classes whose tables this layer knows (collected or created).</summary>
    public abstract class XPDictionary
    {
        readonly HashSet<Type> types = new HashSet<Type>();

        public XPClassInfo[] CollectClassInfos(params Type[] classes)
        {
            lock (types) types.UnionWith(classes);
            return classes.Select(XPClassInfo.Of).ToArray();
        }

        /// <summary>The class info of an object (or a Type) once collected here; null before that.</summary>
        public XPClassInfo GetClassInfo(object theObject)
        {
            // A type not yet passed to CollectClassInfos gives null in this stub. The real
            // dictionary's GetClassInfo creates and registers the class info on demand.
            var t = theObject as Type ?? theObject.GetType();
            lock (types) return types.Contains(t) ? XPClassInfo.Of(t) : null;
        }
    }

    public class ReflectionDictionary : XPDictionary { }

    public class XPClassInfo
    {
        static readonly ConcurrentDictionary<Type, XPClassInfo> cache = new ConcurrentDictionary<Type, XPClassInfo>();
        internal static XPClassInfo Of(Type t) => cache.GetOrAdd(t, x => new XPClassInfo(x));

        XPClassInfo(Type t)
        {
            ClassType = t;
            TableName = t.GetCustomAttribute<PersistentAttribute>(false)?.MapTo ?? t.Name;
            IsPersistent = typeof(PersistentBase).IsAssignableFrom(t) && !t.IsDefined(typeof(NonPersistentAttribute), false);
            var members = new List<XPMemberInfo>();
            foreach (var p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (p.GetIndexParameters().Length > 0 || p.DeclaringType.Assembly == typeof(XPClassInfo).Assembly
                    || p.IsDefined(typeof(NonPersistentAttribute)) || p.IsDefined(typeof(PersistentAliasAttribute))
                    || !(p.CanWrite || p.IsDefined(typeof(PersistentAttribute))))
                    continue;
                bool key = p.IsDefined(typeof(KeyAttribute));
                var pt = p.PropertyType;
                if (pt.IsValueType && !pt.IsPrimitive && !pt.IsEnum && Nullable.GetUnderlyingType(pt) == null && pt.Namespace != "System")
                    members.AddRange(pt.GetProperties().Where(s => s.CanWrite).Select(s => new XPMemberInfo(s, p, key)));
                else
                    members.Add(new XPMemberInfo(p, null, key));
            }
            Members = members.ToArray();
            KeyMembers = Members.Where(m => m.IsKey).ToArray();
        }

        public Type ClassType { get; }
        public string TableName { get; }
        public bool IsPersistent { get; }
        internal XPMemberInfo[] Members { get; }
        internal XPMemberInfo[] KeyMembers { get; }

        /// <summary>Members that refer to other persistent objects.</summary>
        public IEnumerable<XPMemberInfo> ObjectProperties => Members.Where(m => typeof(PersistentBase).IsAssignableFrom(m.MemberType));
    }

    /// <summary>A persistent member; members of a struct key are flattened, each with its own column.</summary>
    public class XPMemberInfo
    {
        readonly PropertyInfo prop, owner;

        internal XPMemberInfo(PropertyInfo prop, PropertyInfo owner, bool isKey)
        {
            this.prop = prop;
            this.owner = owner;
            IsKey = isKey;
            var key = (owner ?? prop).GetCustomAttribute<KeyAttribute>();
            IsAutoGenerate = owner == null && key != null && key.AutoGenerate;
            MappingField = prop.GetCustomAttribute<PersistentAttribute>()?.MapTo ?? prop.Name;
            Size = prop.GetCustomAttribute<SizeAttribute>()?.Size ?? 100;
            AllowNull = !isKey && (prop.GetCustomAttribute<NullableAttribute>()?.IsNullable ?? true);
        }

        public string Name => owner == null ? prop.Name : owner.Name + "." + prop.Name;
        public string MappingField { get; }
        public Type MemberType => prop.PropertyType;
        public bool IsKey { get; }
        public bool IsAutoGenerate { get; }
        internal int Size { get; }
        internal bool AllowNull { get; }

        // The stand-in has no association attribute, so no member takes part in one.
        public bool IsAssociation => false;
        public bool IsAssociationList => false;
        public bool IsAggregated => false;
        public XPMemberInfo GetAssociatedMember() => null;

        public object GetValue(object theObject) => prop.GetValue(owner == null ? theObject : owner.GetValue(theObject));

        public void SetValue(object theObject, object value)
        {
            value = Session.ConvertTo(value, prop.PropertyType);
            if (owner == null) { prop.SetValue(theObject, value); return; }
            var holder = owner.GetValue(theObject);
            prop.SetValue(holder, value);
            owner.SetValue(theObject, holder);
        }
    }
}
