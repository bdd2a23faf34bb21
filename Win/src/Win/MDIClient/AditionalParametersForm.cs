using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Module.Common;
using NorviLio;
using Win.Common;

namespace Win.MDIClient
{
    /// <summary>
    /// Extended (general) parameters of a plug-in in the chosen condominium: read, edited, saved
    /// and removed on the central server.
    /// </summary>
    public class AditionalParametersForm : Form
    {
        private readonly string _bpnId;
        private readonly BindingList<ExtendedParamItem> _params = new BindingList<ExtendedParamItem>();

        #region Controles
        private readonly DataGridView gridParams = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly Button btnNew = new Button { Text = "Novo", AutoSize = true };
        private readonly Button btnSave = new Button { Text = "Salvar", AutoSize = true };
        private readonly Button btnRemove = new Button { Text = "Remover", AutoSize = true };
        #endregion

        public AditionalParametersForm(string bpnId)
        {
            _bpnId = bpnId;
            Text = "Parâmetros Gerais";
            Size = new System.Drawing.Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            gridParams.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(ExtendedParamItem.BEP_TYPE), HeaderText = "Tipo" });
            gridParams.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(ExtendedParamItem.BEP_VALUE_1), HeaderText = "Valor" });
            gridParams.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(ExtendedParamItem.BEP_VALUE_2), HeaderText = "Valor complementar" });
            gridParams.DataSource = _params;
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { btnNew, btnSave, btnRemove });
            Controls.Add(gridParams);
            Controls.Add(bar);

            btnNew.Click += (s, e) => _params.Add(new ExtendedParamItem { CON_ID = WinAppContext.SelectedCondoId, BPN_ID = _bpnId });
            btnSave.Click += btnSave_Click;
            btnRemove.Click += btnRemove_Click;
            Load += async (s, e) => await LoadParamsAsync();
        }

        private ApiBiometryExtendedParam Api => new ApiBiometryExtendedParam(WinAppContext.AuthenticationTicket);

        /// <summary>
        /// The form stays disabled while the list is read, so nothing typed is lost when it arrives.
        /// </summary>
        private async Task LoadParamsAsync()
        {
            Enabled = false;
            try
            {
                var items = await Api.GetExtendedParams(WinAppContext.SelectedCondoId, _bpnId);
                _params.Clear();
                foreach (var item in items ?? Enumerable.Empty<ExtendedParamItem>())
                    _params.Add(item);
            }
            finally
            {
                Enabled = true;
            }
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            gridParams.EndEdit();
            if (_params.Any(p => string.IsNullOrWhiteSpace(p.BEP_TYPE)))
            {
                MessageBox.Show("Informe o tipo de todos os parâmetros", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (_params.Count > 0 && !await Api.PostExtendedParam(_params.ToList()))
                MessageBox.Show("Falha ao salvar os parâmetros", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            await LoadParamsAsync();
        }

        private async void btnRemove_Click(object sender, EventArgs e)
        {
            if (!(gridParams.CurrentRow?.DataBoundItem is ExtendedParamItem item))
                return;
            if (MessageBox.Show("Remover parâmetro selecionado?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // Only a saved parameter has an id on the server; a new one is just dropped.
            if (!string.IsNullOrEmpty(item.BEP_ID))
                await Api.DeleteExtendedParam(item.BEP_ID);
            _params.Remove(item);
        }
    }
}
