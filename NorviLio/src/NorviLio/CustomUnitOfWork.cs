using DevExpress.Xpo;
using DevExpress.Xpo.Helpers;
using DevExpress.Xpo.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace NorviLio
{
    /// <summary>
    /// Unit of work that carries a clone helper, so detached objects can be copied into this
    /// session.
    /// </summary>
    public class CustomUnitOfWork : UnitOfWork
    {
        /// <summary>
        /// Set once in every constructor and bound to this session.
        /// </summary>
        public CloneHelper CloneHelper { get; private set; }

        public CustomUnitOfWork() : base()
        {
            // Each constructor calls InitData, so CloneHelper is never null after construction.
            this.InitData();
        }

        public CustomUnitOfWork(IContainer container) : base(container)
        {
            this.InitData();
        }

        public CustomUnitOfWork(XPDictionary dictionary) : base(dictionary)
        {
            this.InitData();
        }

        public CustomUnitOfWork(IDataLayer layer, params IDisposable[] disposeOnDisconnect) : base(layer, disposeOnDisconnect)
        {
            this.InitData();
        }
        public CustomUnitOfWork(IObjectLayer layer, params IDisposable[] disposeOnDisconnect) : base(layer, disposeOnDisconnect)
        {
            this.InitData();
        }

        private void InitData()
        {
            // The helper is bound to this session, so clones are created in it.
            this.CloneHelper = new CloneHelper(this);
        }

        public override System.Collections.ICollection[] GetObjects(ObjectsQuery[] queries)
        {
            return base.GetObjects(queries);
        }

        public override object GetObjectsAsync(ObjectsQuery[] queries, AsyncLoadObjectsCallback callback)
        {
            return base.GetObjectsAsync(queries, callback);
        }

        protected override void OnObjectLoading(ObjectManipulationEventArgs e)
        {
            base.OnObjectLoading(e);
        }

        protected override void OnBeforeConnect()
        {
            base.OnBeforeConnect();
        }

        /// <summary>
        /// Clona o objeto
        /// </summary>
        /// <param name="sourceData">Objeto de origem</param>
        /// <returns>Retorna o objeto clonado</returns>
        public T Clone<T>(object sourceData)
        {
            return this.CloneHelper.Clone<T>(sourceData);
        }

        /// <summary>
        /// Clona o objeto
        /// </summary>
        /// <param name="sourceData">Objeto de origem</param>
        /// <returns>Retorna o objeto clonado</returns>
        public object Clone(object sourceData)
        {
            // False is passed to the helper's second parameter; the generic overload relies on the
            // helper's default instead.
            return this.CloneHelper.Clone(sourceData, false);
        }

        /// <summary>
        /// Converte o objetos desanexados em persistentes. Esta ação permite que os objetos sejam navegáveis e possa ter relações.
        /// </summary>
        /// <typeparam name="TResult">Tipo de resultado dos objetos de saída</typeparam>
        /// <param name="source">Objetos origem não persistentes</param>
        /// <param name="reloadChangedObjects">Se o parametro é true os objetos alterados serão descartados ao final do procedimento. Geralmente os objetos são clonados.</param>
        /// <returns></returns>
        public XPCollection ToPersistent<TResult>(System.Collections.IEnumerable source, bool reloadChangedObjects = true) where TResult : XPBaseObject
        {
            // The class info must come from this session's dictionary so the collection can hold
            // the clones.
            var _classInfo = this.GetClassInfo<TResult>();
            // Each source item is cloned into this session, and items of any type are accepted; an
            // empty source gives an empty collection.
            var _items = source.OfType<object>().ToList().ConvertAll(c => this.Clone<TResult>(c));
            // Built from the cloned list, so the collection keeps the clones even if changes are
            // dropped later.
            var _result = new XPCollection(this, _classInfo, _items);

            // Dropping changes discards every pending change in this unit of work, not only the
            // clones made here.
            if (reloadChangedObjects)
                this.DropChanges();

            return _result;
        }
    }
}
