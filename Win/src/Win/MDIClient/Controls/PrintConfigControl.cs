/*
 * Lets a user maintain the printer setups of the selected condo, run one Windows service per
 * setup, and read execution logs. The constructor and RefreshUserControl both go through InitData,
 * which loads the log types, the printer plugins (BPN_TYPE 100–129) and the label types (130–199)
 * into the grid lookups, then loads the condo's setups. The list in BiometryPluginCondo is the
 * data source of both the grid and the service lookup, so new, saved and removed rows show in
 * both. The service tab acts on the setup picked in that lookup, and each install, remove, start
 * or stop ends in StatusService, which re-enables the buttons and redraws the status label. Logs
 * are fetched only when their refresh button is pressed.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Win.Common;
using Dashboard.Windows;
using System.ComponentModel;
using System.Drawing;
using WindowsServiceApp;
using System.Configuration;

namespace Win.MDIClient.Controls
{
    public partial class PrintConfigControl : UserControl, IUserControl
    {
        /// <summary>
        /// Setups of the selected condo, edited in place by the grid. Save replaces entries by
        /// index and remove deletes them. GetPluginCondoAsync replaces the whole list, which drops
        /// any unsaved rows.
        /// </summary>
        protected List<Module.Common.NorviLio.BiometryPluginCondo> BiometryPluginCondo;

        /// <summary>
        /// Printer plugins, the ones with BPN_TYPE from 100 to 129 inclusive, bound to the printer
        /// column's lookup by BPN_ID.
        /// </summary>
        protected List<Module.Common.NorviLio.BiometryPlugin> Plugins;

        /// <summary>
        /// Paper or label types, the plugins with BPN_TYPE from 130 to 199 inclusive, bound to the
        /// BPN_ID_AUX column's lookup.
        /// </summary>
        protected List<Module.Common.NorviLio.BiometryPlugin> TypeLabels;

        /// <summary>
        /// Maps the numeric BLG_TYPE of each log row to the name shown in the logs grid, through Id
        /// and Name.
        /// </summary>
        public List<LogType> LogTypes;

        /// <summary>
        /// Source of the image on the status label. StatusService looks up the resource key
        /// returned by ProjectInstaller.StatusImageColor in the resources of BiometryControl.
        /// </summary>
        private ComponentResourceManager resources = new ComponentResourceManager(typeof(BiometryControl));

        protected string ServiceNameCurrent
        {
            get
            {
                // The Windows service name is the BPC_DESCRIPTION of the selected setup, so
                // renaming a setup changes which service the buttons act on. It is empty when no
                // list is loaded, nothing is selected or the selected setup is not saved yet.
                return BiometryPluginCondo != null && lookupPluginCondoSyncService.ItemIndex > -1 ?
                    BiometryPluginCondo.FirstOrDefault(f => f.BPC_ID != null && f.BPC_ID == lookupPluginCondoSyncService.EditValue?.ToString())?.BPC_DESCRIPTION : string.Empty;
            }
        }

        public PrintConfigControl()
        {
            InitializeComponent();
            // InitData is async void, so the constructor returns before any data arrives and the
            // grids start out empty.
            InitData();
        }

        public void ClosingUserControl()
        {
        }

        public void RefreshUserControl()
        {
            // Reloads every list from the API. Rows added but not yet saved are lost.
            InitData();
        }

        private async void InitData()
        {
            // The local test button is shown only while a debugger is attached.
            simpleButton1.Visible = System.Diagnostics.Debugger.IsAttached;
            // FetchPlugins and FetchTypeLabels are async void and are not awaited, so their
            // lookups may be filled before or after the grid rows. Only GetPluginCondoAsync is
            // awaited.
            FetchPlugins();
            FetchTypeLabels();
            FetchBLGTYPEs();
            await GetPluginCondoAsync();
        }

        private void FetchBLGTYPEs()
        {
            // Synchronous, so log types are bound before any log is loaded.
            LogTypes = LogType.Get();
            this.repLookupBLG_TYPE.DataSource = LogTypes;
            this.repLookupBLG_TYPE.DisplayMember = "Name";
            this.repLookupBLG_TYPE.ValueMember = "Id";

        }

        private async void FetchPlugins()
        {
            var api = new NorviLio.ApiBiometryPlugin(WinAppContext.AuthenticationTicket);
            Plugins = await api.GetBiometryPluginAsync();
            // A null response skips the filter and leaves the lookup without data. For example,
            // types 100 and 129 are kept and 130 is dropped.
            if (Plugins != null)
                Plugins = Plugins.Where(p => p.BPN_TYPE >= 100 && p.BPN_TYPE <= 129).ToList();
            this.repLookUpPlugin.DataSource = Plugins;
            this.repLookUpPlugin.DisplayMember = "BPN_FACTORY_NAME";
            this.repLookUpPlugin.ValueMember = "BPN_ID";
        }

        private async void FetchTypeLabels()
        {
            var api = new NorviLio.ApiBiometryPlugin(WinAppContext.AuthenticationTicket);
            TypeLabels = await api.GetBiometryPluginAsync();
            // The same API call as FetchPlugins, kept to the upper range. For example, 130 and 199
            // are kept and 129 is dropped.
            if (TypeLabels != null)
                TypeLabels = TypeLabels.Where(p => p.BPN_TYPE >= 130 && p.BPN_TYPE <= 199).ToList();
            this.repLookUpBPN_ID_AUX.DataSource = TypeLabels;
            this.repLookUpBPN_ID_AUX.DisplayMember = "BPN_FACTORY_NAME";
            this.repLookUpBPN_ID_AUX.ValueMember = "BPN_ID";
        }

        private async Task GetPluginCondoAsync()
        {
            var api = new NorviLio.ApiPluginCondo(WinAppContext.AuthenticationTicket);
            BiometryPluginCondo = await api.GetPluginCondoAsync(WinAppContext.SelectedCondoId);

            // A null response becomes an empty list, so adding rows and the Count checks in
            // FillLookupPlugin keep working.
            if (BiometryPluginCondo == null)
                BiometryPluginCondo = new List<Module.Common.NorviLio.BiometryPluginCondo>();
            else BiometryPluginCondo = BiometryPluginCondo.Where(b => b.BPN_TYPE >= 100 && b.BPN_TYPE <= 129).ToList();

            gcDataPluginCondo.DataSource = BiometryPluginCondo;

            // Both refreshes are needed because the grid keeps its own view of the list and would
            // not otherwise see a replaced list.
            gcDataPluginCondo.RefreshDataSource();
            viewDataPluginCondo.RefreshData();

            FillLookupPlugin();
        }

        private void FillLookupPlugin()
        {
            lookupPluginCondoSyncService.Properties.DataSource = BiometryPluginCondo;

            lookupPluginCondoSyncService.Properties.DisplayMember = "BPC_DESCRIPTION";
            lookupPluginCondoSyncService.Properties.ValueMember = "BPC_ID";

            lookupPluginCondoSyncService.Refresh();

            // When exactly one setup exists, it is selected automatically. That raises
            // EditValueChanged and so StatusService. With zero or several setups, the user has to
            // choose.
            if (BiometryPluginCondo.Count == 1)
            {
                lookupPluginCondoSyncService.ItemIndex = 0;
            }
        }

        private void btnNewPluginCondo_Click(object sender, EventArgs e)
        {
            if (BiometryPluginCondo == null)
                throw new Exception("Não é possível criar novos registros");
            // The first row added to an empty list gets BPC_DEFAULT "Y" and later rows get "N".
            // For example, with 0 rows the new row is "Y", and with 2 rows it is "N". New rows
            // have no BPC_ID until they are saved.
            BiometryPluginCondo.Add(new Module.Common.NorviLio.BiometryPluginCondo { BPC_DEFAULT = BiometryPluginCondo.Count == 0 ? "Y" : "N" });
            this.gcDataPluginCondo.RefreshDataSource();
        }

        private async void btnRemovePluginCondo_Click(object sender, EventArgs e)
        {
            // With no focused row, GetRow yields null and the click does nothing.
            var item = viewDataPluginCondo.GetRow(viewDataPluginCondo.FocusedRowHandle) as Module.Common.NorviLio.BiometryPluginCondo;
            if (item != null)
            {

                if (MessageBox.Show("Remover impressora selecionada?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // Uninstalls the Windows service named after the row's description (undo
                        // is true), with empty credentials. Any exception is ignored, so the
                        // record is removed whether or not a service existed.
                        WindowsServiceApp.ProjectInstaller.Install(true, item.BPC_DESCRIPTION, string.Empty, string.Empty, new Dictionary<string, string>());
                    }
                    catch { }

                    // Only rows that have been saved carry a BPC_ID. Those are posted back with
                    // Removed status. Unsaved rows are only dropped from the local list.
                    if (!string.IsNullOrEmpty(item.BPC_ID))
                    {
                        item.Status = (int)Module.Common.Enum.EnumStatus.Removed;

                        var api = new NorviLio.ApiPluginCondo(WinAppContext.AuthenticationTicket);
                        await api.PostPluginCondoAsync(item);

                        viewDataPluginCondo.DeleteRow(viewDataPluginCondo.FocusedRowHandle);

                    }

                    BiometryPluginCondo.Remove(item);
                    this.gcDataPluginCondo.RefreshDataSource();
                    MessageBox.Show("Informações removidas", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Rebinds the service lookup so the removed setup is no longer offered.
                    FillLookupPlugin();
                }

            }
        }

        private async void btnSavePluginCondo_Click(object sender, EventArgs e)
        {
            // The whole control stays disabled until the finally block in
            // SaveBiometryPluginCondoAsync runs.
            this.Enabled = false;
            await SaveBiometryPluginCondoAsync();
        }

        private async Task SaveBiometryPluginCondoAsync()
        {
            // Commits the cell still being edited to its row object; otherwise that last typed
            // value would not be validated or posted.
            viewDataPluginCondo.PostEditor();
            var api = new NorviLio.ApiPluginCondo(WinAppContext.AuthenticationTicket);
            try
            {
                // Each invalid row shows its own message and is skipped, while the other rows are
                // still posted. For example, if row 2 has a blank description, the message names
                // "linha: 2" and rows 1 and 3 are saved.
                for (int i = 0; i < BiometryPluginCondo.Count; i++)
                {
                    var item = BiometryPluginCondo[i];

                    if (string.IsNullOrEmpty(item.BPC_DESCRIPTION) || string.IsNullOrWhiteSpace(item.BPC_DESCRIPTION))
                    {
                        MessageBox.Show($"Informe uma descrição para o registro da linha: {i + 1}", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        continue;
                    }
                    // Descriptions longer than 500 characters are rejected. Since the description
                    // is also the service name, it is the text the service tab uses.
                    if (item.BPC_DESCRIPTION.Length > 500)
                    {
                        MessageBox.Show($"A descrição deve ter no máximo 500 caracteres. Registro da linha: {i + 1}", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        continue;
                    }
                    if (string.IsNullOrEmpty(item.BPN_ID) || string.IsNullOrWhiteSpace(item.BPN_ID))
                    {
                        MessageBox.Show($"Informe a impressora para \"{item.BPC_DESCRIPTION}\"", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        continue;
                    }

                    item.CON_ID = WinAppContext.SelectedCondoId;
                    // BPN_TYPE is forced to PrinterBrother (100) so the saved record falls inside the 100–129
                    // filter when the list is reloaded.
                    item.BPN_TYPE = (int)Module.Common.NorviLio.EnumBiometryPluginType.PrinterBrother;
                    // The object returned by the API replaces the row at the same index, so later
                    // saves, removal and the service lookup use the server's copy.
                    item = await api.PostPluginCondoAsync(item);
                    
                    BiometryPluginCondo[i] = item;
                }
            }
            finally
            {
                // Runs even when a post throws, so the control is re-enabled and rebound. The
                // exception still leaves this method afterwards.
                Action update = () => {
                    this.Enabled = true;
                    viewDataPluginCondo.RefreshData();
                    this.gcDataPluginCondo.RefreshDataSource();
                    FillLookupPlugin();
                };
                this.Invoke(update);
            }
        }

        private async void btnRefreshLogs_Click(object sender, EventArgs e)
        {
            var api = new Win.Common.API.ApiBiometryLog(WinAppContext.AuthenticationTicket);

            var logs = await api.GetBiometryLogAsync(WinAppContext.SelectedCondoId);
            // Rows are shown newest first, by the descending BLG_DATE sort set on the view.
            this.gcLogs.DataSource = logs;
            this.gcLogs.RefreshDataSource();
        }

        private void chkLoginService_CheckedChanged(object sender, EventArgs e)
        {
            this.pnlLoginService.Visible = false;
            // The credential panel is hidden first, so it stays hidden if the sender is not a
            // CheckEdit.
            if (!(sender is DevExpress.XtraEditors.CheckEdit option)) return;
            this.pnlLoginService.Visible = option.Checked;
            if (!option.Checked)
            {
                // Unchecking clears user and password, so an install after that passes empty
                // credentials.
                this.txtLoginService.Text = string.Empty;
                this.txtPasswordService.Text = string.Empty;
            }
        }

        private void btnInstallService_Click(object sender, EventArgs e)
        {
            try
            {
                // InstallService returns false only when no setup is selected, a case in which it
                // has already shown its own message.
                if (InstallService(false))
                    MessageBox.Show("Serviço configurado com sucesso", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao instalar o serviço" + Environment.NewLine + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btnRemoveService_Click(object sender, EventArgs e)
        {
            try
            {
                if (InstallService(true))
                    MessageBox.Show("Serviço removido com sucesso", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao remover o serviço" + Environment.NewLine + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Stop);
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

        private void lookupPluginCondoSyncService_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Index 1 is the "Atualizar status" glyph button and index 0 is the drop-down arrow,
            // so opening the list does not query the service.
            if (e.Button.Index == 1)
                StatusService();
        }

        private bool InstallService(bool undo)
        { 
            try
            {
                if (lookupPluginCondoSyncService.ItemIndex < 0)
                {
                    MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    lookupPluginCondoSyncService.Focus();
                    return false;
                }

                // UserName and Password stay empty in this dictionary, and the typed credentials
                // are passed as separate arguments. PluginCondo is the BPC_ID of the selected
                // setup, and both URLs come from the application's appSettings.
                var parameters = new Dictionary<string, string>
                {
                    { "UserName", string.Empty },
                    { "Password", string.Empty },
                    { "ConId", WinAppContext.SelectedCondoId },
                    { "PluginCondo", lookupPluginCondoSyncService.EditValue.ToString() },
                    { "endpointUrl", ConfigurationManager.AppSettings["endpointUrl"] },
                    { "hubUrl", ConfigurationManager.AppSettings["hubUrl"] }
                };
                // Unlike StartService, this does not check ServiceNameCurrent, so an unsaved setup
                // reaches the installer with an empty name.
                ProjectInstaller.Install(undo, ServiceNameCurrent, txtLoginService.Text, txtPasswordService.Text, parameters);
                StatusService();
                return true;
            }
            catch (Exception ex)
            {
                // Rethrows with the same message and inner exception, so callers show ex.Message
                // in their failure box.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        private void StartService()
        {
            // A selected setup without a saved BPC_ID yields an empty service name and is refused
            // here.
            if (lookupPluginCondoSyncService.ItemIndex < 0 || string.IsNullOrEmpty(ServiceNameCurrent))
            {
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                lookupPluginCondoSyncService.Focus();
                return;
            }

            ProjectInstaller.Start(ServiceNameCurrent);
            StatusService();
        }

        private void StopService()
        {
            if (lookupPluginCondoSyncService.ItemIndex < 0 || string.IsNullOrEmpty(ServiceNameCurrent))
            {
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                lookupPluginCondoSyncService.Focus();
                return;
            }
            ProjectInstaller.Stop(ServiceNameCurrent);
            StatusService();
        }

        private void StatusService()
        {
            var serviceName = ServiceNameCurrent;
            // Every refresh unchecks the login option, which through
            // chkLoginService_CheckedChanged hides the panel and clears any typed credentials.
            chkLoginService.Checked = false;
            if (lookupPluginCondoSyncService.ItemIndex < 0 || string.IsNullOrEmpty(serviceName))
            {
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                lookupPluginCondoSyncService.Focus();
                lblStatusService.Text = string.Empty;
                return;
            }

            // Install and the credential option are enabled only when ServiceStatus has no value,
            // and remove only when it has one, so exactly one of install and remove is enabled.
            btnInstallService.Enabled = !ProjectInstaller.ServiceStatus(serviceName).HasValue;
            chkLoginService.Enabled = btnInstallService.Enabled;
            btnRemoveService.Enabled = ProjectInstaller.ServiceStatus(serviceName).HasValue;
            btnStartService.Enabled = ProjectInstaller.CanStart(serviceName);
            btnStopService.Enabled = ProjectInstaller.CanStop(serviceName);

            lblStatusService.Text = ProjectInstaller.Status(serviceName);

            lblStatusService.ImageOptions.Image = (Image)resources.GetObject(ProjectInstaller.StatusImageColor(serviceName));
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (lookupPluginCondoSyncService.ItemIndex < 0)
            {
                MessageBox.Show("Escolha uma configuração", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                lookupPluginCondoSyncService.Focus();
                return;
            }

            // Runs the service's controllers inside this process, with the service name as the
            // only argument, instead of going through the installed service.
            string[] args = { ServiceNameCurrent };
            var service = new ServiceCtrl(args);
            service.LoadControllers(args, true);
        }
    }
}
