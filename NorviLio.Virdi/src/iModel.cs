/*
 * Declares the DevExpress XPO persistent classes that map the access-control database: code lookup
 * tables, an auto-collection queue, a change log, terminal entry logs, employee and visitor
 * records, and card-to-user mappings. Each class is built around a Session passed to its
 * constructor, and most editable properties write through SetPropertyValue so that session can
 * track and save changes. Three tables use a composite primary key held in a key struct, whose
 * members are re-exposed as read-only alias properties. Rows relate only by shared values such as
 * L_UID and card numbers, because no XPO associations are declared.
 */
namespace NorviLio.Virdi
{
    /// <summary>
    /// Plain value type with no XPO base class or attributes, so it is never persisted itself. It
    /// carries the same three parts that tChangedInfoKey stores as ints (target kind, procedure and
    /// id), but types the first two as enums. default(UserChangedInfo) has Id 0 and both enums at
    /// their zero value, so an unset instance cannot be told apart from one whose Id really is 0.
    /// </summary>
    public struct UserChangedInfo
    {
        /// <summary> 아이디 </summary>
        public int Id { get; set; }
        public EnumTargetVirdi Target { get; set; }
        public EnumProcedureVirdi Procedure { get; set; }
    }
    
    /// <summary>
    /// tAccGroup
    /// 사용자 그룹을 정의하여 사용합니다.
    /// </summary>
    public class cAccessGroup : DevExpress.Xpo.XPLiteObject
    {
        /// <summary> PK </summary>
        private string _cCode;

        /// <summary>
        /// Backing fields for the non-key columns; they are written only through the property
        /// setters, so every change is reported to the owning session.
        /// </summary>
        private string _cName;
        private int? _lFlag;
        private string _cRemark;

        /// <summary>
        /// XPO needs this session constructor to create and load instances; the object belongs to
        /// the given session and must be saved or deleted through it. There is no class-level
        /// Persistent attribute, so XPO takes the table name from the class name.
        /// </summary>
        public cAccessGroup(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// [Key] without AutoGenerate means XPO never fills this in, so C_Code must be assigned
        /// before the first save; Nullable(false) makes the column NOT NULL and Size(24) sets its
        /// width.
        /// </summary>
        [DevExpress.Xpo.Key]
        [DevExpress.Xpo.Size(24)]
        [DevExpress.Xpo.Nullable(false)]
        public string C_Code
        {
            get { return _cCode; }
            // SetPropertyValue assigns through the ref only when the new value differs from the
            // old one, then raises the change notification that marks the object as modified for
            // the next commit.
            set { SetPropertyValue(nameof(C_Code), ref _cCode, value); }
        }

        /// <summary>
        /// No Size attribute here, so XPO's default string width applies, unlike the explicit 30
        /// used for names in the other lookup classes.
        /// </summary>
        public string C_Name
        {
            get { return _cName; }
            set { SetPropertyValue(nameof(C_Name), ref _cName, value); }
        }

        /// <summary>
        /// Nullable int: null is stored as database NULL and stays distinct from 0.
        /// </summary>
        public int? L_Flag
        {
            get { return _lFlag; }
            set { SetPropertyValue(nameof(L_Flag), ref _lFlag, value); }
        }

        public string C_Remark
        {
            get { return _cRemark; }
            set { SetPropertyValue(nameof(C_Remark), ref _cRemark, value); }
        }
    }

    /// <summary>
    /// tBasStaff
    /// 부서를 정의하여 사용합니다.
    /// </summary>
    public class cStaff : DevExpress.Xpo.XPLiteObject
    {
        /// <summary> 부서 </summary>
        private string _cCode;
        
        /// <summary> 부서명 </summary>
        private string _cName;

        /// <summary>
        /// Same session constructor pattern as the other persistent classes here.
        /// </summary>
        public cStaff(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// Key width 30 matches the 30-character C_Staff column on tEmploye, so any code stored
        /// here fits there; the link is by text value only, with no association or cascade.
        /// </summary>
        [DevExpress.Xpo.Key]
        [DevExpress.Xpo.Size(30)]
        [DevExpress.Xpo.Nullable(false)]
        public string C_Code
        {
            get { return _cCode; }
            set { SetPropertyValue(nameof(C_Code), ref _cCode, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Name
        {
            get { return _cName; }
            set { SetPropertyValue(nameof(C_Name), ref _cName, value); }
        }
    }

    /// <summary>
    /// tBasPost
    /// 직책을 정의하여 사용합니다.
    /// </summary>
    public class cPost : DevExpress.Xpo.XPLiteObject
    {
        /// <summary> 직책 </summary>
        private string _cCode;

        /// <summary> 직책명 </summary>
        private string _cName;

        public cPost(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// Required 30-character code. C_Post on tEmploye, tEnter and tVisitor uses the same width,
        /// so a code from here can be copied into those columns unchanged.
        /// </summary>
        [DevExpress.Xpo.Key]
        [DevExpress.Xpo.Size(30)]
        [DevExpress.Xpo.Nullable(false)]
        public string C_Code
        {
            get { return _cCode; }
            set { SetPropertyValue(nameof(C_Code), ref _cCode, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Name
        {
            get { return _cName; }
            set { SetPropertyValue(nameof(C_Name), ref _cName, value); }
        }
    }

    /// <summary>
    /// tBasOffice
    /// 업무를 정의하여 사용합니다.
    /// </summary>
    public class cOffice : DevExpress.Xpo.XPLiteObject
    {
        /// <summary> 업무 </summary>
        private string _cCode;

        /// <summary> 업무명 </summary>
        private string _cName;

        public cOffice(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// C_Office on tEmploye, tEnter and tVisitor is also 30 wide, so office codes from this key
        /// fit there without truncation.
        /// </summary>
        [DevExpress.Xpo.Key]
        [DevExpress.Xpo.Size(30)]
        [DevExpress.Xpo.Nullable(false)]
        public string C_Code
        {
            get { return _cCode; }
            set { SetPropertyValue(nameof(C_Code), ref _cCode, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Name
        {
            get { return _cName; }
            set { SetPropertyValue(nameof(C_Name), ref _cName, value); }
        }
    }

    /// <summary>
    /// 자동수집 Key
    /// </summary>
    public struct tAutoDownKey
    {
        /// <summary> 자동수집 등록 시간 </summary>
        [DevExpress.Xpo.Persistent("C_RegTime")] public string C_RegTime { get; set; }

        /// <summary> 자동수집 CID </summary>
        [DevExpress.Xpo.Persistent("L_CID")] public int L_CID { get; set; }

        /// <summary> 자동수집 순번 </summary>
        [DevExpress.Xpo.Persistent("L_Index")] public int L_Index { get; set; }

        /// <summary> 재시도 횟수 </summary>
        [DevExpress.Xpo.Persistent("L_RetryCount")] public int L_RetryCount { get; set; }
    }

    /// <summary>
    /// tAutoDown
    /// 자동수집 정보 관리 테이블
    /// </summary>
    public class tAutoDown : DevExpress.Xpo.XPLiteObject
    {
        /// <summary>
        /// Every non-key column is a nullable int or a string, so a new queue row saves NULLs until
        /// each value is set; only the int members of the key struct can never be null.
        /// </summary>
        private int? _L_Target;
        private string _C_AccessGroup;
        private string _C_OfficeCode;
        private int? _L_TID;
        private int? _L_Process;
        private int? _L_UID;
        private int? _L_DataCheck;

        /// <summary>
        /// The primary key is the tAutoDownKey struct, so C_RegTime, L_CID, L_Index and
        /// L_RetryCount together identify a row. Key is a struct property, so Key.L_RetryCount = 2
        /// does not compile; build a new key value and assign it whole. Because the retry count is
        /// part of the key, count 0 and count 1 for the same time, CID and index are two different
        /// rows. The alias properties read members back through EvaluateAlias, and a null C_RegTime
        /// reads as an empty string.
        /// </summary>
        public tAutoDown(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// PK
        /// </summary>
        [DevExpress.Xpo.Key]
        [DevExpress.Xpo.Persistent]
        [System.ComponentModel.Browsable(false)]
        public tAutoDownKey Key { get; set; }

        /// <summary> 자동수집 등록 시간 </summary>
        [DevExpress.Xpo.PersistentAlias("Key.C_RegTime")]
        public string C_RegTime => System.Convert.ToString(EvaluateAlias(nameof(C_RegTime)));

        /// <summary> 자동수집 CID </summary>
        [DevExpress.Xpo.PersistentAlias("Key.L_CID")]
        public int L_CID => System.Convert.ToInt32(EvaluateAlias(nameof(L_CID)));

        /// <summary> 자동수집 순번 </summary>
        [DevExpress.Xpo.PersistentAlias("Key.L_Index")]
        public int L_Index => System.Convert.ToInt32(EvaluateAlias(nameof(L_Index)));

        /// <summary> 재시도 횟수 </summary>
        [DevExpress.Xpo.PersistentAlias("Key.L_RetryCount")]
        public int L_RetryCount => System.Convert.ToInt32(EvaluateAlias(nameof(L_RetryCount)));

        /// <summary> 1=Admin, 2=사용자 </summary>
        public int? L_Target
        {
            get { return _L_Target; }
            // Nothing here enforces the described codes; any int, or null, is stored as given.
            set { SetPropertyValue(nameof(L_Target), ref _L_Target, value); }
        }

        /// <summary> 사용자 권한코드 </summary>
        public string C_AccessGroup
        {
            get { return _C_AccessGroup; }
            set { SetPropertyValue(nameof(C_AccessGroup), ref _C_AccessGroup, value); }
        }

        /// <summary> 업무코드 </summary>
        public string C_OfficeCode
        {
            get { return _C_OfficeCode; }
            set { SetPropertyValue(nameof(C_OfficeCode), ref _C_OfficeCode, value); }
        }

        /// <summary> 0=제어기, 1=단말기 </summary>
        public int? L_TID
        {
            get { return _L_TID; }
            // The described codes are not checked here. Because 0 is one of those codes, a null
            // and a 0 are different stored states.
            set { SetPropertyValue(nameof(L_TID), ref _L_TID, value); }
        }

        /// <summary> 1=출입로그 수집, 2=사용자 변경사항 수집 </summary>
        public int? L_Process
        {
            get { return _L_Process; }
            set { SetPropertyValue(nameof(L_Process), ref _L_Process, value); }
        }

        /// <summary> 단말기 UID </summary>
        public int? L_UID
        {
            get { return _L_UID; }
            // Nullable, unlike the L_UID keys of tEmploye and tVisitor, so a queue row can be
            // saved with no user attached.
            set { SetPropertyValue(nameof(L_UID), ref _L_UID, value); }
        }

        /// <summary> 1 = SaveData 함수 수행 실패 시 1, 아니면 0(정상) </summary>
        public int? L_DataCheck
        {
            get { return _L_DataCheck; }
            // Kept as a nullable int rather than a bool, so null, 0 and 1 are three distinct
            // stored states.
            set { SetPropertyValue(nameof(L_DataCheck), ref _L_DataCheck, value); }
        }
    }

    // 방문자 사용자 추가 테이블
    public class tVisitor : DevExpress.Xpo.XPLiteObject
    {
        /// <summary>
        /// Backing fields; _lUid is the only one that cannot be null, because it is a plain int
        /// key.
        /// </summary>
        private int _lUid;
        private string _cOffice;
        private string _cPost;
        private string _cTarget;
        private string _cGoal;
        private string _cCompany;
        private string _cInfo;
        private string _cPhone;
        private string _cEmail;
        private string _cAddress;
        private string _cRemark;

        public tVisitor(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// [Key] without AutoGenerate means XPO does not assign L_UID, so the caller must set it.
        /// If it is left unset it is 0, and a second new visitor also left at 0 would try to save
        /// under the same key.
        /// </summary>
        [DevExpress.Xpo.Key]
        public int L_UID
        {
            get { return _lUid; }
            set { SetPropertyValue(nameof(L_UID), ref _lUid, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Office
        {
            get { return _cOffice; }
            set { SetPropertyValue(nameof(C_Office), ref _cOffice, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Post
        {
            get { return _cPost; }
            set { SetPropertyValue(nameof(C_Post), ref _cPost, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Target
        {
            get { return _cTarget; }
            set { SetPropertyValue(nameof(C_Target), ref _cTarget, value); }
        }

        /// <summary>
        /// Free-text columns such as C_Goal, C_Info and the contact fields get 255 characters,
        /// while code columns are kept to 30.
        /// </summary>
        [DevExpress.Xpo.Size(255)]
        public string C_Goal
        {
            get { return _cGoal; }
            set { SetPropertyValue(nameof(C_Goal), ref _cGoal, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Company
        {
            get { return _cCompany; }
            set { SetPropertyValue(nameof(C_Company), ref _cCompany, value); }
        }

        [DevExpress.Xpo.Size(255)]
        public string C_Info
        {
            get { return _cInfo; }
            set { SetPropertyValue(nameof(C_Info), ref _cInfo, value); }
        }

        [DevExpress.Xpo.Size(255)]
        public string C_Phone
        {
            get { return _cPhone; }
            set { SetPropertyValue(nameof(C_Phone), ref _cPhone, value); }
        }

        [DevExpress.Xpo.Size(255)]
        public string C_Email
        {
            get { return _cEmail; }
            set { SetPropertyValue(nameof(C_Email), ref _cEmail, value); }
        }

        [DevExpress.Xpo.Size(255)]
        public string C_Address
        {
            get { return _cAddress; }
            set { SetPropertyValue(nameof(C_Address), ref _cAddress, value); }
        }

        [DevExpress.Xpo.Size(255)]
        public string C_Remark
        {
            get { return _cRemark; }
            set { SetPropertyValue(nameof(C_Remark), ref _cRemark, value); }
        }
    }

    /// <summary>
    /// 사용자 변경 정보 Key
    /// </summary>
    public struct tChangedInfoKey
    {
        /// <summary> 자동수집 등록 시간 </summary>
        [DevExpress.Xpo.Persistent("C_CreateTime")]
        public string C_CreateTime { get; set; }

        /// <summary> 1 = 사용자, 2 = 사용자그룹, 3 = 카드 </summary>
        [DevExpress.Xpo.Persistent("L_Target")]
        public int L_Target { get; set; }

        /// <summary> 1 = 등록, 2 = 삭제, 3 = 수정 </summary>
        [DevExpress.Xpo.Persistent("L_Procedure")]
        public int L_Procedure { get; set; }

        /// <summary>
        /// Fourth key member. The full key is creation time, target kind, procedure and target id.
        /// For one target id and one C_CreateTime, a registration (procedure 1) and a modification
        /// (procedure 3) are separate rows, while two registrations with the same time and id share
        /// a key.
        /// </summary>
        [DevExpress.Xpo.Persistent("L_TargetID")]
        public int L_TargetID { get; set; }
    }

    /// <summary>
    /// tChangedInfo
    /// 사용자 변경 정보 관리 테이블
    /// </summary>
    public class tChangedInfo : DevExpress.Xpo.XPLiteObject
    {
        /// <summary>
        /// The only non-key column, limited to 30 characters by the Size attribute on its property.
        /// </summary>
        private string _cTargetCode;

        /// <summary>
        /// Key and aliases work as in tAutoDown: the key struct must be built and assigned as a
        /// whole, and the aliases read its members back through EvaluateAlias.
        /// </summary>
        public tChangedInfo(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// PK
        /// </summary>
        [DevExpress.Xpo.Key]
        [DevExpress.Xpo.Persistent]
        [System.ComponentModel.Browsable(false)]
        public tChangedInfoKey Key { get; set; }

        /// <summary> 생성 일시 </summary>
        [DevExpress.Xpo.PersistentAlias("Key.C_CreateTime")]
        public string C_CreateTime => System.Convert.ToString(EvaluateAlias(nameof(C_CreateTime)));

        /// <summary> 1 = 사용자, 2 = 사용자그룹, 3 = 카드 </summary>
        [DevExpress.Xpo.PersistentAlias("Key.L_Target")]
        public int L_Target => System.Convert.ToInt32(EvaluateAlias(nameof(L_Target)));

        /// <summary> 1 = 등록, 2 = 삭제, 3 = 수정 </summary>
        [DevExpress.Xpo.PersistentAlias("Key.L_Procedure")]
        public int L_Procedure => System.Convert.ToInt32(EvaluateAlias(nameof(L_Procedure)));

        /// <summary>
        /// Read-only view of Key.L_TargetID; Convert.ToInt32 turns a null alias result into 0.
        /// </summary>
        [DevExpress.Xpo.PersistentAlias("Key.L_TargetID")]
        public int L_TargetID => System.Convert.ToInt32(EvaluateAlias(nameof(L_TargetID)));

        /// <summary> 값</summary>
        [DevExpress.Xpo.Size(30)]
        public string C_TargetCode
        {
            get { return _cTargetCode; }
            set { SetPropertyValue(nameof(C_TargetCode), ref _cTargetCode, value); }
        }
    }
    
    /// <summary>
    /// tEnterLog Key
    /// </summary>
    public struct tEnterKey
    {
        /// <summary>
        /// The date is 8 characters wide and the time is 6. Both are text, so sorting by these
        /// columns uses string order, which matches time order only when every value has the same
        /// fixed-width, zero-padded layout.
        /// </summary>
        [DevExpress.Xpo.Persistent("C_Date")]
        [DevExpress.Xpo.Size(8)]
        public string C_Date { get; set; }

        [DevExpress.Xpo.Persistent("C_Time")]
        [DevExpress.Xpo.Size(6)]
        public string C_Time { get; set; }

        /// <summary>
        /// Terminal id and user id complete the key. They are plain ints, so an unset member is
        /// stored as 0 rather than NULL.
        /// </summary>
        [DevExpress.Xpo.Persistent("L_TID")]
        public int L_TID { get; set; }

        [DevExpress.Xpo.Persistent("L_UID")]
        public int L_UID { get; set; }
    }

    /// <summary>
    /// tEnterLog
    /// 단말기 출입로그 수집 테이블
    /// </summary>
    public class tEnter : DevExpress.Xpo.XPLiteObject
    {
        /// <summary>
        /// All non-key columns are nullable ints, nullable floats or strings, so an entry row can
        /// be saved with only its key set.
        /// </summary>
        private string _cName;
        private string _cUnique;
        private string _cOffice;
        private string _cPost;
        private string _cCard;
        private int? _lUsertype;
        private int? _lMode;
        private int? _lMatchingtype;
        private int? _lResult;
        private int? _lIspicture;
        private int? _lDevice;
        private string _cProperty;
        private int? _lOvercount;
        private int? _lJobcode;
        private int? _lEtc;
        private int? _lTrans;
        private int? _lNvrchannel1;
        private int? _lNvrchannel2;
        private int? _lNvrchannel3;
        private int? _lNvrchannel4;
        /// <summary>
        /// float? is single precision and holds about seven significant decimal digits, so a
        /// coordinate such as 127.12345 keeps only about four decimal places.
        /// </summary>
        private float? _dLatitude;
        private float? _dLongitude;

        /// <summary>
        /// Assign a complete tEnterKey before saving, as with the other composite-key classes.
        /// </summary>
        public tEnter(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// PK. C_Date, C_Time, L_TID and L_UID together form the composite key, so a second entry
        /// by the same user at the same terminal within the same second overwrites or collides
        /// with the first rather than adding a row.
        /// </summary>
        [DevExpress.Xpo.Key]
        [DevExpress.Xpo.Persistent]
        [System.ComponentModel.Browsable(false)]
        public tEnterKey Key { get; set; }

        /// <summary>
        /// Read-only view of Key.C_Date; Convert.ToString maps a null result to an empty string, so
        /// a missing date and an empty one look the same here.
        /// </summary>
        [DevExpress.Xpo.PersistentAlias("Key.C_Date")]
        public string C_Date => System.Convert.ToString(EvaluateAlias(nameof(C_Date)));

        [DevExpress.Xpo.PersistentAlias("Key.C_Time")]
        public string C_Time => System.Convert.ToString(EvaluateAlias(nameof(C_Time)));

        [DevExpress.Xpo.PersistentAlias("Key.L_TID")]
        public int L_TID => System.Convert.ToInt32(EvaluateAlias(nameof(L_TID)));

        [DevExpress.Xpo.PersistentAlias("Key.L_UID")]
        public int L_UID => System.Convert.ToInt32(EvaluateAlias(nameof(L_UID)));

        [DevExpress.Xpo.Size(30)]
        public string C_Name
        {
            get { return _cName; }
            set { SetPropertyValue(nameof(C_Name), ref _cName, value); }
        }

        [DevExpress.Xpo.Size(20)]
        public string C_Unique
        {
            get { return _cUnique; }
            set { SetPropertyValue(nameof(C_Unique), ref _cUnique, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Office
        {
            get { return _cOffice; }
            set { SetPropertyValue(nameof(C_Office), ref _cOffice, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Post
        {
            get { return _cPost; }
            set { SetPropertyValue(nameof(C_Post), ref _cPost, value); }
        }

        /// <summary>
        /// Same 24-character width as iUserCard.C_CardNum, so any card number that fits the card
        /// mapping key fits here.
        /// </summary>
        [DevExpress.Xpo.Size(24)]
        public string C_Card
        {
            get { return _cCard; }
            set { SetPropertyValue(nameof(C_Card), ref _cCard, value); }
        }

        public int? L_UserType
        {
            get { return _lUsertype; }
            set { SetPropertyValue(nameof(L_UserType), ref _lUsertype, value); }
        }

        public int? L_Mode
        {
            get { return _lMode; }
            set { SetPropertyValue(nameof(L_Mode), ref _lMode, value); }
        }

        public int? L_MatchingType
        {
            get { return _lMatchingtype; }
            set { SetPropertyValue(nameof(L_MatchingType), ref _lMatchingtype, value); }
        }

        public int? L_Result
        {
            get { return _lResult; }
            set { SetPropertyValue(nameof(L_Result), ref _lResult, value); }
        }

        public int? L_IsPicture
        {
            get { return _lIspicture; }
            set { SetPropertyValue(nameof(L_IsPicture), ref _lIspicture, value); }
        }

        public int? L_Device
        {
            get { return _lDevice; }
            set { SetPropertyValue(nameof(L_Device), ref _lDevice, value); }
        }

        [DevExpress.Xpo.Size(8)]
        public string C_Property
        {
            get { return _cProperty; }
            set { SetPropertyValue(nameof(C_Property), ref _cProperty, value); }
        }

        public int? L_OverCount
        {
            get { return _lOvercount; }
            set { SetPropertyValue(nameof(L_OverCount), ref _lOvercount, value); }
        }

        public int? L_JobCode
        {
            get { return _lJobcode; }
            set { SetPropertyValue(nameof(L_JobCode), ref _lJobcode, value); }
        }

        public int? L_Etc
        {
            get { return _lEtc; }
            set { SetPropertyValue(nameof(L_Etc), ref _lEtc, value); }
        }

        public int? L_Trans
        {
            get { return _lTrans; }
            set { SetPropertyValue(nameof(L_Trans), ref _lTrans, value); }
        }

        /// <summary>
        /// The four channels are separate nullable columns, so each one is null when unused.
        /// </summary>
        public int? L_NvrChannel1
        {
            get { return _lNvrchannel1; }
            set { SetPropertyValue(nameof(L_NvrChannel1), ref _lNvrchannel1, value); }
        }

        public int? L_NvrChannel2
        {
            get { return _lNvrchannel2; }
            set { SetPropertyValue(nameof(L_NvrChannel2), ref _lNvrchannel2, value); }
        }

        public int? L_NvrChannel3
        {
            get { return _lNvrchannel3; }
            set { SetPropertyValue(nameof(L_NvrChannel3), ref _lNvrchannel3, value); }
        }

        public int? L_NvrChannel4
        {
            get { return _lNvrchannel4; }
            set { SetPropertyValue(nameof(L_NvrChannel4), ref _lNvrchannel4, value); }
        }

        public float? D_Latitude
        {
            get { return _dLatitude; }
            set { SetPropertyValue(nameof(D_Latitude), ref _dLatitude, value); }
        }

        public float? D_Longitude
        {
            get { return _dLongitude; }
            set { SetPropertyValue(nameof(D_Longitude), ref _dLongitude, value); }
        }
    }

    /// <summary>
    /// tUser
    /// 사용자 정보 관리
    /// 단말기 사용자 정보 수집 테이블
    /// </summary>
    public class tEmploye : DevExpress.Xpo.XPLiteObject
    {
        private int _lUid;
        private string _cIncludedate;
        private string _cRetireddate;
        private string _cOffice;
        private string _cPost;
        private string _cStaff;
        private string _cAuthority;
        private string _cWork;
        private string _cMoney;
        private string _cMeal;
        private string _cPhone;
        private string _cEmail;
        private string _cAddress;
        private string _cRemark;

        public tEmploye(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// Nullable(false) adds NOT NULL to the column; the int type already rules out null in
        /// code. There is no AutoGenerate, so the caller supplies L_UID. tEnterKey.L_UID,
        /// tVisitor.L_UID and the card tables hold values of the same kind, matched by value only.
        /// </summary>
        [DevExpress.Xpo.Key]
        [DevExpress.Xpo.Nullable(false)]
        public int L_UID
        {
            get { return _lUid; }
            set { SetPropertyValue(nameof(L_UID), ref _lUid, value); }
        }

        /// <summary>
        /// Eight-character dates, the same width as tEnterKey.C_Date.
        /// </summary>
        [DevExpress.Xpo.Size(8)]
        public string C_IncludeDate
        {
            get { return _cIncludedate; }
            set { SetPropertyValue(nameof(C_IncludeDate), ref _cIncludedate, value); }
        }

        [DevExpress.Xpo.Size(8)]
        public string C_RetiredDate
        {
            get { return _cRetireddate; }
            set { SetPropertyValue(nameof(C_RetiredDate), ref _cRetireddate, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Office
        {
            get { return _cOffice; }
            set { SetPropertyValue(nameof(C_Office), ref _cOffice, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Post
        {
            get { return _cPost; }
            set { SetPropertyValue(nameof(C_Post), ref _cPost, value); }
        }

        [DevExpress.Xpo.Size(30)]
        public string C_Staff
        {
            get { return _cStaff; }
            set { SetPropertyValue(nameof(C_Staff), ref _cStaff, value); }
        }

        /// <summary>
        /// C_Authority, C_Work, C_Money and C_Meal are four-character code columns; a longer value
        /// does not fit the column width.
        /// </summary>
        [DevExpress.Xpo.Size(4)]
        public string C_Authority
        {
            get { return _cAuthority; }
            set { SetPropertyValue(nameof(C_Authority), ref _cAuthority, value); }
        }

        [DevExpress.Xpo.Size(4)]
        public string C_Work
        {
            get { return _cWork; }
            set { SetPropertyValue(nameof(C_Work), ref _cWork, value); }
        }

        [DevExpress.Xpo.Size(4)]
        public string C_Money
        {
            get { return _cMoney; }
            set { SetPropertyValue(nameof(C_Money), ref _cMoney, value); }
        }

        [DevExpress.Xpo.Size(4)]
        public string C_Meal
        {
            get { return _cMeal; }
            set { SetPropertyValue(nameof(C_Meal), ref _cMeal, value); }
        }

        [DevExpress.Xpo.Size(255)]
        public string C_Phone
        {
            get { return _cPhone; }
            set { SetPropertyValue(nameof(C_Phone), ref _cPhone, value); }
        }

        [DevExpress.Xpo.Size(255)]
        public string C_Email
        {
            get { return _cEmail; }
            set { SetPropertyValue(nameof(C_Email), ref _cEmail, value); }
        }

        [DevExpress.Xpo.Size(255)]
        public string C_Address
        {
            get { return _cAddress; }
            set { SetPropertyValue(nameof(C_Address), ref _cAddress, value); }
        }

        [DevExpress.Xpo.Size(255)]
        public string C_Remark
        {
            get { return _cRemark; }
            set { SetPropertyValue(nameof(C_Remark), ref _cRemark, value); }
        }
    }

    /// <summary>
    /// iUserCard
    /// 사용자 카드 매핑 정보 관리 테이블
    /// </summary>
    public class iUserCard : DevExpress.Xpo.XPLiteObject
    {
        private string _cCardnum;
        private int? _lUid;
        private int? _lDatacheck;

        public iUserCard(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// The card number is the key, so one card maps to at most one row and therefore to at most
        /// one user; a user can still own several cards, each in its own row.
        /// </summary>
        [DevExpress.Xpo.Key]
        [DevExpress.Xpo.Size(24)]
        [DevExpress.Xpo.Nullable(false)]
        public string C_CardNum
        {
            get { return _cCardnum; }
            set { SetPropertyValue(nameof(C_CardNum), ref _cCardnum, value); }
        }

        /// <summary>
        /// Nullable, so a card row can exist with no user attached.
        /// </summary>
        public int? L_UID
        {
            get { return _lUid; }
            set { SetPropertyValue(nameof(L_UID), ref _lUid, value); }
        }

        /// <summary>
        /// Nullable int flag; null, 0 and any other value are stored as distinct states.
        /// </summary>
        public int? L_DataCheck
        {
            get { return _lDatacheck; }
            set { SetPropertyValue(nameof(L_DataCheck), ref _lDatacheck, value); }
        }
    }

    /// <summary>
    /// iUserCardAux
    /// 사용자 카드 매핑 정보 관리 테이블
    /// </summary>
    public class iUserCardAux : DevExpress.Xpo.XPLiteObject
    {
        /// <summary>
        /// Unlike the other classes, its properties are auto-properties, so setting them does not
        /// go through SetPropertyValue and raises no change notification.
        /// </summary>
        public iUserCardAux(DevExpress.Xpo.Session session) : base(session)
        {
        }

        /// <summary>
        /// Nullable and unchecked; any int, or null, is stored as given.
        /// </summary>
        public int? L_Type { get; set; }

        /// <summary>
        /// The card number is the key, as in iUserCard.
        /// </summary>
        [DevExpress.Xpo.Key]
        public string C_CardNum { get; set; }

        public int? L_UID { get; set; }

        public int? L_DataCheck { get; set; }

        /// <summary>
        /// No Size attribute, so the default string width applies. The same is true of C_CardNum in
        /// this class, whose width is therefore not tied to the 24 used in iUserCard.
        /// </summary>
        public string C_Remark { get; set; }
    }
}
