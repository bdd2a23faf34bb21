// Stand-in for the ORM library's persistent objects, collections and clone helper, as the
// project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// An object bound to a session. A new object is inserted on commit; one read from the database
    /// (or marked so with Session.MarkAsLoaded) is updated by its key.
    /// </summary>
    public abstract class PersistentBase
    {
        /// <summary>
        /// Imitates XPO persistent objects on top of Session. Constructing or changing a
        /// PersistentBase queues it in its session's pending list. The loaded flag tells
        /// Session.Write whether to UPDATE or INSERT, and loading keeps values set during a load
        /// from queuing the object again.
        /// </summary>
        internal Session session;
        internal bool loaded, loading;

        protected PersistentBase() : this(XpoDefault.Session) { }
        protected PersistentBase(Session session)
        {
            this.session = session;
            session?.Register(this);
        }
        protected PersistentBase(Session session, XPClassInfo classInfo) : this(session) { }

        public Session Session => session;
        public XPClassInfo ClassInfo => XPClassInfo.Of(GetType());

        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue))
                return false;
            propertyValueHolder = newValue;
            // Only the session registration happens here; no change notification such as OnChanged
            // or PropertyChanged is raised, unlike XPO's SetPropertyValue.
            if (!loading)
                session?.Register(this);
            return true;
        }

        /// <summary>Follows the member's PersistentAlias path, e.g. "Key.L_CID".</summary>
        protected object EvaluateAlias(string memberName)
        {
            var path = GetType().GetProperty(memberName)?.GetCustomAttribute<PersistentAliasAttribute>()?.AliasExpression
                ?? throw new ArgumentException("No alias: " + memberName);
            object value = this;
            foreach (var part in path.Split('.'))
                value = value?.GetType().GetProperty(part, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(value);
            return value;
        }

        protected internal virtual void OnSaving() { }
        protected virtual void OnDeleting() { }
    }

    public abstract class XPBaseObject : PersistentBase
    {
        protected XPBaseObject() { }
        protected XPBaseObject(Session session) : base(session) { }
        protected XPBaseObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }
    }

    public abstract class XPLiteObject : XPBaseObject
    {
        protected XPLiteObject() { }
        protected XPLiteObject(Session session) : base(session) { }
        protected XPLiteObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }
    }

    public abstract class XPObject : XPBaseObject
    {
        protected XPObject() { }
        protected XPObject(Session session) : base(session) { }
        protected XPObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }
    }

    /// <summary>Objects of one class held by a session.</summary>
    public class XPCollection : System.Collections.ObjectModel.Collection<object>
    {
        public XPCollection(Session session, XPClassInfo objectClassInfo, IEnumerable originalCollection)
            : base(originalCollection?.Cast<object>().ToList() ?? new List<object>())
        {
            Session = session;
            ObjectClassInfo = objectClassInfo;
        }

        public Session Session { get; }
        public XPClassInfo ObjectClassInfo { get; }
    }

    /// <summary>Reads every row of a class's table when enumerated.</summary>
    public class XPCursor : IEnumerable
    {
        readonly XPClassInfo classInfo;
        public XPCursor(Session session, XPClassInfo classInfo) { Session = session; this.classInfo = classInfo; }
        public Session Session { get; }
        public IEnumerator GetEnumerator() => Session.GetObjects(new[] { new ObjectsQuery(classInfo) })[0].GetEnumerator();
    }

    public abstract class XPQueryBase
    {
        protected XPQueryBase(Session session) { Session = session; }
        public Session Session { get; }
    }

    public class ObjectsQuery
    {
        public ObjectsQuery(XPClassInfo classInfo, int topSelectedRecords = 0) { ClassInfo = classInfo; TopSelectedRecords = topSelectedRecords; }
        public XPClassInfo ClassInfo { get; }
        public int TopSelectedRecords { get; }
    }

    public delegate void AsyncLoadObjectsCallback(ICollection[] result, Exception ex);

    public enum ObjectChangeReason { Default }

    public class ObjectChangeEventArgs : EventArgs
    {
        public ObjectChangeEventArgs(Session session, object theObject, ObjectChangeReason reason) { Session = session; Object = theObject; }
        public Session Session { get; }
        public object Object { get; }
    }

    public class ObjectManipulationEventArgs : EventArgs
    {
        public ObjectManipulationEventArgs(Session session, object theObject) { Session = session; Object = theObject; }
        public Session Session { get; }
        public object Object { get; }
    }
}

namespace DevExpress.Xpo.Helpers
{
    /// <summary>Copies an object's values, by property name, into a new object of the session.</summary>
    public class CloneHelper
    {
        readonly Session session;
        public CloneHelper(Session session) { this.session = session; }

        public T Clone<T>(object source) => (T)Clone(source, typeof(T), true);

        /// <summary>A copy of the same class; without copyReferences, members holding persistent objects stay empty.</summary>
        public object Clone(object source, bool copyReferences) => Clone(source, source.GetType(), copyReferences);

        object Clone(object source, Type type, bool copyReferences)
        {
            var target = typeof(PersistentBase).IsAssignableFrom(type) ? Activator.CreateInstance(type, session) : Activator.CreateInstance(type);
            var sourceProps = Session.Props(source.GetType()).ToLookup(p => p.Name);
            foreach (var p in Session.Settable(type))
            {
                var sp = sourceProps[p.Name].FirstOrDefault();
                if (sp == null || sp.GetMethod == null)
                    continue;
                var value = sp.GetValue(source);
                if (copyReferences || !(value is PersistentBase))
                    p.SetValue(target, Session.ConvertTo(value, p.PropertyType));
            }
            return target;
        }
    }
}
