/*
 * Maps one row of TB_SYNC_USER_ACCESS_CONTROL as an XPO persistent object describing a schedule
 * for a user. ACC_ID is a key supplied from the payload rather than generated, and all other
 * fields, days, dates and hours included, are plain strings copied as received.
 */
using DevExpress.Xpo;

namespace NorviLio.Melneria
{
    public class TB_SYNC_USER_ACCESS_CONTROL : XPLiteObject
    {
        public TB_SYNC_USER_ACCESS_CONTROL(Session session) : base(session)
        {
        }

        private string _accId;
        /// <summary>
        /// A plain Key without auto-generation, so the payload's ACC_ID is the row identity and the
        /// only property Main excludes when comparing rows.
        /// </summary>
        [DevExpress.Xpo.Key]
        public string ACC_ID
        {
            get => _accId;
            set => SetPropertyValue(nameof(ACC_ID), ref _accId, value);
        }

        /// <summary>
        /// Main sets this to "Y" on every row it inserts or updates.
        /// </summary>
        private string _accActive;
        public string ACC_ACTIVE
        {
            get => _accActive;
            set => SetPropertyValue(nameof(ACC_ACTIVE), ref _accActive, value);
        }

        /// <summary>
        /// Holds the user id as text only; no association to TB_SYNC_USER is declared, so nothing
        /// here checks that the user exists.
        /// </summary>
        private string _usrId;
        public string USR_ID
        {
            get => _usrId;
            set => SetPropertyValue(nameof(USR_ID), ref _usrId, value);
        }

        /// <summary>
        /// Each weekday field is stored as text with no size or null rule, in the form the payload
        /// sends.
        /// </summary>
        private string _accSunday;
        public string ACC_SUNDAY
        {
            get => _accSunday;
            set => SetPropertyValue(nameof(ACC_SUNDAY), ref _accSunday, value);
        }

        private string _accMonday;
        public string ACC_MONDAY
        {
            get => _accMonday;
            set => SetPropertyValue(nameof(ACC_MONDAY), ref _accMonday, value);
        }

        private string _accTuesday;
        public string ACC_TUESDAY
        {
            get => _accTuesday;
            set => SetPropertyValue(nameof(ACC_TUESDAY), ref _accTuesday, value);
        }

        private string _accWednesday;
        public string ACC_WEDNESDAY
        {
            get => _accWednesday;
            set => SetPropertyValue(nameof(ACC_WEDNESDAY), ref _accWednesday, value);
        }

        private string _accThursday;
        public string ACC_THURSDAY
        {
            get => _accThursday;
            set => SetPropertyValue(nameof(ACC_THURSDAY), ref _accThursday, value);
        }

        private string _accFriday;
        public string ACC_FRIDAY
        {
            get => _accFriday;
            set => SetPropertyValue(nameof(ACC_FRIDAY), ref _accFriday, value);
        }

        private string _accSaturday;
        public string ACC_SATURDAY
        {
            get => _accSaturday;
            set => SetPropertyValue(nameof(ACC_SATURDAY), ref _accSaturday, value);
        }

        /// <summary>
        /// Date and hour bounds are strings too, so nothing here parses or orders them.
        /// </summary>
        private string _dateStart;
        public string DATE_START
        {
            get => _dateStart;
            set => SetPropertyValue(nameof(DATE_START), ref _dateStart, value);
        }

        private string _dateEnd;
        public string DATE_END
        {
            get => _dateEnd;
            set => SetPropertyValue(nameof(DATE_END), ref _dateEnd, value);
        }

        private string _hourStart;
        public string HOUR_START
        {
            get => _hourStart;
            set => SetPropertyValue(nameof(HOUR_START), ref _hourStart, value);
        }

        private string _hourEnd;
        public string HOUR_END
        {
            get => _hourEnd;
            set => SetPropertyValue(nameof(HOUR_END), ref _hourEnd, value);
        }
    }
}
