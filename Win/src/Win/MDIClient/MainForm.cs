using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dashboard.Windows;
using Win.Client;
using Win.Common;
using Win.MDIClient.Controls;

namespace Win.MDIClient
{
    /// <summary>
    /// Main window: signs the user in, offers the ticket's condominiums and opens the biometry
    /// and print panels of the chosen condominium, each in its own tab.
    /// </summary>
    public class MainForm : Form
    {
        #region Controles
        private readonly TextBox txtUser = new TextBox { Width = 120 };
        private readonly TextBox txtPassword = new TextBox { Width = 120, PasswordChar = '*' };
        private readonly Button btnLogin = new Button { Text = "Entrar", AutoSize = true };
        private readonly ComboBox cboCondo = new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDownList, Enabled = false, DisplayMember = "Name", ValueMember = "ConId" };
        private readonly Button btnBiometry = new Button { Text = "Biometria", AutoSize = true, Enabled = false };
        private readonly Button btnPrint = new Button { Text = "Impressão", AutoSize = true, Enabled = false };
        private readonly Button btnRefresh = new Button { Text = "Atualizar", AutoSize = true };
        private readonly Button btnClose = new Button { Text = "Fechar", AutoSize = true };
        private readonly TabControl tabPanels = new TabControl { Dock = DockStyle.Fill };
        #endregion

        public MainForm()
        {
            Text = "Configuração de integrações";
            Size = new System.Drawing.Size(1100, 720);
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
            bar.Controls.AddRange(new Control[] { Caption("Usuário"), txtUser, Caption("Senha"), txtPassword, btnLogin,
                Caption("Condomínio"), cboCondo, btnBiometry, btnPrint, btnRefresh, btnClose });
            Controls.Add(tabPanels);
            Controls.Add(bar);
            AcceptButton = btnLogin;

            btnLogin.Click += btnLogin_Click;
            cboCondo.SelectedIndexChanged += cboCondo_SelectedIndexChanged;
            btnBiometry.Click += (s, e) => OpenPanel<BiometryControl>("Biometria");
            btnPrint.Click += (s, e) => OpenPanel<PrintConfigControl>("Impressão");
            btnRefresh.Click += (s, e) => (tabPanels.SelectedTab?.Controls[0] as IUserControl)?.RefreshUserControl();
            btnClose.Click += (s, e) => ClosePanel(tabPanels.SelectedTab);
            FormClosing += (s, e) => { while (tabPanels.TabCount > 0) ClosePanel(tabPanels.TabPages[0]); };
        }

        private static Label Caption(string text) => new Label { Text = text, AutoSize = true, Margin = new Padding(6, 8, 0, 0) };

        #region Autenticação
        private async void btnLogin_Click(object sender, EventArgs e)
        {
            await LoginAsync();
        }

        /// <summary>
        /// Asks the central server for the ticket; a failure (server down, wrong password) is
        /// shown to the user and the window waits for another try.
        /// </summary>
        private async Task LoginAsync()
        {
            btnLogin.Enabled = false;
            try
            {
                var ticket = await new TokenProxy().RequestTokenAsync(new AuthRequest { User = txtUser.Text, Password = txtPassword.Text });
                if (ticket == null || !ticket.UserAuthenticated)
                    throw new Exception("Usuário ou senha inválidos");
                WinAppContext.SetAuthTicket(ticket, txtPassword.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Falha ao autenticar{Environment.NewLine}{ex.GetBaseException().Message}", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                btnLogin.Enabled = true;
            }
            // Binding the list already chooses the first condominium (SelectedIndexChanged).
            cboCondo.DataSource = WinAppContext.CondoList.ToList();
            cboCondo.Enabled = true;
        }
        #endregion

        #region Painéis
        /// <summary>
        /// The chosen condominium holds for the panels opened from now on; those open for another
        /// condominium are closed.
        /// </summary>
        private void cboCondo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(cboCondo.SelectedItem is CondoItem condo))
                return;
            while (tabPanels.TabCount > 0)
                ClosePanel(tabPanels.TabPages[0]);
            WinAppContext.SelectedCondoId = condo.ConId;
            btnBiometry.Enabled = btnPrint.Enabled = true;
        }

        private void OpenPanel<T>(string title) where T : UserControl, IUserControl, new()
        {
            var page = tabPanels.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Controls.Count > 0 && p.Controls[0] is T);
            if (page == null)
            {
                page = new TabPage(title);
                page.Controls.Add(new T { Dock = DockStyle.Fill });
                tabPanels.TabPages.Add(page);
            }
            tabPanels.SelectedTab = page;
        }

        private void ClosePanel(TabPage page)
        {
            if (page == null)
                return;
            (page.Controls[0] as IUserControl)?.ClosingUserControl();
            tabPanels.TabPages.Remove(page);
            page.Dispose();
        }
        #endregion
    }
}
