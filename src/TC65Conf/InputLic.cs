using System;
using System.Windows.Forms;

namespace TC65Conf
{
    /// <summary>
    /// Показывает пользовательский код для разработчика и принимает полученную лицензию.
    /// </summary>
    public partial class InputLic : Form
    {
        public string Lic
        {
            // Trimmed, so a licence of only whitespace counts as empty.
            get { return edLic.Text.Trim(); }
        }

        public InputLic(string key)
        {
            InitializeComponent();

            edKey.Text = key;
        }

        private void btPost_Click(object sender, EventArgs e)
        {
            if (Lic.Length == 0)
            {
                MessageBox.Show("Не введена лицензия", "Ошибка");
                // Without this, btPost's DialogResult of OK would close the dialog with an empty
                // licence.
                this.DialogResult = DialogResult.None;
            }
        }
    }
}
