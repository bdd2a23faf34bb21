/*
 * Common base for XPO persistent classes. It exposes the three XPObject constructors and save and
 * delete hooks that defer to the base. It also holds a private helper that walks reference
 * properties to find the aggregating owners of this object and raises a change notification on
 * each.
 */
using DevExpress.Xpo;

namespace NorviLio
{
    public abstract class BaseXPObject : XPObject
    {
        public BaseXPObject() : base() { }

        public BaseXPObject(Session session, DevExpress.Xpo.Metadata.XPClassInfo classInfo) : base(session, classInfo)
        {
        }

        public BaseXPObject(Session session) : base(session)
        {
        }

        protected override void OnSaving()
        {
            base.OnSaving();
        }

        protected override void OnDeleting()
        {
            base.OnDeleting();
        }

        /// <summary>
        /// Verifica e marca o objeto pai da referencia do objeto para que seja salvo também
        /// </summary>
        private void CheckAndMarkMaster()
        {
            foreach (DevExpress.Xpo.Metadata.XPMemberInfo m in this.ClassInfo.ObjectProperties)
            {
                // Only single-object association ends are checked, because the reference to an
                // owner is one object and never a collection.
                if (m.IsAssociation && !m.IsAssociationList)
                {
                    DevExpress.Xpo.Metadata.XPMemberInfo assocMemberInfo = m.GetAssociatedMember();
                    // IsAggregated on the opposite end marks the referenced object as the owner
                    // that aggregates this one.
                    if (assocMemberInfo.IsAggregated)
                    {
                        PersistentBase master = (PersistentBase)m.GetValue(this); //Master of me
                        if (master != null)
                        {
                            this.Session.TriggerObjectChanged(master, new ObjectChangeEventArgs(this.Session, master, ObjectChangeReason.Default));
                        }
                    }
                }
            }
        }
    }
}
