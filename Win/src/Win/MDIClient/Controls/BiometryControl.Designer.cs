namespace Win.MDIClient.Controls
{
    partial class BiometryControl
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Componentes

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BiometryControl));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            this.tcPrincipal = new DevExpress.XtraTab.XtraTabControl();
            this.tpInfo = new DevExpress.XtraTab.XtraTabPage();
            this.btnGeneralParameters02 = new DevExpress.XtraEditors.SimpleButton();
            this.lookupPluginCondo = new DevExpress.XtraEditors.LookUpEdit();
            this.btnForceSync = new DevExpress.XtraEditors.SimpleButton();
            this.lblNextDateSync = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.lblLastDateSync = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.lblStatusSync = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tpGeral = new DevExpress.XtraTab.XtraTabPage();
            this.tabPane1 = new DevExpress.XtraBars.Navigation.TabPane();
            this.tbDB = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.gcDataDBConfgClient = new DevExpress.XtraGrid.GridControl();
            this.viewDataDBConfgClient = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gColBCC_PROVIDER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemLkpBCC_PROVIDER = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcBCC_DESCRIPTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gColBCC_SERVER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gColBCC_INSTANCE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gColBCC_USER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gColBCC_PASSWORD = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemTextPassword = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gColBCC_WINDOWS_INTEGRATED_SECURITY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemCheckWindowsSecurity = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnNewDBConfgClient = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveDBConfgClient = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveDBConfgClient = new DevExpress.XtraEditors.SimpleButton();
            this.tbAPI = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.gcDataAPIConfgClient = new DevExpress.XtraGrid.GridControl();
            this.viewDataAPIConfigClient = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gColBCC_SERVER_forAPI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gColBCC_USER_forAPI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gColBCC_PASSWORD_forAPI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcBCC_DESCRIPTION_forAPI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTokenEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTokenEdit();
            this.btnSaveAPIConfgClient = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveAPIConfgClient = new DevExpress.XtraEditors.SimpleButton();
            this.btnNewAPIConfgClient = new DevExpress.XtraEditors.SimpleButton();
            this.tbPlugins = new DevExpress.XtraTab.XtraTabPage();
            this.btnGeneralParameters = new DevExpress.XtraEditors.SimpleButton();
            this.btnNewPluginCondo = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemovePluginCondo = new DevExpress.XtraEditors.SimpleButton();
            this.gcDataPluginCondo = new DevExpress.XtraGrid.GridControl();
            this.viewDataPluginCondo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcBPN_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repLookUpPlugin = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcBCC_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repLookUpBCC_ID = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcBPC_DESCRIPTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBPC_DEFAULT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repCheckBPC_DEFAULT = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnSavePluginCondo = new DevExpress.XtraEditors.SimpleButton();
            this.tpSync = new DevExpress.XtraTab.XtraTabPage();
            this.pnlTimeout = new DevExpress.XtraEditors.PanelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.txtHour = new DevExpress.XtraEditors.TextEdit();
            this.txtTimeout = new DevExpress.XtraEditors.TextEdit();
            this.pnlLoginService = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txtPasswordService = new DevExpress.XtraEditors.TextEdit();
            this.txtLoginService = new DevExpress.XtraEditors.TextEdit();
            this.chkLoginService = new DevExpress.XtraEditors.CheckEdit();
            this.lblRequiredAdminPermission = new DevExpress.XtraEditors.LabelControl();
            this.btnStartService = new DevExpress.XtraEditors.SimpleButton();
            this.lblStatusService = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.btnRemoveService = new DevExpress.XtraEditors.SimpleButton();
            this.btnStopService = new DevExpress.XtraEditors.SimpleButton();
            this.btnInstallService = new DevExpress.XtraEditors.SimpleButton();
            this.lookupPluginCondoSyncService = new DevExpress.XtraEditors.LookUpEdit();
            this.tpLogs = new DevExpress.XtraTab.XtraTabPage();
            this.btnRefreshLogs = new DevExpress.XtraEditors.SimpleButton();
            this.gcLogs = new DevExpress.XtraGrid.GridControl();
            this.viewLogs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBLG_DESC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBLG_DATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBLG_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repLookupBLG_TYPE = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colBLG_LOG = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tcPrincipal)).BeginInit();
            this.tcPrincipal.SuspendLayout();
            this.tpInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lookupPluginCondo.Properties)).BeginInit();
            this.tpGeral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabPane1)).BeginInit();
            this.tabPane1.SuspendLayout();
            this.tbDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDataDBConfgClient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewDataDBConfgClient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemLkpBCC_PROVIDER)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemTextPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckWindowsSecurity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.tbAPI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDataAPIConfgClient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewDataAPIConfigClient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTokenEdit1)).BeginInit();
            this.tbPlugins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDataPluginCondo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewDataPluginCondo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookUpPlugin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookUpBCC_ID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCheckBPC_DEFAULT)).BeginInit();
            this.tpSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTimeout)).BeginInit();
            this.pnlTimeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtHour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLoginService)).BeginInit();
            this.pnlLoginService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPasswordService.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginService.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoginService.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupPluginCondoSyncService.Properties)).BeginInit();
            this.tpLogs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcLogs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewLogs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookupBLG_TYPE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // tcPrincipal
            // 
            this.tcPrincipal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPrincipal.Location = new System.Drawing.Point(0, 0);
            this.tcPrincipal.Name = "tcPrincipal";
            this.tcPrincipal.SelectedTabPage = this.tpInfo;
            this.tcPrincipal.Size = new System.Drawing.Size(1028, 512);
            this.tcPrincipal.TabIndex = 4;
            this.tcPrincipal.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpInfo,
            this.tpGeral,
            this.tbPlugins,
            this.tpSync,
            this.tpLogs});
            // 
            // tpInfo
            // 
            this.tpInfo.Controls.Add(this.btnGeneralParameters02);
            this.tpInfo.Controls.Add(this.lookupPluginCondo);
            this.tpInfo.Controls.Add(this.btnForceSync);
            this.tpInfo.Controls.Add(this.lblNextDateSync);
            this.tpInfo.Controls.Add(this.labelControl4);
            this.tpInfo.Controls.Add(this.lblLastDateSync);
            this.tpInfo.Controls.Add(this.labelControl3);
            this.tpInfo.Controls.Add(this.lblStatusSync);
            this.tpInfo.Controls.Add(this.labelControl1);
            this.tpInfo.Name = "tpInfo";
            this.tpInfo.Size = new System.Drawing.Size(1022, 484);
            this.tpInfo.Text = "Informações gerais";
            // 
            // btnGeneralParameters02
            // 
            this.btnGeneralParameters02.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGeneralParameters02.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGeneralParameters02.ImageOptions.Image")));
            this.btnGeneralParameters02.Location = new System.Drawing.Point(255, 401);
            this.btnGeneralParameters02.Name = "btnGeneralParameters02";
            this.btnGeneralParameters02.Size = new System.Drawing.Size(158, 45);
            this.btnGeneralParameters02.TabIndex = 9;
            this.btnGeneralParameters02.Text = "Parâmetros Gerais";
            this.btnGeneralParameters02.Visible = false;
            this.btnGeneralParameters02.Click += new System.EventHandler(this.btnGeneralParameters02_Click);
            // 
            // lookupPluginCondo
            // 
            this.lookupPluginCondo.Location = new System.Drawing.Point(35, 23);
            this.lookupPluginCondo.Name = "lookupPluginCondo";
            this.lookupPluginCondo.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.lookupPluginCondo.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondo.Properties.Appearance.Options.UseFont = true;
            this.lookupPluginCondo.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondo.Properties.AppearanceDisabled.Options.UseFont = true;
            this.lookupPluginCondo.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondo.Properties.AppearanceDropDown.Options.UseFont = true;
            this.lookupPluginCondo.Properties.AppearanceDropDownHeader.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondo.Properties.AppearanceDropDownHeader.Options.UseFont = true;
            this.lookupPluginCondo.Properties.AppearanceFocused.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondo.Properties.AppearanceFocused.Options.UseFont = true;
            this.lookupPluginCondo.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondo.Properties.AppearanceReadOnly.Options.UseFont = true;
            serializableAppearanceObject1.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject1.Options.UseFont = true;
            serializableAppearanceObject2.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject2.Options.UseFont = true;
            serializableAppearanceObject3.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject3.Options.UseFont = true;
            serializableAppearanceObject4.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject4.Options.UseFont = true;
            this.lookupPluginCondo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Atualizar status", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Atualizar status", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.lookupPluginCondo.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BPC_DESCRIPTION", "Plug-in")});
            this.lookupPluginCondo.Properties.DisplayMember = "BPC_DESCRIPTION";
            this.lookupPluginCondo.Properties.NullText = "Escolha uma configuração (plug-in)";
            this.lookupPluginCondo.Properties.ShowFooter = false;
            this.lookupPluginCondo.Properties.ShowHeader = false;
            this.lookupPluginCondo.Properties.ShowLines = false;
            this.lookupPluginCondo.Properties.ValueMember = "BPC_ID";
            this.lookupPluginCondo.Size = new System.Drawing.Size(475, 30);
            this.lookupPluginCondo.TabIndex = 7;
            this.lookupPluginCondo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.lookupPluginCondo_ButtonClick);
            this.lookupPluginCondo.EditValueChanged += new System.EventHandler(this.lookupPluginCondo_EditValueChanged);
            // 
            // btnForceSync
            // 
            this.btnForceSync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnForceSync.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.btnForceSync.Appearance.Options.UseFont = true;
            this.btnForceSync.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnForceSync.ImageOptions.Image")));
            this.btnForceSync.Location = new System.Drawing.Point(35, 401);
            this.btnForceSync.Name = "btnForceSync";
            this.btnForceSync.Size = new System.Drawing.Size(194, 45);
            this.btnForceSync.TabIndex = 6;
            this.btnForceSync.Text = "Sincronizar dados";
            this.btnForceSync.Click += new System.EventHandler(this.btnForceSync_ClickAsync);
            // 
            // lblNextDateSync
            // 
            this.lblNextDateSync.Appearance.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.lblNextDateSync.Appearance.Options.UseFont = true;
            this.lblNextDateSync.Location = new System.Drawing.Point(35, 322);
            this.lblNextDateSync.Name = "lblNextDateSync";
            this.lblNextDateSync.Size = new System.Drawing.Size(18, 25);
            this.lblNextDateSync.TabIndex = 5;
            this.lblNextDateSync.Text = "--";
            this.lblNextDateSync.Visible = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Location = new System.Drawing.Point(35, 282);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(181, 25);
            this.labelControl4.TabIndex = 4;
            this.labelControl4.Text = "Próxima verificação";
            this.labelControl4.Visible = false;
            // 
            // lblLastDateSync
            // 
            this.lblLastDateSync.Appearance.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.lblLastDateSync.Appearance.Options.UseFont = true;
            this.lblLastDateSync.Location = new System.Drawing.Point(35, 233);
            this.lblLastDateSync.Name = "lblLastDateSync";
            this.lblLastDateSync.Size = new System.Drawing.Size(18, 25);
            this.lblLastDateSync.TabIndex = 3;
            this.lblLastDateSync.Text = "--";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(35, 193);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(170, 25);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "Última atualização";
            // 
            // lblStatusSync
            // 
            this.lblStatusSync.Appearance.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.lblStatusSync.Appearance.Options.UseFont = true;
            this.lblStatusSync.Location = new System.Drawing.Point(35, 132);
            this.lblStatusSync.Name = "lblStatusSync";
            this.lblStatusSync.Size = new System.Drawing.Size(18, 25);
            this.lblStatusSync.TabIndex = 1;
            this.lblStatusSync.Text = "--";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(35, 92);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(168, 25);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Status atualização";
            // 
            // tpGeral
            // 
            this.tpGeral.Controls.Add(this.tabPane1);
            this.tpGeral.Name = "tpGeral";
            this.tpGeral.Size = new System.Drawing.Size(1022, 484);
            this.tpGeral.Text = "Configurações de conexão";
            // 
            // tabPane1
            // 
            this.tabPane1.Controls.Add(this.tbDB);
            this.tabPane1.Controls.Add(this.tbAPI);
            this.tabPane1.Location = new System.Drawing.Point(3, 3);
            this.tabPane1.Name = "tabPane1";
            this.tabPane1.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tbDB,
            this.tbAPI});
            this.tabPane1.RegularSize = new System.Drawing.Size(1016, 478);
            this.tabPane1.SelectedPage = this.tbDB;
            this.tabPane1.Size = new System.Drawing.Size(1016, 478);
            this.tabPane1.TabIndex = 4;
            this.tabPane1.Text = "tabPane1";
            // 
            // tbDB
            // 
            this.tbDB.Caption = "Banco de Dados";
            this.tbDB.Controls.Add(this.gcDataDBConfgClient);
            this.tbDB.Controls.Add(this.btnNewDBConfgClient);
            this.tbDB.Controls.Add(this.btnSaveDBConfgClient);
            this.tbDB.Controls.Add(this.btnRemoveDBConfgClient);
            this.tbDB.Name = "tbDB";
            this.tbDB.Size = new System.Drawing.Size(1016, 451);
            // 
            // gcDataDBConfgClient
            // 
            this.gcDataDBConfgClient.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcDataDBConfgClient.Location = new System.Drawing.Point(3, 59);
            this.gcDataDBConfgClient.MainView = this.viewDataDBConfgClient;
            this.gcDataDBConfgClient.Name = "gcDataDBConfgClient";
            this.gcDataDBConfgClient.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemLkpBCC_PROVIDER,
            this.repItemTextPassword,
            this.repItemCheckWindowsSecurity});
            this.gcDataDBConfgClient.Size = new System.Drawing.Size(1010, 387);
            this.gcDataDBConfgClient.TabIndex = 0;
            this.gcDataDBConfgClient.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewDataDBConfgClient,
            this.gridView1});
            // 
            // viewDataDBConfgClient
            // 
            this.viewDataDBConfgClient.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gColBCC_PROVIDER,
            this.gcBCC_DESCRIPTION,
            this.gColBCC_SERVER,
            this.gColBCC_INSTANCE,
            this.gColBCC_USER,
            this.gColBCC_PASSWORD,
            this.gColBCC_WINDOWS_INTEGRATED_SECURITY});
            this.viewDataDBConfgClient.GridControl = this.gcDataDBConfgClient;
            this.viewDataDBConfgClient.Name = "viewDataDBConfgClient";
            // 
            // gColBCC_PROVIDER
            // 
            this.gColBCC_PROVIDER.Caption = "Tipo banco de dados";
            this.gColBCC_PROVIDER.ColumnEdit = this.repItemLkpBCC_PROVIDER;
            this.gColBCC_PROVIDER.FieldName = "BCC_PROVIDER";
            this.gColBCC_PROVIDER.Name = "gColBCC_PROVIDER";
            this.gColBCC_PROVIDER.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PROVIDER.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PROVIDER.OptionsColumn.AllowMove = false;
            this.gColBCC_PROVIDER.OptionsColumn.AllowShowHide = false;
            this.gColBCC_PROVIDER.OptionsColumn.AllowSize = false;
            this.gColBCC_PROVIDER.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PROVIDER.OptionsFilter.AllowAutoFilter = false;
            this.gColBCC_PROVIDER.OptionsFilter.AllowFilter = false;
            this.gColBCC_PROVIDER.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PROVIDER.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PROVIDER.Visible = true;
            this.gColBCC_PROVIDER.VisibleIndex = 0;
            this.gColBCC_PROVIDER.Width = 113;
            // 
            // repItemLkpBCC_PROVIDER
            // 
            this.repItemLkpBCC_PROVIDER.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.repItemLkpBCC_PROVIDER.AutoHeight = false;
            this.repItemLkpBCC_PROVIDER.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repItemLkpBCC_PROVIDER.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Tipo do banco de dados", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.False)});
            this.repItemLkpBCC_PROVIDER.DisplayMember = "Name";
            this.repItemLkpBCC_PROVIDER.Name = "repItemLkpBCC_PROVIDER";
            this.repItemLkpBCC_PROVIDER.NullText = "Escolha um tipo";
            this.repItemLkpBCC_PROVIDER.ShowFooter = false;
            this.repItemLkpBCC_PROVIDER.ShowLines = false;
            this.repItemLkpBCC_PROVIDER.ValueMember = "Id";
            // 
            // gcBCC_DESCRIPTION
            // 
            this.gcBCC_DESCRIPTION.Caption = "Descrição";
            this.gcBCC_DESCRIPTION.FieldName = "BCC_DESCRIPTION";
            this.gcBCC_DESCRIPTION.Name = "gcBCC_DESCRIPTION";
            this.gcBCC_DESCRIPTION.Visible = true;
            this.gcBCC_DESCRIPTION.VisibleIndex = 1;
            this.gcBCC_DESCRIPTION.Width = 96;
            // 
            // gColBCC_SERVER
            // 
            this.gColBCC_SERVER.Caption = "Servidor";
            this.gColBCC_SERVER.FieldName = "BCC_SERVER";
            this.gColBCC_SERVER.Name = "gColBCC_SERVER";
            this.gColBCC_SERVER.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_SERVER.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_SERVER.OptionsColumn.AllowMove = false;
            this.gColBCC_SERVER.OptionsColumn.AllowShowHide = false;
            this.gColBCC_SERVER.OptionsColumn.AllowSize = false;
            this.gColBCC_SERVER.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_SERVER.OptionsFilter.AllowAutoFilter = false;
            this.gColBCC_SERVER.OptionsFilter.AllowFilter = false;
            this.gColBCC_SERVER.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_SERVER.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_SERVER.Visible = true;
            this.gColBCC_SERVER.VisibleIndex = 2;
            this.gColBCC_SERVER.Width = 107;
            // 
            // gColBCC_INSTANCE
            // 
            this.gColBCC_INSTANCE.Caption = "Banco de dados";
            this.gColBCC_INSTANCE.FieldName = "BCC_INSTANCE";
            this.gColBCC_INSTANCE.Name = "gColBCC_INSTANCE";
            this.gColBCC_INSTANCE.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_INSTANCE.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_INSTANCE.OptionsColumn.AllowMove = false;
            this.gColBCC_INSTANCE.OptionsColumn.AllowShowHide = false;
            this.gColBCC_INSTANCE.OptionsColumn.AllowSize = false;
            this.gColBCC_INSTANCE.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_INSTANCE.OptionsFilter.AllowAutoFilter = false;
            this.gColBCC_INSTANCE.OptionsFilter.AllowFilter = false;
            this.gColBCC_INSTANCE.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_INSTANCE.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_INSTANCE.Visible = true;
            this.gColBCC_INSTANCE.VisibleIndex = 3;
            this.gColBCC_INSTANCE.Width = 115;
            // 
            // gColBCC_USER
            // 
            this.gColBCC_USER.Caption = "Usuário de acesso";
            this.gColBCC_USER.FieldName = "BCC_USER";
            this.gColBCC_USER.Name = "gColBCC_USER";
            this.gColBCC_USER.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_USER.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_USER.OptionsColumn.AllowMove = false;
            this.gColBCC_USER.OptionsColumn.AllowShowHide = false;
            this.gColBCC_USER.OptionsColumn.AllowSize = false;
            this.gColBCC_USER.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_USER.OptionsFilter.AllowAutoFilter = false;
            this.gColBCC_USER.OptionsFilter.AllowFilter = false;
            this.gColBCC_USER.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_USER.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_USER.Visible = true;
            this.gColBCC_USER.VisibleIndex = 4;
            this.gColBCC_USER.Width = 95;
            // 
            // gColBCC_PASSWORD
            // 
            this.gColBCC_PASSWORD.Caption = "Senha de acesso";
            this.gColBCC_PASSWORD.ColumnEdit = this.repItemTextPassword;
            this.gColBCC_PASSWORD.FieldName = "BCC_PASSWORD";
            this.gColBCC_PASSWORD.Name = "gColBCC_PASSWORD";
            this.gColBCC_PASSWORD.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PASSWORD.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PASSWORD.OptionsColumn.AllowMove = false;
            this.gColBCC_PASSWORD.OptionsColumn.AllowShowHide = false;
            this.gColBCC_PASSWORD.OptionsColumn.AllowSize = false;
            this.gColBCC_PASSWORD.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PASSWORD.OptionsFilter.AllowAutoFilter = false;
            this.gColBCC_PASSWORD.OptionsFilter.AllowFilter = false;
            this.gColBCC_PASSWORD.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PASSWORD.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            this.gColBCC_PASSWORD.Visible = true;
            this.gColBCC_PASSWORD.VisibleIndex = 5;
            this.gColBCC_PASSWORD.Width = 107;
            // 
            // repItemTextPassword
            // 
            this.repItemTextPassword.AutoHeight = false;
            this.repItemTextPassword.Name = "repItemTextPassword";
            this.repItemTextPassword.PasswordChar = '*';
            // 
            // gColBCC_WINDOWS_INTEGRATED_SECURITY
            // 
            this.gColBCC_WINDOWS_INTEGRATED_SECURITY.Caption = "Autenticação Windows?";
            this.gColBCC_WINDOWS_INTEGRATED_SECURITY.ColumnEdit = this.repItemCheckWindowsSecurity;
            this.gColBCC_WINDOWS_INTEGRATED_SECURITY.FieldName = "BCC_WINDOWS_INTEGRATED_SECURITY";
            this.gColBCC_WINDOWS_INTEGRATED_SECURITY.Name = "gColBCC_WINDOWS_INTEGRATED_SECURITY";
            this.gColBCC_WINDOWS_INTEGRATED_SECURITY.Visible = true;
            this.gColBCC_WINDOWS_INTEGRATED_SECURITY.VisibleIndex = 6;
            this.gColBCC_WINDOWS_INTEGRATED_SECURITY.Width = 125;
            // 
            // repItemCheckWindowsSecurity
            // 
            this.repItemCheckWindowsSecurity.AutoHeight = false;
            this.repItemCheckWindowsSecurity.Name = "repItemCheckWindowsSecurity";
            this.repItemCheckWindowsSecurity.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repItemCheckWindowsSecurity.ValueChecked = "Y";
            this.repItemCheckWindowsSecurity.ValueGrayed = "N";
            this.repItemCheckWindowsSecurity.ValueUnchecked = "N";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gcDataDBConfgClient;
            this.gridView1.Name = "gridView1";
            // 
            // btnNewDBConfgClient
            // 
            this.btnNewDBConfgClient.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewDBConfgClient.ImageOptions.Image")));
            this.btnNewDBConfgClient.Location = new System.Drawing.Point(3, 15);
            this.btnNewDBConfgClient.Name = "btnNewDBConfgClient";
            this.btnNewDBConfgClient.Size = new System.Drawing.Size(131, 38);
            this.btnNewDBConfgClient.TabIndex = 2;
            this.btnNewDBConfgClient.Text = "Novo Registro";
            this.btnNewDBConfgClient.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnSaveDBConfgClient
            // 
            this.btnSaveDBConfgClient.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveDBConfgClient.ImageOptions.Image")));
            this.btnSaveDBConfgClient.Location = new System.Drawing.Point(277, 15);
            this.btnSaveDBConfgClient.Name = "btnSaveDBConfgClient";
            this.btnSaveDBConfgClient.Size = new System.Drawing.Size(131, 38);
            this.btnSaveDBConfgClient.TabIndex = 1;
            this.btnSaveDBConfgClient.Text = "Salvar Alterações";
            this.btnSaveDBConfgClient.Click += new System.EventHandler(this.btnSaveDBConfgClient_ClickAsync);
            // 
            // btnRemoveDBConfgClient
            // 
            this.btnRemoveDBConfgClient.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveDBConfgClient.ImageOptions.Image")));
            this.btnRemoveDBConfgClient.Location = new System.Drawing.Point(140, 15);
            this.btnRemoveDBConfgClient.Name = "btnRemoveDBConfgClient";
            this.btnRemoveDBConfgClient.Size = new System.Drawing.Size(131, 38);
            this.btnRemoveDBConfgClient.TabIndex = 3;
            this.btnRemoveDBConfgClient.Text = "Remover Registro";
            this.btnRemoveDBConfgClient.Click += new System.EventHandler(this.btnRemove_ClickAsync);
            // 
            // tbAPI
            // 
            this.tbAPI.Caption = "API";
            this.tbAPI.Controls.Add(this.gcDataAPIConfgClient);
            this.tbAPI.Controls.Add(this.btnSaveAPIConfgClient);
            this.tbAPI.Controls.Add(this.btnRemoveAPIConfgClient);
            this.tbAPI.Controls.Add(this.btnNewAPIConfgClient);
            this.tbAPI.Name = "tbAPI";
            this.tbAPI.Size = new System.Drawing.Size(1016, 451);
            // 
            // gcDataAPIConfgClient
            // 
            this.gcDataAPIConfgClient.Location = new System.Drawing.Point(3, 59);
            this.gcDataAPIConfgClient.MainView = this.viewDataAPIConfigClient;
            this.gcDataAPIConfgClient.Name = "gcDataAPIConfgClient";
            this.gcDataAPIConfgClient.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTokenEdit1,
            this.repositoryItemTextEdit1});
            this.gcDataAPIConfgClient.Size = new System.Drawing.Size(1010, 387);
            this.gcDataAPIConfgClient.TabIndex = 3;
            this.gcDataAPIConfgClient.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewDataAPIConfigClient});
            // 
            // viewDataAPIConfigClient
            // 
            this.viewDataAPIConfigClient.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gColBCC_SERVER_forAPI,
            this.gColBCC_USER_forAPI,
            this.gColBCC_PASSWORD_forAPI,
            this.gcBCC_DESCRIPTION_forAPI});
            this.viewDataAPIConfigClient.GridControl = this.gcDataAPIConfgClient;
            this.viewDataAPIConfigClient.Name = "viewDataAPIConfigClient";
            // 
            // gColBCC_SERVER_forAPI
            // 
            this.gColBCC_SERVER_forAPI.Caption = "Endereço API";
            this.gColBCC_SERVER_forAPI.FieldName = "BCC_SERVER";
            this.gColBCC_SERVER_forAPI.Name = "gColBCC_SERVER_forAPI";
            this.gColBCC_SERVER_forAPI.Visible = true;
            this.gColBCC_SERVER_forAPI.VisibleIndex = 1;
            // 
            // gColBCC_USER_forAPI
            // 
            this.gColBCC_USER_forAPI.Caption = "Usuário de acesso";
            this.gColBCC_USER_forAPI.FieldName = "BCC_USER";
            this.gColBCC_USER_forAPI.Name = "gColBCC_USER_forAPI";
            this.gColBCC_USER_forAPI.Visible = true;
            this.gColBCC_USER_forAPI.VisibleIndex = 2;
            // 
            // gColBCC_PASSWORD_forAPI
            // 
            this.gColBCC_PASSWORD_forAPI.Caption = "Senha de acesso";
            this.gColBCC_PASSWORD_forAPI.ColumnEdit = this.repositoryItemTextEdit1;
            this.gColBCC_PASSWORD_forAPI.FieldName = "BCC_PASSWORD";
            this.gColBCC_PASSWORD_forAPI.Name = "gColBCC_PASSWORD_forAPI";
            this.gColBCC_PASSWORD_forAPI.Visible = true;
            this.gColBCC_PASSWORD_forAPI.VisibleIndex = 3;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.PasswordChar = '*';
            // 
            // gcBCC_DESCRIPTION_forAPI
            // 
            this.gcBCC_DESCRIPTION_forAPI.Caption = "Descrição";
            this.gcBCC_DESCRIPTION_forAPI.FieldName = "BCC_DESCRIPTION";
            this.gcBCC_DESCRIPTION_forAPI.Name = "gcBCC_DESCRIPTION_forAPI";
            this.gcBCC_DESCRIPTION_forAPI.Visible = true;
            this.gcBCC_DESCRIPTION_forAPI.VisibleIndex = 0;
            // 
            // repositoryItemTokenEdit1
            // 
            this.repositoryItemTokenEdit1.Name = "repositoryItemTokenEdit1";
            // 
            // btnSaveAPIConfgClient
            // 
            this.btnSaveAPIConfgClient.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveAPIConfgClient.ImageOptions.Image")));
            this.btnSaveAPIConfgClient.Location = new System.Drawing.Point(277, 15);
            this.btnSaveAPIConfgClient.Name = "btnSaveAPIConfgClient";
            this.btnSaveAPIConfgClient.Size = new System.Drawing.Size(131, 38);
            this.btnSaveAPIConfgClient.TabIndex = 2;
            this.btnSaveAPIConfgClient.Text = "Salvar Alterações";
            this.btnSaveAPIConfgClient.Click += new System.EventHandler(this.btnSaveDBConfgClient_ClickAsync);
            // 
            // btnRemoveAPIConfgClient
            // 
            this.btnRemoveAPIConfgClient.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAPIConfgClient.ImageOptions.Image")));
            this.btnRemoveAPIConfgClient.Location = new System.Drawing.Point(140, 15);
            this.btnRemoveAPIConfgClient.Name = "btnRemoveAPIConfgClient";
            this.btnRemoveAPIConfgClient.Size = new System.Drawing.Size(131, 38);
            this.btnRemoveAPIConfgClient.TabIndex = 1;
            this.btnRemoveAPIConfgClient.Text = "Remover Registro";
            this.btnRemoveAPIConfgClient.Click += new System.EventHandler(this.btnRemoveAPIConfgClient_ClickAsync);
            // 
            // btnNewAPIConfgClient
            // 
            this.btnNewAPIConfgClient.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewAPIConfgClient.ImageOptions.Image")));
            this.btnNewAPIConfgClient.Location = new System.Drawing.Point(3, 15);
            this.btnNewAPIConfgClient.Name = "btnNewAPIConfgClient";
            this.btnNewAPIConfgClient.Size = new System.Drawing.Size(131, 38);
            this.btnNewAPIConfgClient.TabIndex = 0;
            this.btnNewAPIConfgClient.Text = "Novo Registro";
            this.btnNewAPIConfgClient.Click += new System.EventHandler(this.btnNewAPIConfgClient_Click);
            // 
            // tbPlugins
            // 
            this.tbPlugins.Controls.Add(this.btnGeneralParameters);
            this.tbPlugins.Controls.Add(this.btnNewPluginCondo);
            this.tbPlugins.Controls.Add(this.btnRemovePluginCondo);
            this.tbPlugins.Controls.Add(this.gcDataPluginCondo);
            this.tbPlugins.Controls.Add(this.btnSavePluginCondo);
            this.tbPlugins.Name = "tbPlugins";
            this.tbPlugins.Size = new System.Drawing.Size(1022, 484);
            this.tbPlugins.Text = "Configurar plug-in";
            // 
            // btnGeneralParameters
            // 
            this.btnGeneralParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGeneralParameters.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGeneralParameters.ImageOptions.Image")));
            this.btnGeneralParameters.Location = new System.Drawing.Point(850, 30);
            this.btnGeneralParameters.Name = "btnGeneralParameters";
            this.btnGeneralParameters.Size = new System.Drawing.Size(158, 38);
            this.btnGeneralParameters.TabIndex = 8;
            this.btnGeneralParameters.Text = "Parâmetros Gerais";
            this.btnGeneralParameters.Visible = false;
            this.btnGeneralParameters.Click += new System.EventHandler(this.btnGeneralParameters_Click);
            // 
            // btnNewPluginCondo
            // 
            this.btnNewPluginCondo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNewPluginCondo.ImageOptions.Image")));
            this.btnNewPluginCondo.Location = new System.Drawing.Point(13, 30);
            this.btnNewPluginCondo.Name = "btnNewPluginCondo";
            this.btnNewPluginCondo.Size = new System.Drawing.Size(131, 38);
            this.btnNewPluginCondo.TabIndex = 6;
            this.btnNewPluginCondo.Text = "Novo registro";
            this.btnNewPluginCondo.Click += new System.EventHandler(this.btnNewPluginCondo_Click);
            // 
            // btnRemovePluginCondo
            // 
            this.btnRemovePluginCondo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemovePluginCondo.ImageOptions.Image")));
            this.btnRemovePluginCondo.Location = new System.Drawing.Point(150, 30);
            this.btnRemovePluginCondo.Name = "btnRemovePluginCondo";
            this.btnRemovePluginCondo.Size = new System.Drawing.Size(131, 38);
            this.btnRemovePluginCondo.TabIndex = 7;
            this.btnRemovePluginCondo.Text = "Remover registro";
            this.btnRemovePluginCondo.Click += new System.EventHandler(this.btnRemovePluginCondo_Click);
            // 
            // gcDataPluginCondo
            // 
            this.gcDataPluginCondo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcDataPluginCondo.Location = new System.Drawing.Point(13, 74);
            this.gcDataPluginCondo.MainView = this.viewDataPluginCondo;
            this.gcDataPluginCondo.Name = "gcDataPluginCondo";
            this.gcDataPluginCondo.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repLookUpPlugin,
            this.repCheckBPC_DEFAULT,
            this.repLookUpBCC_ID});
            this.gcDataPluginCondo.Size = new System.Drawing.Size(995, 394);
            this.gcDataPluginCondo.TabIndex = 4;
            this.gcDataPluginCondo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewDataPluginCondo});
            // 
            // viewDataPluginCondo
            // 
            this.viewDataPluginCondo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcBPN_ID,
            this.gcBCC_ID,
            this.gcBPC_DESCRIPTION,
            this.gcBPC_DEFAULT});
            this.viewDataPluginCondo.GridControl = this.gcDataPluginCondo;
            this.viewDataPluginCondo.Name = "viewDataPluginCondo";
            this.viewDataPluginCondo.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.ViewDataPluginCondo_RowClick);
            this.viewDataPluginCondo.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.ViewDataPluginCondo_RowCellClick);
            this.viewDataPluginCondo.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ViewDataPluginCondo_FocusedRowChanged);
            this.viewDataPluginCondo.Click += new System.EventHandler(this.ViewDataPluginCondo_Click);
            // 
            // gcBPN_ID
            // 
            this.gcBPN_ID.Caption = "Plug-in";
            this.gcBPN_ID.ColumnEdit = this.repLookUpPlugin;
            this.gcBPN_ID.FieldName = "BPN_ID";
            this.gcBPN_ID.Name = "gcBPN_ID";
            this.gcBPN_ID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcBPN_ID.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gcBPN_ID.OptionsColumn.AllowMove = false;
            this.gcBPN_ID.OptionsColumn.AllowShowHide = false;
            this.gcBPN_ID.OptionsColumn.AllowSize = false;
            this.gcBPN_ID.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcBPN_ID.OptionsFilter.AllowAutoFilter = false;
            this.gcBPN_ID.OptionsFilter.AllowFilter = false;
            this.gcBPN_ID.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.gcBPN_ID.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            this.gcBPN_ID.Visible = true;
            this.gcBPN_ID.VisibleIndex = 0;
            this.gcBPN_ID.Width = 211;
            // 
            // repLookUpPlugin
            // 
            this.repLookUpPlugin.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.repLookUpPlugin.AutoHeight = false;
            this.repLookUpPlugin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repLookUpPlugin.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BPN_FACTORY_NAME", "Plugin", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.False)});
            this.repLookUpPlugin.DisplayMember = "BPN_FACTORY_NAME";
            this.repLookUpPlugin.Name = "repLookUpPlugin";
            this.repLookUpPlugin.NullText = "Escolha um plugin";
            this.repLookUpPlugin.ShowFooter = false;
            this.repLookUpPlugin.ShowLines = false;
            this.repLookUpPlugin.ValueMember = "BPN_ID";
            // 
            // gcBCC_ID
            // 
            this.gcBCC_ID.Caption = "Configuração";
            this.gcBCC_ID.ColumnEdit = this.repLookUpBCC_ID;
            this.gcBCC_ID.FieldName = "BCC_ID";
            this.gcBCC_ID.Name = "gcBCC_ID";
            this.gcBCC_ID.Visible = true;
            this.gcBCC_ID.VisibleIndex = 1;
            this.gcBCC_ID.Width = 210;
            // 
            // repLookUpBCC_ID
            // 
            this.repLookUpBCC_ID.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.repLookUpBCC_ID.AutoHeight = false;
            this.repLookUpBCC_ID.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repLookUpBCC_ID.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BCC_DESCRIPTION", "Configuração")});
            this.repLookUpBCC_ID.DisplayMember = "BCC_DESCRIPTION";
            this.repLookUpBCC_ID.Name = "repLookUpBCC_ID";
            this.repLookUpBCC_ID.NullText = "Informe uma configuração";
            this.repLookUpBCC_ID.ValueMember = "BCC_ID";
            // 
            // gcBPC_DESCRIPTION
            // 
            this.gcBPC_DESCRIPTION.Caption = "Descrição";
            this.gcBPC_DESCRIPTION.FieldName = "BPC_DESCRIPTION";
            this.gcBPC_DESCRIPTION.Name = "gcBPC_DESCRIPTION";
            this.gcBPC_DESCRIPTION.Visible = true;
            this.gcBPC_DESCRIPTION.VisibleIndex = 2;
            this.gcBPC_DESCRIPTION.Width = 548;
            // 
            // gcBPC_DEFAULT
            // 
            this.gcBPC_DEFAULT.Caption = "Plug-in padrão?";
            this.gcBPC_DEFAULT.ColumnEdit = this.repCheckBPC_DEFAULT;
            this.gcBPC_DEFAULT.FieldName = "BPC_DEFAULT";
            this.gcBPC_DEFAULT.Name = "gcBPC_DEFAULT";
            this.gcBPC_DEFAULT.Visible = true;
            this.gcBPC_DEFAULT.VisibleIndex = 3;
            this.gcBPC_DEFAULT.Width = 105;
            // 
            // repCheckBPC_DEFAULT
            // 
            this.repCheckBPC_DEFAULT.AutoHeight = false;
            this.repCheckBPC_DEFAULT.Name = "repCheckBPC_DEFAULT";
            this.repCheckBPC_DEFAULT.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repCheckBPC_DEFAULT.ValueChecked = "Y";
            this.repCheckBPC_DEFAULT.ValueGrayed = "N";
            this.repCheckBPC_DEFAULT.ValueUnchecked = "N";
            // 
            // btnSavePluginCondo
            // 
            this.btnSavePluginCondo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSavePluginCondo.ImageOptions.Image")));
            this.btnSavePluginCondo.Location = new System.Drawing.Point(287, 30);
            this.btnSavePluginCondo.Name = "btnSavePluginCondo";
            this.btnSavePluginCondo.Size = new System.Drawing.Size(131, 38);
            this.btnSavePluginCondo.TabIndex = 5;
            this.btnSavePluginCondo.Text = "Salvar alterações";
            this.btnSavePluginCondo.Click += new System.EventHandler(this.btnSavePluginCondo_Click);
            // 
            // tpSync
            // 
            this.tpSync.Controls.Add(this.pnlTimeout);
            this.tpSync.Controls.Add(this.pnlLoginService);
            this.tpSync.Controls.Add(this.chkLoginService);
            this.tpSync.Controls.Add(this.lblRequiredAdminPermission);
            this.tpSync.Controls.Add(this.btnStartService);
            this.tpSync.Controls.Add(this.lblStatusService);
            this.tpSync.Controls.Add(this.labelControl5);
            this.tpSync.Controls.Add(this.btnRemoveService);
            this.tpSync.Controls.Add(this.btnStopService);
            this.tpSync.Controls.Add(this.btnInstallService);
            this.tpSync.Controls.Add(this.lookupPluginCondoSyncService);
            this.tpSync.Name = "tpSync";
            this.tpSync.Size = new System.Drawing.Size(1022, 484);
            this.tpSync.Text = "Serviço de sincronia";
            // 
            // pnlTimeout
            // 
            this.pnlTimeout.Controls.Add(this.labelControl7);
            this.pnlTimeout.Controls.Add(this.labelControl8);
            this.pnlTimeout.Controls.Add(this.txtHour);
            this.pnlTimeout.Controls.Add(this.txtTimeout);
            this.pnlTimeout.Location = new System.Drawing.Point(23, 60);
            this.pnlTimeout.Name = "pnlTimeout";
            this.pnlTimeout.Size = new System.Drawing.Size(293, 108);
            this.pnlTimeout.TabIndex = 24;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(14, 17);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(154, 13);
            this.labelControl7.TabIndex = 18;
            this.labelControl7.Text = "Tempo atualização (em minutos)";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(14, 62);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(135, 13);
            this.labelControl8.TabIndex = 19;
            this.labelControl8.Text = "Horário atualização (hh:mm)";
            // 
            // txtHour
            // 
            this.txtHour.EditValue = "00:00";
            this.txtHour.Location = new System.Drawing.Point(14, 81);
            this.txtHour.Name = "txtHour";
            this.txtHour.Size = new System.Drawing.Size(154, 20);
            this.txtHour.TabIndex = 21;
            // 
            // txtTimeout
            // 
            this.txtTimeout.EditValue = "60";
            this.txtTimeout.Location = new System.Drawing.Point(14, 36);
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Size = new System.Drawing.Size(154, 20);
            this.txtTimeout.TabIndex = 20;
            // 
            // pnlLoginService
            // 
            this.pnlLoginService.Controls.Add(this.labelControl2);
            this.pnlLoginService.Controls.Add(this.labelControl6);
            this.pnlLoginService.Controls.Add(this.txtPasswordService);
            this.pnlLoginService.Controls.Add(this.txtLoginService);
            this.pnlLoginService.Location = new System.Drawing.Point(23, 199);
            this.pnlLoginService.Name = "pnlLoginService";
            this.pnlLoginService.Size = new System.Drawing.Size(291, 82);
            this.pnlLoginService.TabIndex = 23;
            this.pnlLoginService.Visible = false;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(14, 17);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 13);
            this.labelControl2.TabIndex = 18;
            this.labelControl2.Text = "Usuário";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(151, 17);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(30, 13);
            this.labelControl6.TabIndex = 19;
            this.labelControl6.Text = "Senha";
            // 
            // txtPasswordService
            // 
            this.txtPasswordService.Location = new System.Drawing.Point(151, 36);
            this.txtPasswordService.Name = "txtPasswordService";
            this.txtPasswordService.Size = new System.Drawing.Size(131, 20);
            this.txtPasswordService.TabIndex = 21;
            // 
            // txtLoginService
            // 
            this.txtLoginService.Location = new System.Drawing.Point(14, 36);
            this.txtLoginService.Name = "txtLoginService";
            this.txtLoginService.Size = new System.Drawing.Size(131, 20);
            this.txtLoginService.TabIndex = 20;
            // 
            // chkLoginService
            // 
            this.chkLoginService.Location = new System.Drawing.Point(23, 174);
            this.chkLoginService.Name = "chkLoginService";
            this.chkLoginService.Properties.Caption = "Informar usuário e senha para executar  o serviço";
            this.chkLoginService.Size = new System.Drawing.Size(268, 19);
            this.chkLoginService.TabIndex = 22;
            this.chkLoginService.CheckedChanged += new System.EventHandler(this.chkLoginService_CheckedChanged);
            // 
            // lblRequiredAdminPermission
            // 
            this.lblRequiredAdminPermission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRequiredAdminPermission.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.lblRequiredAdminPermission.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.lblRequiredAdminPermission.Appearance.Options.UseFont = true;
            this.lblRequiredAdminPermission.Appearance.Options.UseForeColor = true;
            this.lblRequiredAdminPermission.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblRequiredAdminPermission.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("lblRequiredAdminPermission.ImageOptions.Image")));
            this.lblRequiredAdminPermission.Location = new System.Drawing.Point(325, 445);
            this.lblRequiredAdminPermission.Name = "lblRequiredAdminPermission";
            this.lblRequiredAdminPermission.Size = new System.Drawing.Size(694, 36);
            this.lblRequiredAdminPermission.TabIndex = 17;
            this.lblRequiredAdminPermission.Text = "Nessa etapa é necessário executar o software como ADMINISTRADOR";
            // 
            // btnStartService
            // 
            this.btnStartService.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnStartService.ImageOptions.Image")));
            this.btnStartService.Location = new System.Drawing.Point(362, 155);
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Size = new System.Drawing.Size(151, 38);
            this.btnStartService.TabIndex = 16;
            this.btnStartService.Text = "Iniciar Serviço";
            this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
            // 
            // lblStatusService
            // 
            this.lblStatusService.Appearance.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.lblStatusService.Appearance.Options.UseFont = true;
            this.lblStatusService.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblStatusService.Location = new System.Drawing.Point(362, 233);
            this.lblStatusService.Name = "lblStatusService";
            this.lblStatusService.Size = new System.Drawing.Size(18, 25);
            this.lblStatusService.TabIndex = 15;
            this.lblStatusService.Text = "--";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Location = new System.Drawing.Point(362, 202);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(212, 25);
            this.labelControl5.TabIndex = 14;
            this.labelControl5.Text = "Status atual do serviço";
            // 
            // btnRemoveService
            // 
            this.btnRemoveService.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveService.ImageOptions.Image")));
            this.btnRemoveService.Location = new System.Drawing.Point(519, 65);
            this.btnRemoveService.Name = "btnRemoveService";
            this.btnRemoveService.Size = new System.Drawing.Size(137, 38);
            this.btnRemoveService.TabIndex = 13;
            this.btnRemoveService.Text = "Remover Serviço";
            this.btnRemoveService.Click += new System.EventHandler(this.btnRemoveService_Click);
            // 
            // btnStopService
            // 
            this.btnStopService.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnStopService.ImageOptions.Image")));
            this.btnStopService.Location = new System.Drawing.Point(519, 155);
            this.btnStopService.Name = "btnStopService";
            this.btnStopService.Size = new System.Drawing.Size(137, 38);
            this.btnStopService.TabIndex = 12;
            this.btnStopService.Text = "Parar Serviço";
            this.btnStopService.Click += new System.EventHandler(this.btnStopService_Click);
            // 
            // btnInstallService
            // 
            this.btnInstallService.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInstallService.ImageOptions.Image")));
            this.btnInstallService.Location = new System.Drawing.Point(362, 65);
            this.btnInstallService.Name = "btnInstallService";
            this.btnInstallService.Size = new System.Drawing.Size(151, 38);
            this.btnInstallService.TabIndex = 11;
            this.btnInstallService.Text = "Instalar Serviço";
            this.btnInstallService.Click += new System.EventHandler(this.btnInstallService_Click);
            // 
            // lookupPluginCondoSyncService
            // 
            this.lookupPluginCondoSyncService.Location = new System.Drawing.Point(23, 22);
            this.lookupPluginCondoSyncService.Name = "lookupPluginCondoSyncService";
            this.lookupPluginCondoSyncService.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.lookupPluginCondoSyncService.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondoSyncService.Properties.Appearance.Options.UseFont = true;
            this.lookupPluginCondoSyncService.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondoSyncService.Properties.AppearanceDisabled.Options.UseFont = true;
            this.lookupPluginCondoSyncService.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondoSyncService.Properties.AppearanceDropDown.Options.UseFont = true;
            this.lookupPluginCondoSyncService.Properties.AppearanceDropDownHeader.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondoSyncService.Properties.AppearanceDropDownHeader.Options.UseFont = true;
            this.lookupPluginCondoSyncService.Properties.AppearanceFocused.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondoSyncService.Properties.AppearanceFocused.Options.UseFont = true;
            this.lookupPluginCondoSyncService.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lookupPluginCondoSyncService.Properties.AppearanceReadOnly.Options.UseFont = true;
            serializableAppearanceObject9.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject9.Options.UseFont = true;
            serializableAppearanceObject10.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject10.Options.UseFont = true;
            serializableAppearanceObject11.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject11.Options.UseFont = true;
            serializableAppearanceObject12.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject12.Options.UseFont = true;
            this.lookupPluginCondoSyncService.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Atualizar status", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "Atualizar status", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.lookupPluginCondoSyncService.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BPC_DESCRIPTION", "Plug-in")});
            this.lookupPluginCondoSyncService.Properties.DisplayMember = "BPC_DESCRIPTION";
            this.lookupPluginCondoSyncService.Properties.NullText = "Escolha uma configuração (plug-in)";
            this.lookupPluginCondoSyncService.Properties.ShowFooter = false;
            this.lookupPluginCondoSyncService.Properties.ShowHeader = false;
            this.lookupPluginCondoSyncService.Properties.ShowLines = false;
            this.lookupPluginCondoSyncService.Properties.ValueMember = "BPC_ID";
            this.lookupPluginCondoSyncService.Size = new System.Drawing.Size(633, 30);
            this.lookupPluginCondoSyncService.TabIndex = 10;
            this.lookupPluginCondoSyncService.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.lookupPluginCondoSyncService_ButtonClick);
            this.lookupPluginCondoSyncService.EditValueChanged += new System.EventHandler(this.lookupPluginCondoSyncService_EditValueChanged);
            // 
            // tpLogs
            // 
            this.tpLogs.Controls.Add(this.btnRefreshLogs);
            this.tpLogs.Controls.Add(this.gcLogs);
            this.tpLogs.Name = "tpLogs";
            this.tpLogs.Size = new System.Drawing.Size(1022, 484);
            this.tpLogs.Text = "Logs de execução";
            // 
            // btnRefreshLogs
            // 
            this.btnRefreshLogs.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRefreshLogs.ImageOptions.Image")));
            this.btnRefreshLogs.Location = new System.Drawing.Point(13, 30);
            this.btnRefreshLogs.Name = "btnRefreshLogs";
            this.btnRefreshLogs.Size = new System.Drawing.Size(131, 38);
            this.btnRefreshLogs.TabIndex = 8;
            this.btnRefreshLogs.Text = "Atualizar";
            this.btnRefreshLogs.Click += new System.EventHandler(this.btnRefreshLogs_Click);
            // 
            // gcLogs
            // 
            this.gcLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcLogs.Location = new System.Drawing.Point(13, 74);
            this.gcLogs.MainView = this.viewLogs;
            this.gcLogs.Name = "gcLogs";
            this.gcLogs.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repLookupBLG_TYPE,
            this.repositoryItemMemoEdit1});
            this.gcLogs.Size = new System.Drawing.Size(995, 395);
            this.gcLogs.TabIndex = 7;
            this.gcLogs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewLogs});
            // 
            // viewLogs
            // 
            this.viewLogs.ColumnPanelRowHeight = 1;
            this.viewLogs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colBLG_DESC,
            this.colBLG_DATE,
            this.colBLG_TYPE,
            this.colBLG_LOG});
            this.viewLogs.GridControl = this.gcLogs;
            this.viewLogs.Name = "viewLogs";
            this.viewLogs.RowHeight = 75;
            this.viewLogs.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colBLG_DATE, DevExpress.Data.ColumnSortOrder.Descending)});
            // 
            // colBLG_DESC
            // 
            this.colBLG_DESC.Caption = "Mensgem";
            this.colBLG_DESC.FieldName = "BLG_DESC";
            this.colBLG_DESC.Name = "colBLG_DESC";
            this.colBLG_DESC.OptionsColumn.AllowEdit = false;
            this.colBLG_DESC.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colBLG_DESC.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colBLG_DESC.OptionsColumn.AllowMove = false;
            this.colBLG_DESC.OptionsColumn.AllowShowHide = false;
            this.colBLG_DESC.OptionsColumn.AllowSize = false;
            this.colBLG_DESC.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colBLG_DESC.OptionsFilter.AllowAutoFilter = false;
            this.colBLG_DESC.OptionsFilter.AllowFilter = false;
            this.colBLG_DESC.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.colBLG_DESC.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            this.colBLG_DESC.Visible = true;
            this.colBLG_DESC.VisibleIndex = 0;
            this.colBLG_DESC.Width = 332;
            // 
            // colBLG_DATE
            // 
            this.colBLG_DATE.Caption = "Data";
            this.colBLG_DATE.DisplayFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            this.colBLG_DATE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colBLG_DATE.FieldName = "BLG_DATE";
            this.colBLG_DATE.Name = "colBLG_DATE";
            this.colBLG_DATE.OptionsColumn.AllowEdit = false;
            this.colBLG_DATE.Visible = true;
            this.colBLG_DATE.VisibleIndex = 1;
            this.colBLG_DATE.Width = 152;
            // 
            // colBLG_TYPE
            // 
            this.colBLG_TYPE.Caption = "Tipo";
            this.colBLG_TYPE.ColumnEdit = this.repLookupBLG_TYPE;
            this.colBLG_TYPE.FieldName = "BLG_TYPE";
            this.colBLG_TYPE.Name = "colBLG_TYPE";
            this.colBLG_TYPE.OptionsColumn.AllowEdit = false;
            this.colBLG_TYPE.Visible = true;
            this.colBLG_TYPE.VisibleIndex = 2;
            this.colBLG_TYPE.Width = 101;
            // 
            // repLookupBLG_TYPE
            // 
            this.repLookupBLG_TYPE.AutoHeight = false;
            this.repLookupBLG_TYPE.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repLookupBLG_TYPE.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Tipo")});
            this.repLookupBLG_TYPE.DisplayMember = "Name";
            this.repLookupBLG_TYPE.Name = "repLookupBLG_TYPE";
            this.repLookupBLG_TYPE.NullText = "";
            this.repLookupBLG_TYPE.ShowFooter = false;
            this.repLookupBLG_TYPE.ShowHeader = false;
            this.repLookupBLG_TYPE.ShowLines = false;
            this.repLookupBLG_TYPE.ValueMember = "Id";
            // 
            // colBLG_LOG
            // 
            this.colBLG_LOG.Caption = "Log detalhado";
            this.colBLG_LOG.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colBLG_LOG.FieldName = "BLG_LOG";
            this.colBLG_LOG.Name = "colBLG_LOG";
            this.colBLG_LOG.Visible = true;
            this.colBLG_LOG.VisibleIndex = 3;
            this.colBLG_LOG.Width = 543;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // BiometryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcPrincipal);
            this.Name = "BiometryControl";
            this.Size = new System.Drawing.Size(1028, 512);
            ((System.ComponentModel.ISupportInitialize)(this.tcPrincipal)).EndInit();
            this.tcPrincipal.ResumeLayout(false);
            this.tpInfo.ResumeLayout(false);
            this.tpInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lookupPluginCondo.Properties)).EndInit();
            this.tpGeral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabPane1)).EndInit();
            this.tabPane1.ResumeLayout(false);
            this.tbDB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDataDBConfgClient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewDataDBConfgClient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemLkpBCC_PROVIDER)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemTextPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckWindowsSecurity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.tbAPI.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDataAPIConfgClient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewDataAPIConfigClient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTokenEdit1)).EndInit();
            this.tbPlugins.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDataPluginCondo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewDataPluginCondo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookUpPlugin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookUpBCC_ID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCheckBPC_DEFAULT)).EndInit();
            this.tpSync.ResumeLayout(false);
            this.tpSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTimeout)).EndInit();
            this.pnlTimeout.ResumeLayout(false);
            this.pnlTimeout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtHour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLoginService)).EndInit();
            this.pnlLoginService.ResumeLayout(false);
            this.pnlLoginService.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPasswordService.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginService.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLoginService.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupPluginCondoSyncService.Properties)).EndInit();
            this.tpLogs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcLogs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewLogs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookupBLG_TYPE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl tcPrincipal;
        private DevExpress.XtraTab.XtraTabPage tpGeral;
        private DevExpress.XtraTab.XtraTabPage tpInfo;
        private DevExpress.XtraTab.XtraTabPage tpSync;
        private DevExpress.XtraEditors.LabelControl lblLastDateSync;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl lblStatusSync;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.LabelControl lblNextDateSync;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SimpleButton btnForceSync;
        private DevExpress.XtraTab.XtraTabPage tbPlugins;
        private DevExpress.XtraEditors.SimpleButton btnNewPluginCondo;
        private DevExpress.XtraEditors.SimpleButton btnRemovePluginCondo;
        private DevExpress.XtraEditors.SimpleButton btnSavePluginCondo;
        private DevExpress.XtraGrid.GridControl gcDataPluginCondo;
        private DevExpress.XtraGrid.Views.Grid.GridView viewDataPluginCondo;
        private DevExpress.XtraGrid.Columns.GridColumn gcBPN_ID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repLookUpPlugin;
        private DevExpress.XtraGrid.Columns.GridColumn gcBPC_DESCRIPTION;
        private DevExpress.XtraGrid.Columns.GridColumn gcBPC_DEFAULT;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repCheckBPC_DEFAULT;
        private DevExpress.XtraGrid.Columns.GridColumn gcBCC_ID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repLookUpBCC_ID;
        private DevExpress.XtraEditors.LookUpEdit lookupPluginCondo;
        private DevExpress.XtraTab.XtraTabPage tpLogs;
        private DevExpress.XtraEditors.SimpleButton btnRefreshLogs;
        private DevExpress.XtraGrid.GridControl gcLogs;
        private DevExpress.XtraGrid.Views.Grid.GridView viewLogs;
        private DevExpress.XtraGrid.Columns.GridColumn colBLG_DESC;
        private DevExpress.XtraGrid.Columns.GridColumn colBLG_DATE;
        private DevExpress.XtraGrid.Columns.GridColumn colBLG_TYPE;
        private DevExpress.XtraGrid.Columns.GridColumn colBLG_LOG;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repLookupBLG_TYPE;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraEditors.LookUpEdit lookupPluginCondoSyncService;
        private DevExpress.XtraEditors.SimpleButton btnStopService;
        private DevExpress.XtraEditors.SimpleButton btnInstallService;
        private DevExpress.XtraEditors.SimpleButton btnRemoveService;
        private DevExpress.XtraEditors.LabelControl lblStatusService;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SimpleButton btnStartService;
        private DevExpress.XtraEditors.LabelControl lblRequiredAdminPermission;
        private DevExpress.XtraEditors.PanelControl pnlLoginService;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtPasswordService;
        private DevExpress.XtraEditors.TextEdit txtLoginService;
        private DevExpress.XtraEditors.CheckEdit chkLoginService;
        private DevExpress.XtraEditors.SimpleButton btnGeneralParameters;
        private DevExpress.XtraBars.Navigation.TabPane tabPane1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tbDB;
        private DevExpress.XtraGrid.GridControl gcDataDBConfgClient;
        private DevExpress.XtraGrid.Views.Grid.GridView viewDataDBConfgClient;
        private DevExpress.XtraGrid.Columns.GridColumn gColBCC_PROVIDER;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repItemLkpBCC_PROVIDER;
        private DevExpress.XtraGrid.Columns.GridColumn gcBCC_DESCRIPTION;
        private DevExpress.XtraGrid.Columns.GridColumn gColBCC_SERVER;
        private DevExpress.XtraGrid.Columns.GridColumn gColBCC_INSTANCE;
        private DevExpress.XtraGrid.Columns.GridColumn gColBCC_USER;
        private DevExpress.XtraGrid.Columns.GridColumn gColBCC_PASSWORD;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repItemTextPassword;
        private DevExpress.XtraGrid.Columns.GridColumn gColBCC_WINDOWS_INTEGRATED_SECURITY;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckWindowsSecurity;
        private DevExpress.XtraEditors.SimpleButton btnNewDBConfgClient;
        private DevExpress.XtraEditors.SimpleButton btnSaveDBConfgClient;
        private DevExpress.XtraEditors.SimpleButton btnRemoveDBConfgClient;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tbAPI;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.SimpleButton btnNewAPIConfgClient;
        private DevExpress.XtraEditors.SimpleButton btnSaveAPIConfgClient;
        private DevExpress.XtraEditors.SimpleButton btnRemoveAPIConfgClient;
        private DevExpress.XtraGrid.GridControl gcDataAPIConfgClient;
        private DevExpress.XtraGrid.Views.Grid.GridView viewDataAPIConfigClient;
        private DevExpress.XtraGrid.Columns.GridColumn gColBCC_SERVER_forAPI;
        private DevExpress.XtraGrid.Columns.GridColumn gColBCC_USER_forAPI;
        private DevExpress.XtraGrid.Columns.GridColumn gColBCC_PASSWORD_forAPI;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTokenEdit repositoryItemTokenEdit1;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraGrid.Columns.GridColumn gcBCC_DESCRIPTION_forAPI;
        private DevExpress.XtraEditors.SimpleButton btnGeneralParameters02;
        private DevExpress.XtraEditors.PanelControl pnlTimeout;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit txtHour;
        private DevExpress.XtraEditors.TextEdit txtTimeout;
    }
}
