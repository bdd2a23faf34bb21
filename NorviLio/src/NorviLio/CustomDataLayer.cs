/*
 * Renders XPO select statements as readable SQL text. When interception is on or a callback is
 * set, each batch of selects is formatted by the provider's SQL generator, stored in SQL and
 * passed to InterceptionQuery. BeginInterception and EndInterception toggle a flag that also
 * decides whether the database is queried. ToSql formats SQL supplied by the caller in the same
 * way and only hands it to the callback.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Helpers;
using DevExpress.Xpo.Metadata;
using System;
using System.Linq;
using System.Text;

namespace NorviLio
{
    public class CustomDataLayer : SimpleDataLayer
    {
        #region Properties
        /// <summary>
        /// Setting this callback alone turns on SQL rendering without stopping the query from
        /// running.
        /// </summary>
        public InterceptionQueryHandle InterceptionQuery { get; set; }

        /// <summary>
        /// Obtem o sql executado
        /// </summary>
        public string SQL { get; private set; }

        /// <summary>
        /// The flag belongs to the layer instance, so it affects every select through this layer
        /// until it is cleared.
        /// </summary>
        bool fIsInterception = false;
        #endregion

        #region Methods Core
        /// <summary>
        /// Inicia a interceptar SQL
        /// </summary>
        public void BeginInterception()
        {
            fIsInterception = true;
        }

        /// <summary>
        /// Finaliza a interceptar SQL
        /// </summary>
        public void EndInterception()
        {
            fIsInterception = false;
        }
        #endregion

        public CustomDataLayer(IDataStore provider) : base(provider)
        {
        }

        public CustomDataLayer(XPDictionary dictionary, IDataStore provider) : base(dictionary, provider)
        {
        }

        /// <summary>
        /// When neither the flag nor the callback is set, selects go straight to the base layer
        /// with no SQL generation.
        /// </summary>
        public override SelectedData SelectData(params SelectStatement[] selects)
        {
            //Intercepta o SQL
            if (this.fIsInterception == false && this.InterceptionQuery == null)
                return base.SelectData(selects);

            // Cleared first, so a provider without a formatter leaves an empty string instead of
            // the previous batch's SQL.
            this.SQL = String.Empty;
            // A DataStoreSerialized wrapper with a nested store is asked for its nested store's
            // formatter. Otherwise the provider itself is used, and null results if it does not
            // implement ISqlGeneratorFormatter.
            ISqlGeneratorFormatter formatter = !(this.ConnectionProvider is DataStoreSerialized) || ((DataStoreSerialized)this.ConnectionProvider).NestedDataStore == null ? this.ConnectionProvider as ISqlGeneratorFormatter : ((DataStoreSerialized)this.ConnectionProvider).NestedDataStore as ISqlGeneratorFormatter;

            if (formatter != null)
            {
                var _sb = new StringBuilder();
                _sb.AppendLine(String.Format("-- CurrentCulture : {0}", System.Threading.Thread.CurrentThread.CurrentCulture.ToString()));

                SelectSqlGenerator _sqlGenerator = new SelectSqlGenerator(formatter);
                foreach (SelectStatement ss in selects)
                {
                    Query q = _sqlGenerator.GenerateSql(ss);

                    _sb.AppendLine(q.Sql);

                    if (q.Parameters != null && q.ParametersNames != null) {
                        // Loops to the longer of the two lists and labels each gap. For example, 3
                        // values with 2 names prints the third value as having no defined name.
                        for (int i = q.Parameters.Count > q.ParametersNames.Count ? q.Parameters.Count : q.ParametersNames.Count, p = 0; p < i; p++)
                        {
                            _sb.AppendLine(string.Format("-- {0} : {1} [{2}]",
                                q.ParametersNames.Count > p ? q.ParametersNames[p] : "parâmetro não definido",
                                q.Parameters.Count > p ? q.Parameters[p].Value : "valor do parâmetro não definido",
                                q.Parameters.Count > p ? q.Parameters[p].Value?.GetType().ToString() : "não é possível definir o tipo"));
                        }
                    }
                }

                this.SQL = _sb.ToString();
                // The callback runs only when a formatter was found.
                this.InterceptionQuery?.Invoke(SQL);
            }

            // While intercepting, an empty result per select is returned and the database is never
            // queried; with only a callback, the query still runs.
            if (fIsInterception == true)
                return new SelectedData(selects.Select(s => new SelectStatementResult()).ToArray());
            else
                return base.SelectData(selects);
        }

        /// <summary>
        /// A null or empty query returns without invoking the callback. Parameters are listed only
        /// when both arrays are given.
        /// </summary>
        public void ToSql(string query, string[] pNames = null, object[] pValues = null)
        {
            if (string.IsNullOrEmpty(query))
                return;

            var _sb = new StringBuilder();
            _sb.AppendLine(String.Format("-- CurrentCulture : {0}", System.Threading.Thread.CurrentThread.CurrentCulture.ToString()));
            _sb.AppendLine(query);
            if (pValues != null && pNames != null)
            {
                for (int i = pValues.Count() > pNames.Count() ? pValues.Count() : pNames.Count(), p = 0; p < i; p++)
                {
                    _sb.AppendLine(string.Format("-- {0} : {1} [{2}]",
                        pNames.Count() > p ? pNames[p] : "parâmetro não definido",
                        pValues.Count() > p ? pValues[p] : "valor do parâmetro não definido",
                        pValues.Count() > p ? pValues[p]?.GetType().ToString() : "não é possível definir o tipo"));
                }
            }
            // Unlike SelectData, this leaves SQL unchanged, and the text only reaches the
            // callback.
            this.InterceptionQuery?.Invoke(_sb.ToString());
        }
    }
}
