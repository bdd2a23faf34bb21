/*
 * Maps one row of TB_SYNC_USER as an XPO persistent object, with every setter routed through
 * SetPropertyValue so the session tracks changes. SYN_ID is the generated key, while USR_ID is the
 * id that Main matches on and leaves untouched when copying values onto an existing row. The
 * birthday setter is the only one that alters its input.
 */
using DevExpress.Xpo;

namespace NorviLio.Melneria
{
    public class TB_SYNC_USER : XPLiteObject
    {
        public TB_SYNC_USER(Session session) : base(session)
        {
        }

        /// <summary>
        /// Key(true) lets XPO generate the value on insert, so new objects built from the payload
        /// leave it unset.
        /// </summary>
        private long _synId;
        [Key(true)]
        [Nullable(false)]
        public long SYN_ID
        {
            get => _synId;
            set => SetPropertyValue(nameof(SYN_ID), ref _synId, value);
        }

        /// <summary>
        /// Not-null and at most 38 characters; Main matches payload entries to local rows by this
        /// value.
        /// </summary>
        private string _usrId;
        [DevExpress.Xpo.Size(38)]
        [Nullable(false)]
        public string USR_ID
        {
            get => _usrId;
            set => SetPropertyValue(nameof(USR_ID), ref _usrId, value);
        }

        /// <summary>
        /// One character; Main writes "Y" when the payload gives none and sets 'N' by SQL for users
        /// it deactivates.
        /// </summary>
        private string _usrActive;
        [DevExpress.Xpo.Size(1)]
        [Nullable(false)]
        public string USR_ACTIVE
        {
            get => _usrActive;
            set => SetPropertyValue(nameof(USR_ACTIVE), ref _usrActive, value);
        }

        /// <summary>
        /// Nullable, unlike USR_ID, because Main clears tags with an update to NULL; values it
        /// stores hold digits only.
        /// </summary>
        private string _usrTag;
        [DevExpress.Xpo.Size(30)]
        public string USR_TAG
        {
            get => _usrTag;
            set => SetPropertyValue(nameof(USR_TAG), ref _usrTag, value);
        }

        private System.DateTime? _usrBirthday;
        public System.DateTime? USR_BIRTHDAY
        {
            get => _usrBirthday;
            // Dates earlier than Utils.MinValueDateTime are raised to it before storing; null
            // passes through unchanged.
            set
            {
                if (value.HasValue && value.Value < Win.Common.Utils.MinValueDateTime)
                    value = Win.Common.Utils.MinValueDateTime;

                SetPropertyValue(nameof(USR_BIRTHDAY), ref _usrBirthday, value);
            }
        }

        private string _usrCpfcnpj;
        [DevExpress.Xpo.Size(20)]
        public string USR_CPFCNPJ
        {
            get => _usrCpfcnpj;
            set => SetPropertyValue(nameof(USR_CPFCNPJ), ref _usrCpfcnpj, value);
        }

        /// <summary>
        /// Not-null, as is USR_LASTNAME; Main copies both from the payload with no default.
        /// </summary>
        private string _usrFirstname;
        [DevExpress.Xpo.Size(100)]
        [Nullable(false)]
        public string USR_FIRSTNAME
        {
            get => _usrFirstname;
            set => SetPropertyValue(nameof(USR_FIRSTNAME), ref _usrFirstname, value);
        }

        private string _usrLastname;
        [DevExpress.Xpo.Size(100)]
        [Nullable(false)]
        public string USR_LASTNAME
        {
            get => _usrLastname;
            set => SetPropertyValue(nameof(USR_LASTNAME), ref _usrLastname, value);
        }


        private string _usrMail;
        [DevExpress.Xpo.Size(100)]
        public string USR_MAIL
        {
            get => _usrMail;
            set => SetPropertyValue(nameof(USR_MAIL), ref _usrMail, value);
        }

        private string _usrPhone;
        [DevExpress.Xpo.Size(20)]
        public string USR_PHONE
        {
            get => _usrPhone;
            set => SetPropertyValue(nameof(USR_PHONE), ref _usrPhone, value);
        }

        private string _cnbName;
        [DevExpress.Xpo.Size(100)]
        public string CNB_NAME
        {
            get => _cnbName;
            set => SetPropertyValue(nameof(CNB_NAME), ref _cnbName, value);
        }

        private string _cnuName;
        [DevExpress.Xpo.Size(100)]
        public string CNU_NAME
        {
            get => _cnuName;
            set => SetPropertyValue(nameof(CNU_NAME), ref _cnuName, value);
        }

        /// <summary>
        /// Kept as text; Main stores "0" when the payload value is null.
        /// </summary>
        private string _cnuNumber;
        [DevExpress.Xpo.Size(100)]
        public string CNU_NUMBER
        {
            get => _cnuNumber;
            set => SetPropertyValue(nameof(CNU_NUMBER), ref _cnuNumber, value);
        }

        private string _ustName;
        [DevExpress.Xpo.Size(100)]
        public string UST_NAME
        {
            get => _ustName;
            set => SetPropertyValue(nameof(UST_NAME), ref _ustName, value);
        }

        /// <summary>
        /// One character, "Y" or "N", computed by Main from UST_ID.
        /// </summary>
        private string _synEmployee;
        [DevExpress.Xpo.Size(1)]
        public string SYN_EMPLOYEE
        {
            get => _synEmployee;
            set => SetPropertyValue(nameof(SYN_EMPLOYEE), ref _synEmployee, value);
        }
    }
}
