/*
 * Wraps a string identifier as an enum-like guestbook type. Each static property builds a new
 * instance from one fixed constant, and Value and ToString both return that string. Because every
 * access creates a fresh object and the class does not override Equals, two instances compare by
 * reference, so compare Value instead. To implements IEnumConverter by building an instance from
 * any object's ToString text.
 */
namespace Module.Common.Enum
{
    using System;
    using Module.Common.Interfaces;

    [Serializable]
    public class EnumCondoGuestbookType : IEnumConverter
    {
        #region Instances

        /// <summary>
        /// These identifier strings become Value; the string constructor does not check against
        /// them and accepts any text as is.
        /// </summary>
        private const string INTEGRANTE = "17b4bb3b-bdad-11e7-b2d7-6c0b8496fd45";

        private const string CARGA = "487cbe56-7afa-11e8-8edb-986018576d1d";

        private const string DELIVERY = "60497799-7afd-11e8-8edb-986018576d1d";

        private const string OUTROS = "b9a3a3a4-7afa-11e8-8edb-986018576d1d";

        private const string PASSANTE = "321e5525-c9df-11e9-ac51-bc09f8c2e227";

        private const string VISITANTE = "e33a7895-2513-11e7-a05c-6c0b8496fd45";

        private const string PESSOA_AUTORIZADA = "eb815857-2513-11e7-a05c-6c0b8496fd45";

        private const string PRESTADOR_SERVICO = "f347e0f2-2513-11e7-a05c-6c0b8496fd45";

        private const string TEMPORARIO = "cf7765fe-8f52-11e8-87e3-74884eeec1fb";

        #endregion

        #region Fields

        private string _value;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Value null, so ToString also returns null.
        /// </summary>
        public EnumCondoGuestbookType()
        {
        }

        public EnumCondoGuestbookType(string value)
        {
            this._value = value;
        }

        #endregion

        public string Value => this._value;

        public static EnumCondoGuestbookType Integrante => new EnumCondoGuestbookType(INTEGRANTE);

        public static EnumCondoGuestbookType Carga => new EnumCondoGuestbookType(CARGA);

        public static EnumCondoGuestbookType Delivery => new EnumCondoGuestbookType(DELIVERY);

        public static EnumCondoGuestbookType Outros => new EnumCondoGuestbookType(OUTROS);

        public static EnumCondoGuestbookType Passante => new EnumCondoGuestbookType(PASSANTE);

        public static EnumCondoGuestbookType Visitante => new EnumCondoGuestbookType(VISITANTE);

        public static EnumCondoGuestbookType PessoaAutorizada =>
            new EnumCondoGuestbookType(PESSOA_AUTORIZADA);

        public static EnumCondoGuestbookType PrestadorServico =>
            new EnumCondoGuestbookType(PRESTADOR_SERVICO);

        public static EnumCondoGuestbookType Temporario => new EnumCondoGuestbookType(TEMPORARIO);

        /// <summary>
        /// Calls value.ToString(), so a null argument throws NullReferenceException; To(Visitante)
        /// yields a new instance with the same Value.
        /// </summary>
        public object To(object value)
        {
            return new EnumCondoGuestbookType(value.ToString());
        }

        public override string ToString()
        {
            return this._value;
        }
    }
}
