using Win.Common.Model.AccessControl;

namespace Win.Common.Model.Db
{
    /// <summary>
    /// Fields of the visitor's label, taken from the guest book entry; each property fills the
    /// template object of the same name.
    /// </summary>
    public class Printer
    {
        public Printer(GuestBookItemClient guestBook)
        {
            Condominio = guestBook?.CON_NAME;
            Nome = guestBook?.CGB_NAME;
            Bloco = guestBook?.BlockName;
            Unidade = guestBook?.UnitName;
            Tipo = guestBook?.CGT_NAME;
            Entrada = guestBook == null ? null : guestBook.CGB_DATEIN.ToString("dd/MM/yyyy HH:mm");
        }

        public string Condominio { get; }
        public string Nome { get; }
        public string Bloco { get; }
        public string Unidade { get; }
        public string Tipo { get; }
        public string Entrada { get; }

        /// <summary>
        /// A label needs the visitor's name and the visited unit.
        /// </summary>
        public bool HasInformationEnough()
        {
            return !string.IsNullOrEmpty(Nome) && !string.IsNullOrEmpty(Unidade);
        }
    }
}
