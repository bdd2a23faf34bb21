namespace Win.MDIClient.Controls
{
    partial class PrintConfigControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintConfigControl));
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
            this.tcPrincipal = new DevExpress.XtraTab.XtraTabControl();
            this.tbPlugins = new DevExpress.XtraTab.XtraTabPage();
            this.btnNewPluginCondo = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemovePluginCondo = new DevExpress.XtraEditors.SimpleButton();
            this.gcDataPluginCondo = new DevExpress.XtraGrid.GridControl();
            this.viewDataPluginCondo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcBPN_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repLookUpPlugin = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcBPN_ID_AUX = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repLookUpBPN_ID_AUX = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcBPC_DESCRIPTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repCheckBPC_DEFAULT = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnSavePluginCondo = new DevExpress.XtraEditors.SimpleButton();
            this.tbPrinterService = new DevExpress.XtraTab.XtraTabPage();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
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
            ((System.ComponentModel.ISupportInitialize)(this.tcPrincipal)).BeginInit();
            this.tcPrincipal.SuspendLayout();
            this.tbPlugins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDataPluginCondo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewDataPluginCondo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookUpPlugin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookUpBPN_ID_AUX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCheckBPC_DEFAULT)).BeginInit();
            this.tbPrinterService.SuspendLayout();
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
            this.SuspendLayout();
            // 
            // tcPrincipal
            // 
            this.tcPrincipal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPrincipal.Location = new System.Drawing.Point(0, 0);
            this.tcPrincipal.Name = "tcPrincipal";
            this.tcPrincipal.SelectedTabPage = this.tbPlugins;
            this.tcPrincipal.Size = new System.Drawing.Size(1024, 500);
            this.tcPrincipal.TabIndex = 5;
            this.tcPrincipal.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tbPlugins,
            this.tbPrinterService,
            this.tpLogs});
            // 
            // tbPlugins
            // 
            this.tbPlugins.Controls.Add(this.btnNewPluginCondo);
            this.tbPlugins.Controls.Add(this.btnRemovePluginCondo);
            this.tbPlugins.Controls.Add(this.gcDataPluginCondo);
            this.tbPlugins.Controls.Add(this.btnSavePluginCondo);
            this.tbPlugins.Name = "tbPlugins";
            this.tbPlugins.Size = new System.Drawing.Size(1018, 472);
            this.tbPlugins.Text = "Configurar impressora";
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
            this.repLookUpBPN_ID_AUX});
            this.gcDataPluginCondo.Size = new System.Drawing.Size(991, 382);
            this.gcDataPluginCondo.TabIndex = 4;
            this.gcDataPluginCondo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewDataPluginCondo});
            // 
            // viewDataPluginCondo
            // 
            this.viewDataPluginCondo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcBPN_ID,
            this.gcBPN_ID_AUX,
            this.gcBPC_DESCRIPTION});
            this.viewDataPluginCondo.GridControl = this.gcDataPluginCondo;
            this.viewDataPluginCondo.Name = "viewDataPluginCondo";
            // 
            // gcBPN_ID
            // 
            this.gcBPN_ID.Caption = "Impressora";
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
            this.gcBPN_ID.Width = 191;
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
            this.repLookUpPlugin.NullText = "Escolha um modelo";
            this.repLookUpPlugin.ShowFooter = false;
            this.repLookUpPlugin.ShowLines = false;
            this.repLookUpPlugin.ValueMember = "BPN_ID";
            // 
            // gcBPN_ID_AUX
            // 
            this.gcBPN_ID_AUX.Caption = "Tipo do papel/etiqueta";
            this.gcBPN_ID_AUX.ColumnEdit = this.repLookUpBPN_ID_AUX;
            this.gcBPN_ID_AUX.FieldName = "BPN_ID_AUX";
            this.gcBPN_ID_AUX.Name = "gcBPN_ID_AUX";
            this.gcBPN_ID_AUX.Visible = true;
            this.gcBPN_ID_AUX.VisibleIndex = 1;
            this.gcBPN_ID_AUX.Width = 190;
            // 
            // repLookUpBPN_ID_AUX
            // 
            this.repLookUpBPN_ID_AUX.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.repLookUpBPN_ID_AUX.AutoHeight = false;
            this.repLookUpBPN_ID_AUX.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repLookUpBPN_ID_AUX.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BPN_FACTORY_NAME", "Tipo", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.False)});
            this.repLookUpBPN_ID_AUX.DisplayMember = "BPN_FACTORY_NAME";
            this.repLookUpBPN_ID_AUX.Name = "repLookUpBPN_ID_AUX";
            this.repLookUpBPN_ID_AUX.NullText = "Informe um tipo";
            this.repLookUpBPN_ID_AUX.ValueMember = "BPN_ID";
            // 
            // gcBPC_DESCRIPTION
            // 
            this.gcBPC_DESCRIPTION.Caption = "Descrição";
            this.gcBPC_DESCRIPTION.FieldName = "BPC_DESCRIPTION";
            this.gcBPC_DESCRIPTION.Name = "gcBPC_DESCRIPTION";
            this.gcBPC_DESCRIPTION.Visible = true;
            this.gcBPC_DESCRIPTION.VisibleIndex = 2;
            this.gcBPC_DESCRIPTION.Width = 460;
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
            // tbPrinterService
            // 
            this.tbPrinterService.Controls.Add(this.simpleButton1);
            this.tbPrinterService.Controls.Add(this.pnlLoginService);
            this.tbPrinterService.Controls.Add(this.chkLoginService);
            this.tbPrinterService.Controls.Add(this.lblRequiredAdminPermission);
            this.tbPrinterService.Controls.Add(this.btnStartService);
            this.tbPrinterService.Controls.Add(this.lblStatusService);
            this.tbPrinterService.Controls.Add(this.labelControl5);
            this.tbPrinterService.Controls.Add(this.btnRemoveService);
            this.tbPrinterService.Controls.Add(this.btnStopService);
            this.tbPrinterService.Controls.Add(this.btnInstallService);
            this.tbPrinterService.Controls.Add(this.lookupPluginCondoSyncService);
            this.tbPrinterService.Name = "tbPrinterService";
            this.tbPrinterService.Size = new System.Drawing.Size(1018, 472);
            this.tbPrinterService.Text = "Serviço para impressão";
            // 
            // simpleButton1
            // 
            this.simpleButton1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton1.ImageOptions.Image")));
            this.simpleButton1.Location = new System.Drawing.Point(13, 248);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(151, 38);
            this.simpleButton1.TabIndex = 34;
            this.simpleButton1.Text = "Teste local";
            this.simpleButton1.Visible = false;
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // pnlLoginService
            // 
            this.pnlLoginService.Controls.Add(this.labelControl2);
            this.pnlLoginService.Controls.Add(this.labelControl6);
            this.pnlLoginService.Controls.Add(this.txtPasswordService);
            this.pnlLoginService.Controls.Add(this.txtLoginService);
            this.pnlLoginService.Location = new System.Drawing.Point(353, 129);
            this.pnlLoginService.Name = "pnlLoginService";
            this.pnlLoginService.Size = new System.Drawing.Size(291, 82);
            this.pnlLoginService.TabIndex = 33;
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
            this.chkLoginService.Location = new System.Drawing.Point(353, 104);
            this.chkLoginService.Name = "chkLoginService";
            this.chkLoginService.Properties.Caption = "Informar usuário e senha para executar  o serviço";
            this.chkLoginService.Size = new System.Drawing.Size(268, 19);
            this.chkLoginService.TabIndex = 32;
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
            this.lblRequiredAdminPermission.Location = new System.Drawing.Point(311, 424);
            this.lblRequiredAdminPermission.Name = "lblRequiredAdminPermission";
            this.lblRequiredAdminPermission.Size = new System.Drawing.Size(694, 36);
            this.lblRequiredAdminPermission.TabIndex = 31;
            this.lblRequiredAdminPermission.Text = "Nessa etapa é necessário executar o software como ADMINISTRADOR";
            // 
            // btnStartService
            // 
            this.btnStartService.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnStartService.ImageOptions.Image")));
            this.btnStartService.Location = new System.Drawing.Point(13, 60);
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Size = new System.Drawing.Size(131, 38);
            this.btnStartService.TabIndex = 30;
            this.btnStartService.Text = "Iniciar Serviço";
            this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
            // 
            // lblStatusService
            // 
            this.lblStatusService.Appearance.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.lblStatusService.Appearance.Options.UseFont = true;
            this.lblStatusService.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblStatusService.Location = new System.Drawing.Point(13, 138);
            this.lblStatusService.Name = "lblStatusService";
            this.lblStatusService.Size = new System.Drawing.Size(18, 25);
            this.lblStatusService.TabIndex = 29;
            this.lblStatusService.Text = "--";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Location = new System.Drawing.Point(13, 107);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(212, 25);
            this.labelControl5.TabIndex = 28;
            this.labelControl5.Text = "Status atual do serviço";
            // 
            // btnRemoveService
            // 
            this.btnRemoveService.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveService.ImageOptions.Image")));
            this.btnRemoveService.Location = new System.Drawing.Point(509, 60);
            this.btnRemoveService.Name = "btnRemoveService";
            this.btnRemoveService.Size = new System.Drawing.Size(137, 38);
            this.btnRemoveService.TabIndex = 27;
            this.btnRemoveService.Text = "Remover Serviço";
            this.btnRemoveService.Click += new System.EventHandler(this.btnRemoveService_Click);
            // 
            // btnStopService
            // 
            this.btnStopService.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnStopService.ImageOptions.Image")));
            this.btnStopService.Location = new System.Drawing.Point(150, 60);
            this.btnStopService.Name = "btnStopService";
            this.btnStopService.Size = new System.Drawing.Size(131, 38);
            this.btnStopService.TabIndex = 26;
            this.btnStopService.Text = "Parar Serviço";
            this.btnStopService.Click += new System.EventHandler(this.btnStopService_Click);
            // 
            // btnInstallService
            // 
            this.btnInstallService.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnInstallService.ImageOptions.Image")));
            this.btnInstallService.Location = new System.Drawing.Point(353, 60);
            this.btnInstallService.Name = "btnInstallService";
            this.btnInstallService.Size = new System.Drawing.Size(151, 38);
            this.btnInstallService.TabIndex = 25;
            this.btnInstallService.Text = "Instalar Serviço";
            this.btnInstallService.Click += new System.EventHandler(this.btnInstallService_Click);
            // 
            // lookupPluginCondoSyncService
            // 
            this.lookupPluginCondoSyncService.Location = new System.Drawing.Point(13, 13);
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
            serializableAppearanceObject1.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject1.Options.UseFont = true;
            serializableAppearanceObject2.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject2.Options.UseFont = true;
            serializableAppearanceObject3.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject3.Options.UseFont = true;
            serializableAppearanceObject4.Font = new System.Drawing.Font("Tahoma", 14F);
            serializableAppearanceObject4.Options.UseFont = true;
            this.lookupPluginCondoSyncService.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Atualizar status", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Atualizar status", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.lookupPluginCondoSyncService.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BPC_DESCRIPTION", "Plug-in")});
            this.lookupPluginCondoSyncService.Properties.DisplayMember = "BPC_DESCRIPTION";
            this.lookupPluginCondoSyncService.Properties.NullText = "Escolha uma configuração (plug-in)";
            this.lookupPluginCondoSyncService.Properties.ShowFooter = false;
            this.lookupPluginCondoSyncService.Properties.ShowHeader = false;
            this.lookupPluginCondoSyncService.Properties.ShowLines = false;
            this.lookupPluginCondoSyncService.Properties.ValueMember = "BPC_ID";
            this.lookupPluginCondoSyncService.Size = new System.Drawing.Size(633, 30);
            this.lookupPluginCondoSyncService.TabIndex = 24;
            this.lookupPluginCondoSyncService.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.lookupPluginCondoSyncService_ButtonClick);
            this.lookupPluginCondoSyncService.EditValueChanged += new System.EventHandler(this.lookupPluginCondoSyncService_EditValueChanged);
            // 
            // tpLogs
            // 
            this.tpLogs.Controls.Add(this.btnRefreshLogs);
            this.tpLogs.Controls.Add(this.gcLogs);
            this.tpLogs.Name = "tpLogs";
            this.tpLogs.Size = new System.Drawing.Size(1018, 472);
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
            this.gcLogs.Size = new System.Drawing.Size(991, 383);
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
            // PrintConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcPrincipal);
            this.Name = "PrintConfigControl";
            this.Size = new System.Drawing.Size(1024, 500);
            ((System.ComponentModel.ISupportInitialize)(this.tcPrincipal)).EndInit();
            this.tcPrincipal.ResumeLayout(false);
            this.tbPlugins.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDataPluginCondo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewDataPluginCondo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookUpPlugin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repLookUpBPN_ID_AUX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCheckBPC_DEFAULT)).EndInit();
            this.tbPrinterService.ResumeLayout(false);
            this.tbPrinterService.PerformLayout();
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
            this.ResumeLayout(false);

        }

        private DevExpress.XtraTab.XtraTabControl tcPrincipal;
        private DevExpress.XtraTab.XtraTabPage tbPlugins;
        private DevExpress.XtraEditors.SimpleButton btnNewPluginCondo;
        private DevExpress.XtraEditors.SimpleButton btnRemovePluginCondo;
        private DevExpress.XtraGrid.GridControl gcDataPluginCondo;
        private DevExpress.XtraGrid.Views.Grid.GridView viewDataPluginCondo;
        private DevExpress.XtraGrid.Columns.GridColumn gcBPN_ID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repLookUpPlugin;
        private DevExpress.XtraGrid.Columns.GridColumn gcBPN_ID_AUX;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repLookUpBPN_ID_AUX;
        private DevExpress.XtraGrid.Columns.GridColumn gcBPC_DESCRIPTION;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repCheckBPC_DEFAULT;
        private DevExpress.XtraEditors.SimpleButton btnSavePluginCondo;
        private DevExpress.XtraTab.XtraTabPage tpLogs;
        private DevExpress.XtraEditors.SimpleButton btnRefreshLogs;
        private DevExpress.XtraGrid.GridControl gcLogs;
        private DevExpress.XtraGrid.Views.Grid.GridView viewLogs;
        private DevExpress.XtraGrid.Columns.GridColumn colBLG_DESC;
        private DevExpress.XtraGrid.Columns.GridColumn colBLG_DATE;
        private DevExpress.XtraGrid.Columns.GridColumn colBLG_TYPE;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repLookupBLG_TYPE;
        private DevExpress.XtraGrid.Columns.GridColumn colBLG_LOG;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraTab.XtraTabPage tbPrinterService;
        private DevExpress.XtraEditors.PanelControl pnlLoginService;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtPasswordService;
        private DevExpress.XtraEditors.TextEdit txtLoginService;
        private DevExpress.XtraEditors.CheckEdit chkLoginService;
        private DevExpress.XtraEditors.LabelControl lblRequiredAdminPermission;
        private DevExpress.XtraEditors.SimpleButton btnStartService;
        private DevExpress.XtraEditors.LabelControl lblStatusService;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SimpleButton btnRemoveService;
        private DevExpress.XtraEditors.SimpleButton btnStopService;
        private DevExpress.XtraEditors.SimpleButton btnInstallService;
        private DevExpress.XtraEditors.LookUpEdit lookupPluginCondoSyncService;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
    }
}
