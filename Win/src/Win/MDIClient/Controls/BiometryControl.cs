/*
 * Lets the user manage, for the id read from WinAppContext.SelectedCondoId, connection rows
 * (database and API), plug-in rows that link a plug-in to a connection, the sync status of a
 * chosen plug-in, a Windows service per plug-in, and logs. LoadData fills the lookup sources and
 * both lists through API clients that share the authentication ticket. DBConfgClient holds
 * database and API rows together, and the two grids show filtered copies of it that share the row
 * objects. BiometryPluginCondo feeds the plug-in grid and both plug-in lookups. The info lookup
 * drives GetStatusSync, and the sync-service lookup drives ServiceNameCurrent and StatusService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Module.Common.NorviLio;
using WindowsServiceApp;
using NorviLio;
using Dashboard.Windows;

namespace Win.MDIClient.Controls
{
    public partial class BiometryControl : UserControl, IUserControl
    {
        private MainForm _parent;
        /// <summary>
        /// Read once at construction and used by every API call and save, so a later change of the
        /// selected id is not picked up, even by RefreshUserControl.
        /// </summary>
        private string _conId;
        /// <summary>
        /// Holds both database and API rows, told apart by Type. The grids get new lists from
        /// Where(...).ToList(), so edits in a grid change these same objects, but adding or
        /// removing rows must happen here and then be rebound.
        /// </summary>
        public List<BiometryDBConfgClient> DBConfgClient;
        /// <summary>
        /// Bound directly as the plug-in grid's DataSource and both lookups' DataSource, so Add or
        /// Remove on this list shows after RefreshDataSource without rebinding.
        /// </summary>
        public List<BiometryPluginCondo> BiometryPluginCondo;
        /// <summary>
        /// Last status record loaded by GetStatusSync for the plug-in chosen in lookupPluginCondo.
        /// btnForceSync_ClickAsync needs it and its BiometryDBConfgClient to be non-null.
        /// </summary>
        public BiometryCondo BiometryCondo;
        public List<Win.Common.ProviderType> ProviderTypes;
        public List<Win.Common.LogType> LogTypes;
        public List<BiometryPlugin> Plugins;
        /// <summary>
        /// Used by StatusService to load the status icon by the key that
        /// ProjectInstaller.StatusImageColor returns, so those keys must exist in this control's
        /// resources.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BiometryControl));
        /// <summary>
        /// Picks the 64-bit or 32-bit framework folder by Environment.Is64BitOperatingSystem.
        /// %windir% stays literal in the string, so it must be expanded before the path is used as
        /// a file path.
        /// </summary>
        private string _pathInstallutil = Environment.Is64BitOperatingSystem ?
                        @"%windir%\Microsoft.NET\Framework64\v4.0.30319\InstallUtil.exe" :
                        @"%windir%\Microsoft.NET\Framework\v4.0.30319\InstallUtil.exe";
        /// <summary>
        /// InitializeComponent must run first because LoadData writes to designer controls.
        /// LoadData is async void, so the constructor returns before the data arrives, and the
        /// control stays disabled until LoadData's awaits finish.
        /// </summary>
        public BiometryControl()
        {
            InitializeComponent();
            _parent = ParentForm as MainForm;
            _conId = Win.Common.WinAppContext.SelectedCondoId;
            LoadData();
        }
        /// <summary>
        /// The match compares BPC_ID with EditValue as a string. If no row matches, FirstOrDefault
        /// gives null and the property returns null, which string.IsNullOrEmpty treats the same as
        /// empty.
        /// </summary>
        protected string ServiceNameCurrent
        {
            get
            {
                // The service name is the plug-in's BPC_DESCRIPTION, so renaming a plug-in changes
                // which Windows service it installs, starts and stops. This is empty when the list
                // is not loaded, nothing is selected or the selected plug-in is not saved yet, and
                // every caller checks for that before use.
                return BiometryPluginCondo != null && lookupPluginCondoSyncService.ItemIndex > -1 ?
                                                    BiometryPluginCondo.FirstOrDefault(f => f.BPC_ID != null && f.BPC_ID == lookupPluginCondoSyncService.EditValue?.ToString())?.BPC_DESCRIPTION :
                                                    string.Empty;

            }
        }
        private void FetchProviders()
        {
            // The lookup's value member is Id, so a row's BCC_PROVIDER holds the provider Id.
            // SaveDBConfgClientAsync rejects a database row whose value is 0 or less.
            ProviderTypes = Win.Common.ProviderType.Get();
            repItemLkpBCC_PROVIDER.DataSource = ProviderTypes;
            repItemLkpBCC_PROVIDER.DisplayMember = "Name";
            repItemLkpBCC_PROVIDER.ValueMember = "Id";
        }
        /// <summary>
        /// Async void and not awaited by LoadData, so Plugins may still be null while the later
        /// load steps run. SaveBiometryPluginCondoAsync checks Plugins for null before reading it.
        /// </summary>
        private async void FetchPlugins()
        {
            ApiBiometryPlugin api = new ApiBiometryPlugin(Win.Common.WinAppContext.AuthenticationTicket);
            Plugins = await api.GetBiometryPluginAsync();
            // Keeps only plug-ins with BPN_TYPE of 19 or less, the same cut that
            // GetPluginCondoAsync applies, so the lookup and the grid cover the same types.
            if (Plugins != null)
                Plugins = Plugins.Where(p => p.BPN_TYPE <= 19).ToList();
            repLookUpPlugin.DataSource = Plugins;
            repLookUpPlugin.DisplayMember = "BPN_FACTORY_NAME";
            repLookUpPlugin.ValueMember = "BPN_ID";
        }
        private void FetchBLGTYPEs()
        {
            LogTypes = Win.Common.LogType.Get();
            repLookupBLG_TYPE.DataSource = LogTypes;
            repLookupBLG_TYPE.DisplayMember = "Name";
            repLookupBLG_TYPE.ValueMember = "Id";
        }

        /// <summary>
        /// Loads in order. Lookup sources come first so grid cells can show names. DB rows come
        /// before plug-ins because GetPluginCondoAsync calls FillLookupDBConfgClient, which binds
        /// DBConfgClient. Status comes last because it needs the selection that FillLookupPlugin
        /// may set.
        /// </summary>
        private async void LoadData()
        {
            // Disabled while loading. The finally re-enables the control even when an API call
            // throws, though the exception still leaves the method.
            this.Enabled = false;
            try
            {
                FetchProviders();
                FetchPlugins();
                FetchBLGTYPEs();
                await GetDBConfgClientAsync();
                await GetPluginCondoAsync();
                await GetStatusSync();
            }
            finally
            {
                this.Enabled = true;
            }
        }

        private async Task GetDBConfgClientAsync()
        {
            ApiDBConfgClient api = new ApiDBConfgClient(Win.Common.WinAppContext.AuthenticationTicket);
            DBConfgClient = await api.GetDBConfiClientAsync(_conId);
            // A null reply becomes an empty list so that later Where, Add and Count calls on it
            // work.
            if (DBConfgClient == null)
                DBConfgClient = new List<BiometryDBConfgClient>();
            // Each grid gets a fresh filtered list, so a row added through the grid's own list
            // would not reach DBConfgClient. New rows are added through btnNew_Click or
            // btnNewAPIConfgClient_Click instead.
            gcDataDBConfgClient.DataSource = DBConfgClient.Where(F => F.Type== ((int)EnumTypeBiometryPluginCondo.BD)).ToList();
            gcDataDBConfgClient.RefreshDataSource();
            gcDataAPIConfgClient.DataSource= DBConfgClient.Where(F => F.Type == ((int)EnumTypeBiometryPluginCondo.API)).ToList();
            gcDataAPIConfgClient.RefreshDataSource();
            viewDataDBConfgClient.RefreshData();
        }

        private async void btnSaveDBConfgClient_ClickAsync(object sender, EventArgs e)
        {
            // Disabled here and re-enabled in the finally block of SaveDBConfgClientAsync.
            Enabled = false;
            await SaveDBConfgClientAsync();
        }
        private async Task SaveDBConfgClientAsync()
        {
            // PostEditor commits any cell still being edited in either grid to the shared row
            // object before the loop reads the values.
            viewDataDBConfgClient.PostEditor();
            viewDataAPIConfigClient.PostEditor();
            ApiDBConfgClient api = new ApiDBConfgClient(Win.Common.WinAppContext.AuthenticationTicket);
            try
            {
                // Walks every row, database and API alike. Only database rows are validated. A row
                // that fails a check gets a message and is skipped while the others are still
                // posted. The final message is shown once the loop ends, whether or not rows were
                // skipped.
                for (int i = 0; i < DBConfgClient.Count; i++)
                {
                    BiometryDBConfgClient element = DBConfgClient[i];
                    if (element.Type == (int)EnumTypeBiometryPluginCondo.BD)
                    {
                        // A user name is needed unless Windows integrated security is on. For
                        // example, IsWindowsIntegratedSecurity false and BCC_USER "" shows the
                        // warning and leaves that row unposted.
                        if (!element.IsWindowsIntegratedSecurity && string.IsNullOrEmpty(element.BCC_USER))
                        {
                            MessageBox.Show($"Informe o nome do usuário de acesso ao banco de dados \"{element.BCC_DESCRIPTION}\"", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            continue;
                        }
                        if (element.BCC_PROVIDER <= 0)
                        {
                            MessageBox.Show($"Informe o Tipo de banco de dados para \"{element.BCC_DESCRIPTION}\"", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            continue;
                        }
                    }
                    // Ties each posted row to the current id before it is sent.
                    element.CON_ID = _conId;
                    // The server's reply replaces the element at the same index, so a new row gets
                    // its BCC_ID and is later treated as saved by the remove handlers.
                    element = await api.PostDBConfiClientAsync(element);
                    DBConfgClient[i] = element;
                }
                MessageBox.Show("Informações salvas com sucesso", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Action update = () =>
                {
                    Enabled = true;
                    // The saved rows replaced their objects in DBConfgClient; the grids are rebound
                    // so that later edits reach the rows that the next save posts.
                    gcDataDBConfgClient.DataSource = DBConfgClient.Where(F => F.Type == ((int)EnumTypeBiometryPluginCondo.BD)).ToList();
                    gcDataAPIConfgClient.DataSource = DBConfgClient.Where(F => F.Type == ((int)EnumTypeBiometryPluginCondo.API)).ToList();
                    viewDataDBConfgClient.RefreshData();
                    viewDataAPIConfigClient.RefreshData();
                    gcDataDBConfgClient.RefreshDataSource();
                    gcDataAPIConfgClient.RefreshDataSource();
                    // Rebinds the configuration lookup in the plug-in grid so it lists the rows
                    // that now have a BCC_ID.
                    FillLookupDBConfgClient();
                };
                // Invoke runs the rebinding on the control's UI thread.
                Invoke(update);
            }
        }

        /// <summary>
        /// Naming rule: if no row's description contains "(Padrão)", the new row gets "(Padrão)".
        /// Otherwise it gets "Configuração" plus the list count padded to three digits. For
        /// example, two rows, one named "(Padrão)", give "Configuração 002". API rows count too.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            if (DBConfgClient == null)
                throw new Exception("Não é possível criar novos registros");
            string description = $"Configuração";
            if (!DBConfgClient.Any(i => i.BCC_DESCRIPTION.Contains("(Padrão)")))
                description = $"(Padrão)";
            else if (DBConfgClient.Count >= 1)
                description = $"Configuração {(DBConfgClient.Count).ToString().PadLeft(3, '0')}";
            // The new row defaults to the MSSql provider and the BD type and has no BCC_ID, so it
            // stays local until a save posts it.
            DBConfgClient.Add(new BiometryDBConfgClient()
            {
                BCC_DESCRIPTION = description,
                BCC_PROVIDER = (int)Win.Common.ConnectionProviderType.MSSqlConnectionProvider,
                Type = (int)EnumTypeBiometryPluginCondo.BD
            });
            // A rebind is needed because the grid holds a filtered copy, not DBConfgClient itself.
            gcDataDBConfgClient.DataSource = DBConfgClient.Where(F => F.Type == ((int)EnumTypeBiometryPluginCondo.BD)).ToList();
            gcDataDBConfgClient.RefreshDataSource();
        }

        private async void btnRemove_ClickAsync(object sender, EventArgs e)
        {
            if (viewDataDBConfgClient.GetRow(viewDataDBConfgClient.FocusedRowHandle) is BiometryDBConfgClient item)
            {
                if (MessageBox.Show("Remover configuração selecionada?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Rows that were already saved are soft-deleted by posting them with Removed
                    // status. Unsaved rows have no BCC_ID and are only dropped locally.
                    if (!string.IsNullOrEmpty(item.BCC_ID))
                    {
                        item.Status = (int)Module.Common.Enum.EnumStatus.Removed;
                        ApiDBConfgClient api = new ApiDBConfgClient(Win.Common.WinAppContext.AuthenticationTicket);
                        await api.PostDBConfiClientAsync(item);
                        // DeleteRow drops the row from the grid's copy. The Remove call below
                        // drops it from the shared list, and that runs for saved and unsaved rows
                        // alike.
                        viewDataDBConfgClient.DeleteRow(viewDataDBConfgClient.FocusedRowHandle);
                    }
                    DBConfgClient.Remove(item);
                    gcDataDBConfgClient.DataSource = DBConfgClient.Where(F => F.Type == ((int)EnumTypeBiometryPluginCondo.BD)).ToList();
                    gcDataDBConfgClient.RefreshDataSource();
                    // Refreshes the configuration lookup so plug-in rows stop offering the removed
                    // row.
                    FillLookupDBConfgClient();
                }
            }
        }

        /// <summary>
        /// This handler and the click handlers below all route to OnRowClick, so the parameters
        /// button follows the focused plug-in row however focus moves.
        /// </summary>
        private void ViewDataPluginCondo_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            OnRowClick(sender, e.FocusedRowHandle);
        }

        private void ViewDataPluginCondo_Click(object sender, EventArgs e)
        {
            if (!(sender is GridView view))
                return;
            OnRowClick(sender, view.FocusedRowHandle);

        }

        private void ViewDataPluginCondo_RowClick(object sender, RowClickEventArgs e)
        {
            OnRowClick(sender, e.RowHandle);
        }

        private void ViewDataPluginCondo_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            OnRowClick(sender, e.RowHandle);
        }

        private void OnRowClick(object sender, int rowHandle)
        {

            // Negative handles, which the grid uses for "no row" and special rows, are ignored, so
            // nothing changes when focus leaves the data rows.
            if (!(sender is GridView view) || rowHandle < 0)
                return;

            var item = view.GetRow(rowHandle) as BiometryPluginCondo;
            // Publishes the focused plug-in's BPC_ID through WinAppContext for use outside this
            // control.
            Win.Common.WinAppContext.SelectedPluginCondo = item.BPC_ID;

            // Shows btnGeneralParameters only for the three plug-in types listed here and hides it
            // for any other BPN_TYPE.
            switch ((EnumBiometryPluginType)item.BPN_TYPE)
            {
                case (EnumBiometryPluginType.FaceControl):
                case (EnumBiometryPluginType.AccessBoard):
                case (EnumBiometryPluginType.NorviLioVIRDI):
                    btnGeneralParameters.Visible = true;
                    break;
                default:
                    btnGeneralParameters.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Runs when the info lookup's selection changes, including when FillLookupPlugin sets
        /// ItemIndex. It stores the selection, shows btnGeneralParameters02 for the same three
        /// types as OnRowClick, then reloads the status labels.
        /// </summary>
        private async void lookupPluginCondo_EditValueChanged(object sender, EventArgs e)
        {
            if (!(sender is LookUpEdit lookUpEdit))
                return;
            Win.Common.WinAppContext.SelectedPluginCondo = Convert.ToString(lookUpEdit.EditValue);
            var bioPluginCondo = BiometryPluginCondo.FirstOrDefault(f => f.BPC_ID == lookUpEdit.EditValue.ToString());
            switch ((EnumBiometryPluginType)bioPluginCondo.BPN_TYPE)
            {
                case (EnumBiometryPluginType.FaceControl):
                case (EnumBiometryPluginType.AccessBoard):
                case (EnumBiometryPluginType.NorviLioVIRDI):
                    btnGeneralParameters02.Visible = true;
                    break;
                default:
                    btnGeneralParameters02.Visible = false;
                    break;
            }
            await GetStatusSync();
        }
        private async void lookupPluginCondo_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Index 1 is the second button defined in the designer, the "Atualizar status" glyph.
            // Index 0 is the drop-down, which does not reload.
            if (e.Button.Index == 1)
                await GetStatusSync();
        }
        private async Task GetStatusSync()
        {
            // With nothing selected, the method returns and the labels keep their previous text.
            if (lookupPluginCondo.ItemIndex < 0)
                return;
            ApiBiometryCondo api = new ApiBiometryCondo(Win.Common.WinAppContext.AuthenticationTicket);
            this.BiometryCondo = await api.GetBiometryCondoAsync(_conId, this.lookupPluginCondo.EditValue.ToString());
            // Only a record with a BCD_ID updates the labels. A null or empty reply leaves them
            // unchanged, but BiometryCondo is still replaced by that reply.
            if (this.BiometryCondo != null && !string.IsNullOrEmpty(this.BiometryCondo.BCD_ID))
            {
                // A null BCD_LAST_DATE_SYNC shows "Nenhuma atualização realizada". Otherwise the
                // label shows the local long date, then " às ", then the local short time.
                this.lblLastDateSync.Text = BiometryCondo.BCD_LAST_DATE_SYNC == null ?
                                            "Nenhuma atualização realizada" :
                                           $"{BiometryCondo.BCD_LAST_DATE_SYNC.Value.ToLocalTime().ToLongDateString()} às {BiometryCondo.BCD_LAST_DATE_SYNC.Value.ToLocalTime().ToShortTimeString()}";
                // Only InProgress gets its own text. Every other status shows as waiting for new
                // data.
                switch (((EnumBiometryStatus)BiometryCondo.BCD_STATUS_SYNC))
                {
                    case EnumBiometryStatus.InProgress:
                        this.lblStatusSync.Text = "Em andamento";
                        break;
                    default:
                        this.lblStatusSync.Text = "Aguardando novos dados";
                        break;
                };
                // BCD_NEXT_DATE_SYNC is read without a null check. The label it fills is hidden in
                // the designer.
                this.lblNextDateSync.Text = $"{BiometryCondo.BCD_NEXT_DATE_SYNC.ToLocalTime().ToLongDateString()} às {BiometryCondo.BCD_NEXT_DATE_SYNC.ToLocalTime().ToShortTimeString()}";
            }
        }

        private async Task GetPluginCondoAsync()
        {
            ApiPluginCondo api = new ApiPluginCondo(Win.Common.WinAppContext.AuthenticationTicket);
            // A null reply becomes an empty list. Otherwise the list keeps only BPN_TYPE of 19 or
            // less, matching FetchPlugins.
            BiometryPluginCondo = await api.GetPluginCondoAsync(_conId);
            if (BiometryPluginCondo == null)
                BiometryPluginCondo = new List<BiometryPluginCondo>();
            else BiometryPluginCondo = BiometryPluginCondo.Where(b => b.BPN_TYPE <= 19).ToList();
            gcDataPluginCondo.DataSource = BiometryPluginCondo;
            gcDataPluginCondo.RefreshDataSource();
            viewDataPluginCondo.RefreshData();
            FillLookupPlugin();
            FillLookupDBConfgClient();
        }
        /// <summary>
        /// Binds the whole DBConfgClient, with both database and API rows, so a plug-in row can
        /// point to either kind. Rows not yet saved have no BCC_ID to select.
        /// </summary>
        private void FillLookupDBConfgClient()
        {
            repLookUpBCC_ID.DataSource = DBConfgClient;
            repLookUpBCC_ID.DisplayMember = "BCC_DESCRIPTION";
            repLookUpBCC_ID.ValueMember = "BCC_ID";
        }
        /// <summary>
        /// Both lookups share the same list instance, so any change to BiometryPluginCondo shows in
        /// each of them.
        /// </summary>
        private void FillLookupPlugin()
        {
            lookupPluginCondo.Properties.DataSource = BiometryPluginCondo;
            lookupPluginCondo.Properties.DisplayMember = "BPC_DESCRIPTION";
            lookupPluginCondo.Properties.ValueMember = "BPC_ID";
            lookupPluginCondo.Refresh();


            lookupPluginCondoSyncService.Properties.DataSource = BiometryPluginCondo;
            lookupPluginCondoSyncService.Properties.DisplayMember = "BPC_DESCRIPTION";
            lookupPluginCondoSyncService.Properties.ValueMember = "BPC_ID";
            lookupPluginCondoSyncService.Refresh();
            // With exactly one plug-in, the info lookup selects it. The change in EditValue fires
            // EditValueChanged, which loads its status. The sync-service lookup is never
            // auto-selected.
            if (BiometryPluginCondo.Count == 1)
            {
                lookupPluginCondo.ItemIndex = 0;
            }
        }

        /// <summary>
        /// Uses the same naming rule as btnNew_Click, with the prefix "Plug-in". For example, three
        /// rows, one named "(Padrão)", give "Plug-in 003".
        /// </summary>
        private void btnNewPluginCondo_Click(object sender, EventArgs e)
        {
            if (BiometryPluginCondo == null)
                throw new Exception("Não é possível criar novos registros");
            string description = $"Plug-in";
            if (!BiometryPluginCondo.Any(i => i.BPC_DESCRIPTION.Contains("(Padrão)")))
                description = $"(Padrão)";
            else if (BiometryPluginCondo.Count >= 1)
                description = $"Plug-in {(BiometryPluginCondo.Count).ToString().PadLeft(3, '0')}";
            // The new row has no BPC_ID, BPN_ID or BCC_ID, so a save rejects it until the user
            // picks a plug-in and a configuration. The grid is bound directly, so a refresh is
            // enough.
            BiometryPluginCondo.Add(new BiometryPluginCondo() { BPC_DESCRIPTION = description });
            gcDataPluginCondo.RefreshDataSource();
        }

        private async void btnRemovePluginCondo_Click(object sender, EventArgs e)
        {
            if (viewDataPluginCondo.GetRow(viewDataPluginCondo.FocusedRowHandle) is BiometryPluginCondo item)
            {
                if (MessageBox.Show("Remover plug-in selecionado?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // Undo mode uninstalls the Windows service named after the plug-in's
                        // description. Any error, such as no such service, is swallowed so the
                        // removal continues.
                        ProjectInstaller.Install(true, item.BPC_DESCRIPTION, string.Empty, string.Empty, new Dictionary<string, string>());
                    }
                    catch
                    {
                    }
                    if (!string.IsNullOrEmpty(item.BPC_ID))
                    {
                        item.Status = (int)Module.Common.Enum.EnumStatus.Removed;
                        ApiPluginCondo api = new ApiPluginCondo(Win.Common.WinAppContext.AuthenticationTicket);
                        await api.PostPluginCondoAsync(item);
                        viewDataPluginCondo.DeleteRow(viewDataPluginCondo.FocusedRowHandle);
                    }
                    BiometryPluginCondo.Remove(item);
                    gcDataPluginCondo.RefreshDataSource();
                    FillLookupPlugin();
                    // Re-evaluates the parameters button for whichever row now has focus.
                    OnRowClick(viewDataPluginCondo, viewDataPluginCondo.FocusedRowHandle);
                    // Refreshes the sync tab. When that lookup has no selection, this also shows
                    // the "Escolha uma configuração" warning.
                    StatusService();
                    MessageBox.Show("Informações removidas", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private async void btnSavePluginCondo_Click(object sender, EventArgs e)
        {
            // Disabled here and re-enabled by the Invoke in the finally block of
            // SaveBiometryPluginCondoAsync.
            Enabled = false;
            await SaveBiometryPluginCondoAsync();
        }
        /// <summary>
        /// Each row is checked in order: description present, description at most 75 characters,
        /// plug-in chosen, configuration chosen. The first failed check shows a message with the
        /// 1-based row number and skips the row. For example, an 80-character description on the
        /// third row gives "Registro da linha: 3".
        /// </summary>
        private async Task SaveBiometryPluginCondoAsync()
        {
            viewDataPluginCondo.PostEditor();
            ApiPluginCondo api = new ApiPluginCondo(Win.Common.WinAppContext.AuthenticationTicket);
            try
            {
                for (int i = 0; i < BiometryPluginCondo.Count; i++)
                {
                    BiometryPluginCondo element = BiometryPluginCondo[i];
                    if (string.IsNullOrEmpty(element.BPC_DESCRIPTION) || string.IsNullOrWhiteSpace(element.BPC_DESCRIPTION))
                    {
                        MessageBox.Show($"A descrição do plugin deve ser informado. Registro da linha: {i + 1}", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        continue;
                    }
                    if (element.BPC_DESCRIPTION.Length > 75)
                    {
                        MessageBox.Show($"A descrição deve ter no máximo 75 caracteres. Registro da linha: {i + 1}", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        continue;
                    }
                    if (string.IsNullOrEmpty(element.BPN_ID) || string.IsNullOrWhiteSpace(element.BPN_ID))
                    {
                        MessageBox.Show($"Informe o Plug-in para \"{element.BPC_DESCRIPTION}\"", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        continue;
                    }
                    if (string.IsNullOrEmpty(element.BCC_ID) || string.IsNullOrWhiteSpace(element.BCC_ID))
                    {
                        MessageBox.Show($"Informe a configuração para \"{element.BPC_DESCRIPTION}\"", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        continue;
                    }
                    element.CON_ID = _conId;
                    // The reply replaces the row at the same index, so a new row gains its BPC_ID.
                    element = await api.PostPluginCondoAsync(element);
                    if (Plugins != null && Plugins.Count > 0)
                        element.BPN_TYPE = Plugins.FirstOrDefault(f => f.BPN_ID == element.BPN_ID).BPN_TYPE;
                    BiometryPluginCondo[i] = element;
                    // One message is shown per saved row, so saving several rows shows several
                    // dialogs.
                    MessageBox.Show($"Informações salvas para \"{element.BPC_DESCRIPTION}\"", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            finally
            {
                Action update = () =>
                {
                    Enabled = true;
                    viewDataPluginCondo.RefreshData();
                    gcDataPluginCondo.RefreshDataSource();
                    OnRowClick(viewDataPluginCondo, viewDataPluginCondo.FocusedRowHandle);
                    // Rebinds both lookups so new BPC_IDs and changed descriptions appear in them.
                    FillLookupPlugin();
                };
                Invoke(update);
            }
        }

        /// <summary>
        /// Logs load only on this click. The designer sorts the grid by BLG_DATE, newest first.
        /// </summary>
        private async void btnRefreshLogs_Click(object sender, EventArgs e)
        {
            Win.Common.API.ApiBiometryLog api = new Win.Common.API.ApiBiometryLog(Win.Common.WinAppContext.AuthenticationTicket);
            var logs = await api.GetBiometryLogAsync(_conId);
            gcLogs.DataSource = logs;
            gcLogs.RefreshDataSource();
        }

        private void btnForceSync_ClickAsync(object sender, EventArgs e)
        {
            // Needs a plug-in in the info lookup and a status record that includes its connection
            // row. Without the status record, the method returns silently.
            if (lookupPluginCondo.ItemIndex < 0)
            {
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                lookupPluginCondo.Focus();
                return;
            }
            if (BiometryCondo == null || BiometryCondo.BiometryDBConfgClient == null)
                return;

            // Takes the service name from the chosen plug-in's description, the same mapping
            // ServiceNameCurrent uses, but for the info lookup.
            var serviceName = BiometryPluginCondo.FirstOrDefault(f => f.BPC_ID == this.lookupPluginCondo.EditValue.ToString()).BPC_DESCRIPTION;

            string[] serviceNames = new string[] { serviceName };
            ServiceCtrl ctrl = new ServiceCtrl(serviceNames);
            ctrl.LoadControllers(serviceNames, false);

        }

        private void chkLoginService_CheckedChanged(object sender, EventArgs e)
        {
            // The panel is hidden first, so a sender that is not a CheckEdit leaves it hidden.
            pnlLoginService.Visible = false;
            if (!(sender is CheckEdit option))
                return;
            pnlLoginService.Visible = option.Checked;
            // Unchecking clears both fields, so the installer receives empty credentials.
            if (!option.Checked)
            {
                this.txtLoginService.Text = string.Empty;
                this.txtPasswordService.Text = string.Empty;
            }
        }
        private void btnInstallService_Click(object sender, EventArgs e)
        {
            try
            {
                // A false return means no selection and a warning already shown, so no success
                // message appears. Exceptions become the error message below.
                if (InstallService(false))
                    MessageBox.Show("Serviço configurado com sucesso", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Falha ao instalar o serviço{Environment.NewLine}{ex.Message}", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void btnRemoveService_Click(object sender, EventArgs e)
        {
            try
            {
                // The same path as install, with undo set to true, which uninstalls the service
                // named by ServiceNameCurrent.
                if (InstallService(true))
                    MessageBox.Show("Serviço removido com sucesso", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Falha ao remover o serviço{Environment.NewLine}{ex.Message}", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void btnStopService_Click(object sender, EventArgs e)
        {
            StopService();
        }


        private void btnStartService_Click(object sender, EventArgs e)
        {
            StartService();
        }

        private void lookupPluginCondoSyncService_EditValueChanged(object sender, EventArgs e)
        {
            StatusService();
        }

        private void lookupPluginCondoSyncService_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Index == 1)
                StatusService();
        }

        private bool InstallService(bool undo)
        {
            try
            {
                // A missing selection shows a warning and returns false, so the caller shows no
                // success message.
                if (lookupPluginCondoSyncService.ItemIndex < 0)
                {
                    MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    lookupPluginCondoSyncService.Focus();
                    return false;
                }
                // UserName and Password stay empty in the dictionary, and the credentials are
                // passed as separate arguments. endpointUrl and hubUrl come from app settings and
                // are null if the key is absent. timeout and hourexecsync are passed as typed,
                // with defaults "60" and "00:00" from the designer.
                var parameters = new Dictionary<string, string>()
                    {
                        {"UserName", string.Empty},
                        {"Password", string.Empty},
                        {"ConId", _conId },
                        {"PluginCondo", lookupPluginCondoSyncService.EditValue.ToString()},
                        {"endpointUrl", System.Configuration.ConfigurationManager.AppSettings["endpointUrl"]},
                        {"hubUrl", System.Configuration.ConfigurationManager.AppSettings["hubUrl"]},
                        {"timeout", txtTimeout.Text },
                        {"hourexecsync", txtHour.Text }
                   };
                WindowsServiceApp.ProjectInstaller.Install(undo, this.ServiceNameCurrent, this.txtLoginService.Text, this.txtPasswordService.Text, parameters);
                // Refreshes the buttons and label so they match the new install state.
                StatusService();
                return true;
            }
            catch (Exception ex)
            {
                // Callers get an exception with the same message and inner exception. Both button
                // handlers show that message.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        private void StartService()
        {
            // A selection alone is not enough. An unsaved plug-in has no matching BPC_ID, so
            // ServiceNameCurrent is empty and the warning is shown.
            if (lookupPluginCondoSyncService.ItemIndex < 0 || string.IsNullOrEmpty(ServiceNameCurrent))
            {
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                lookupPluginCondoSyncService.Focus();
                return;
            }
            WindowsServiceApp.ProjectInstaller.Start(this.ServiceNameCurrent);
            StatusService();
        }
        private void StopService()
        {
            if (lookupPluginCondoSyncService.ItemIndex < 0 || string.IsNullOrEmpty(ServiceNameCurrent))
            {
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                lookupPluginCondoSyncService.Focus();
                return;
            }
            // StatusService afterwards updates which buttons are enabled and the status text.
            WindowsServiceApp.ProjectInstaller.Stop(this.ServiceNameCurrent);
            StatusService();
        }

        private void StatusService()
        {
            var serviceName = ServiceNameCurrent;
            // Unchecking fires CheckedChanged, which hides the login panel and clears the
            // credential fields each time the status is refreshed.
            this.chkLoginService.Checked = false;
            if (lookupPluginCondoSyncService.ItemIndex < 0 || string.IsNullOrEmpty(serviceName))
            {
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                lookupPluginCondoSyncService.Focus();
                this.lblStatusService.Text = string.Empty;
                return;
            }
            // Install is enabled only when ServiceStatus returns null for this name. The timeout
            // panel and the login check follow the same flag, so they are editable only before
            // installation.
            btnInstallService.Enabled = WindowsServiceApp.ProjectInstaller.ServiceStatus(serviceName) == null;
            this.pnlTimeout.Enabled = this.chkLoginService.Enabled = btnInstallService.Enabled;
            // Remove, Start and Stop are enabled by separate queries, so with an installed and
            // running service only Remove and Stop are enabled, if CanStop reports true.
            btnRemoveService.Enabled = WindowsServiceApp.ProjectInstaller.ServiceStatus(serviceName) != null;
            btnStartService.Enabled = WindowsServiceApp.ProjectInstaller.CanStart(serviceName);
            btnStopService.Enabled = WindowsServiceApp.ProjectInstaller.CanStop(serviceName);
            lblStatusService.Text = WindowsServiceApp.ProjectInstaller.Status(serviceName);
            // The icon comes from this control's resources under the key returned for the
            // service's state.
            lblStatusService.ImageOptions.Image = (System.Drawing.Image)resources.GetObject(WindowsServiceApp.ProjectInstaller.StatusImageColor(serviceName));
        }

        #region IUserControl implementation
        public void RefreshUserControl()
        {
            // Reloads everything with the same _conId captured at construction.
            LoadData();
        }

        public void ClosingUserControl()
        {
        }
        #endregion

        /// <summary>
        /// Opens the parameter dialog for the BPN_ID of the plug-in chosen in the info lookup.
        /// </summary>
        private void btnGeneralParameters02_Click(object sender, EventArgs e)
        {
            if (lookupPluginCondo.ItemIndex < 0)
            {
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                lookupPluginCondo.Focus();
                return;
            }
            var pluginByCondo = BiometryPluginCondo.FirstOrDefault(f => f.BPC_ID == lookupPluginCondo.EditValue.ToString());

            OpenAditionalParametersForm(pluginByCondo.BPN_ID);
        }

        private void btnGeneralParameters_Click(object sender, EventArgs e)
        {
            // Uses the focused plug-in grid row. With no focused data row, the method warns
            // instead.
            if (viewDataPluginCondo.FocusedRowHandle > -1)
            {
                if (viewDataPluginCondo.GetRow(viewDataPluginCondo.FocusedRowHandle) is BiometryPluginCondo item)
                    OpenAditionalParametersForm(item.BPN_ID);
            }
            else
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        private void OpenAditionalParametersForm(string bpnId)
        {
            // ShowDialog blocks until the user closes the form.
            AditionalParametersForm aditionalParametersForm = new AditionalParametersForm(bpnId);
            aditionalParametersForm.ShowDialog();
        }
        private void btnNewAPIConfgClient_Click(object sender, EventArgs e)
        {
            // The fixed description "(API Padrão) " does not contain "(Padrão)", because "
            // Padrão)" has no opening parenthesis before it, so these rows do not affect the
            // naming in btnNew_Click. The new row has no BCC_ID until a save posts it.
            DBConfgClient.Add(new BiometryDBConfgClient() { BCC_DESCRIPTION = "(API Padrão) ", Type = (int)EnumTypeBiometryPluginCondo.API });
            gcDataAPIConfgClient.DataSource = DBConfgClient.Where(F => F.Type == ((int)EnumTypeBiometryPluginCondo.API)).ToList();
            gcDataAPIConfgClient.RefreshDataSource();
        }

        private async void btnRemoveAPIConfgClient_ClickAsync(object sender, EventArgs e)
        {
            // Works on the focused row of the API grid only. The rebind afterwards is needed
            // because that grid holds a filtered copy of DBConfgClient.
            if (viewDataAPIConfigClient.GetRow(viewDataAPIConfigClient.FocusedRowHandle) is BiometryDBConfgClient item)
            {
                if (MessageBox.Show("Remover configuração selecionada?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Follows the same soft-delete rule as DB rows: saved rows are posted as
                    // Removed, and unsaved rows are only dropped locally.
                    if (!string.IsNullOrEmpty(item.BCC_ID))
                    {
                        item.Status = (int)Module.Common.Enum.EnumStatus.Removed;
                        ApiDBConfgClient api = new ApiDBConfgClient(Win.Common.WinAppContext.AuthenticationTicket);
                        await api.PostDBConfiClientAsync(item);
                        viewDataAPIConfigClient.DeleteRow(viewDataAPIConfigClient.FocusedRowHandle);
                    }
                    DBConfgClient.Remove(item);
                    gcDataAPIConfgClient.DataSource = DBConfgClient.Where(F => F.Type == ((int)EnumTypeBiometryPluginCondo.API)).ToList();
                    gcDataAPIConfgClient.RefreshDataSource();
                    FillLookupDBConfgClient();
                }
            }
        }
    }
}
