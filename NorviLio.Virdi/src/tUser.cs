/*
 * Maps one persistent DevExpress XPO record type whose default table and column names come from
 * the class and property names, since no mapping attributes rename them. Each stored property is
 * backed by a private field and written through SetPropertyValue, which skips equal values and
 * otherwise raises change notifications that the owning Session uses to decide what to write on
 * commit. Instances must be constructed with a Session, and the integer key has to be set by the
 * caller before the first save. Three members are excluded from storage and live only on the
 * in-memory object.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace NorviLio.Virdi
{
    /// <summary>
    /// Derives from XPLiteObject, the XPO base without an optimistic-lock field or
    /// deferred-deletion column, so a delete removes the row outright and concurrent edits are not
    /// detected through a version field.
    /// </summary>
    public class tUser : XPLiteObject
    {
        /// <summary>
        /// Plain auto-property that XPO neither stores nor loads, and it bypasses SetPropertyValue,
        /// so setting it raises no change notification; it starts false on every instance,
        /// including ones reloaded from the database.
        /// </summary>
        [NonPersistent]
        public bool CheckDelete { get; set; }

        /// <summary>
        /// XPO calls this constructor when loading rows, and callers must pass the Session that
        /// will own, track and save the object.
        /// </summary>
        public tUser(Session session) : base(session)
        {
        }

        private int _lId;
        /// <summary>
        /// Key without AutoGenerate, so XPO does not assign it; two new objects left at the default
        /// 0 would both try to use key 0 when committed.
        /// </summary>
        [Key] public int L_ID
        {
            get { return _lId; }
            // Same pattern as every stored property below: nameof keeps the notified name equal to
            // the property name after a rename, and the ref field is updated only when the new
            // value differs.
            set { SetPropertyValue(nameof(L_ID), ref _lId, value); }
        }

        private string _cName;
        public string C_Name
        {
            get { return _cName; }
            set { SetPropertyValue(nameof(C_Name), ref _cName, value); }
        }

        private string _cUnique;
        public string C_Unique
        {
            get { return _cUnique; }
            set { SetPropertyValue(nameof(C_Unique), ref _cUnique, value); }
        }

        private int? _lType;
        /// <summary>
        /// Nullable, so null is kept as a database NULL rather than 0; this holds for every int?
        /// column in the class, and none of them is range-checked here.
        /// </summary>
        public int? L_Type
        {
            get { return _lType; }
            set { SetPropertyValue(nameof(L_Type), ref _lType, value); }
        }

        private string _cRegdate;
        /// <summary>
        /// Dates in this class are plain strings, so XPO stores whatever text is assigned; format
        /// and parsing are left to callers, and sorting or comparing in queries works on the text.
        /// </summary>
        public string C_RegDate
        {
            get { return _cRegdate; }
            set { SetPropertyValue(nameof(C_RegDate), ref _cRegdate, value); }
        }

        private int? _lOptdatelimit;
        public int? L_OptDateLimit
        {
            get { return _lOptdatelimit; }
            set { SetPropertyValue(nameof(L_OptDateLimit), ref _lOptdatelimit, value); }
        }

        private string _cDatelimit;
        public string C_DateLimit
        {
            get { return _cDatelimit; }
            set { SetPropertyValue(nameof(C_DateLimit), ref _cDatelimit, value); }
        }

        private int? _lAccesstype;
        public int? L_AccessType
        {
            get { return _lAccesstype; }
            set { SetPropertyValue(nameof(L_AccessType), ref _lAccesstype, value); }
        }

        private string _cPassword;
        public string C_Password
        {
            get { return _cPassword; }
            set { SetPropertyValue(nameof(C_Password), ref _cPassword, value); }
        }

        private int? _lIdentify;
        public int? L_Identify
        {
            get { return _lIdentify; }
            set { SetPropertyValue(nameof(L_Identify), ref _lIdentify, value); }
        }

        private int? _lVerifylevel;
        public int? L_VerifyLevel
        {
            get { return _lVerifylevel; }
            set { SetPropertyValue(nameof(L_VerifyLevel), ref _lVerifylevel, value); }
        }

        private string _cAccessgroup;
        public string C_AccessGroup
        {
            get { return _cAccessgroup; }
            set { SetPropertyValue(nameof(C_AccessGroup), ref _cAccessgroup, value); }
        }

        private string _cPassbackstatus;
        public string C_PassbackStatus
        {
            get { return _cPassbackstatus; }
            set { SetPropertyValue(nameof(C_PassbackStatus), ref _cPassbackstatus, value); }
        }

        private string _cRemotepw;
        public string C_RemotePW
        {
            get { return _cRemotepw; }
            set { SetPropertyValue(nameof(C_RemotePW), ref _cRemotepw, value); }
        }

        private int? _lWrongcount;
        /// <summary>
        /// Just a stored number: nothing in this class increments it or links it to L_LogonLocked.
        /// </summary>
        public int? L_WrongCount
        {
            get { return _lWrongcount; }
            set { SetPropertyValue(nameof(L_WrongCount), ref _lWrongcount, value); }
        }

        private int? _lLogonlocked;
        public int? L_LogonLocked
        {
            get { return _lLogonlocked; }
            set { SetPropertyValue(nameof(L_LogonLocked), ref _lLogonlocked, value); }
        }

        private string _cLogondatetime;
        public string C_LogonDateTime
        {
            get { return _cLogondatetime; }
            set { SetPropertyValue(nameof(C_LogonDateTime), ref _cLogondatetime, value); }
        }

        private string _cUdatepassword;
        /// <summary>
        /// The property name is also the column name, so correcting its spelling would map it to a
        /// different column.
        /// </summary>
        public string C_UdatePassword
        {
            get { return _cUdatepassword; }
            set { SetPropertyValue(nameof(C_UdatePassword), ref _cUdatepassword, value); }
        }

        private string _cMustchgpwd;
        public string C_MustChgPwd
        {
            get { return _cMustchgpwd; }
            set { SetPropertyValue(nameof(C_MustChgPwd), ref _cMustchgpwd, value); }
        }

        private int? _lExceptpassback;
        public int? L_ExceptPassback
        {
            get { return _lExceptpassback; }
            set { SetPropertyValue(nameof(L_ExceptPassback), ref _lExceptpassback, value); }
        }

        private int? _lVoipused;
        public int? L_VOIPUsed
        {
            get { return _lVoipused; }
            set { SetPropertyValue(nameof(L_VOIPUsed), ref _lVoipused, value); }
        }

        private int? _lDooropen;
        public int? L_DoorOpen
        {
            get { return _lDooropen; }
            set { SetPropertyValue(nameof(L_DoorOpen), ref _lDooropen, value); }
        }

        private int? _lAutoanswer;
        public int? L_AutoAnswer
        {
            get { return _lAutoanswer; }
            set { SetPropertyValue(nameof(L_AutoAnswer), ref _lAutoanswer, value); }
        }

        private int? _lEnablemeta1;
        /// <summary>
        /// The 1 and 2 groups (EnableMeta, RingCount, LoginID, SipAddr) are separate columns of the
        /// same shape; the class does not keep them consistent with each other.
        /// </summary>
        public int? L_EnableMeta1
        {
            get { return _lEnablemeta1; }
            set { SetPropertyValue(nameof(L_EnableMeta1), ref _lEnablemeta1, value); }
        }

        private int? _lRingcount1;
        public int? L_RingCount1
        {
            get { return _lRingcount1; }
            set { SetPropertyValue(nameof(L_RingCount1), ref _lRingcount1, value); }
        }

        private string _cLoginid1;
        public string C_LoginID1
        {
            get { return _cLoginid1; }
            set { SetPropertyValue(nameof(C_LoginID1), ref _cLoginid1, value); }
        }

        private string _cSipaddr1;
        public string C_SipAddr1
        {
            get { return _cSipaddr1; }
            set { SetPropertyValue(nameof(C_SipAddr1), ref _cSipaddr1, value); }
        }

        private int? _lEnablemeta2;
        public int? L_EnableMeta2
        {
            get { return _lEnablemeta2; }
            set { SetPropertyValue(nameof(L_EnableMeta2), ref _lEnablemeta2, value); }
        }

        private int? _lRingcount2;
        public int? L_RingCount2
        {
            get { return _lRingcount2; }
            set { SetPropertyValue(nameof(L_RingCount2), ref _lRingcount2, value); }
        }

        private string _cLoginid2;
        public string C_LoginID2
        {
            get { return _cLoginid2; }
            set { SetPropertyValue(nameof(C_LoginID2), ref _cLoginid2, value); }
        }

        private string _cSipaddr2;
        public string C_SipAddr2
        {
            get { return _cSipaddr2; }
            set { SetPropertyValue(nameof(C_SipAddr2), ref _cSipaddr2, value); }
        }

        private string _cUsermessage;
        public string C_UserMessage
        {
            get { return _cUsermessage; }
            set { SetPropertyValue(nameof(C_UserMessage), ref _cUsermessage, value); }
        }

        private int? _lBlacklist;
        public int? L_Blacklist
        {
            get { return _lBlacklist; }
            set { SetPropertyValue(nameof(L_Blacklist), ref _lBlacklist, value); }
        }

        private int? _lIsnotice;
        public int? L_IsNotice
        {
            get { return _lIsnotice; }
            set { SetPropertyValue(nameof(L_IsNotice), ref _lIsnotice, value); }
        }

        private string _cNotice;
        public string C_Notice
        {
            get { return _cNotice; }
            set { SetPropertyValue(nameof(C_Notice), ref _cNotice, value); }
        }

        private string _cPassbacktime;
        public string C_PassbackTime
        {
            get { return _cPassbacktime; }
            set { SetPropertyValue(nameof(C_PassbackTime), ref _cPassbacktime, value); }
        }

        private int? _lDatacheck;
        public int? L_DataCheck
        {
            get { return _lDatacheck; }
            set { SetPropertyValue(nameof(L_DataCheck), ref _lDatacheck, value); }
        }

        private int? _lPartition;
        public int? L_Partition
        {
            get { return _lPartition; }
            set { SetPropertyValue(nameof(L_Partition), ref _lPartition, value); }
        }

        private int? _lFaceidentify;
        public int? L_FaceIdentify
        {
            get { return _lFaceidentify; }
            set { SetPropertyValue(nameof(L_FaceIdentify), ref _lFaceidentify, value); }
        }

        private byte[] _bDuressfinger;
        /// <summary>
        /// A byte array maps to a binary column in XPO; a null value leaves it NULL.
        /// </summary>
        public byte[] B_DuressFinger
        {
            get { return _bDuressfinger; }
            set { SetPropertyValue(nameof(B_DuressFinger), ref _bDuressfinger, value); }
        }

        private int? _lAuthValue;
        /// <summary>
        /// NonPersistent yet still set through SetPropertyValue, so bound listeners see changes,
        /// but the value is never written or read back; after a reload it is null.
        /// </summary>
        [NonPersistent] public int? L_AuthValue
        {
            get { return _lAuthValue; }
            set { SetPropertyValue(nameof(L_AuthValue), ref _lAuthValue, value); }
        }

        private int? _lRegServer;
        /// <summary>
        /// Same as L_AuthValue: runtime-only, and null on each freshly loaded instance.
        /// </summary>
        [NonPersistent] public int? L_RegServer
        {
            get { return _lRegServer; }
            set { SetPropertyValue(nameof(L_RegServer), ref _lRegServer, value); }
        }
    }
}
