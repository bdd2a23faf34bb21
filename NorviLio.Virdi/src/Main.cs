/*
 * Mirrors a fetched biometry feed of people and vehicles into the tUser, tEmploye, tVisitor and
 * iUserCard tables of a target database through DevExpress XPO and raw SQL. DoExecuteAsync fetches
 * the feed and loads the office, post, staff and access-group lookups into fields. Then, under the
 * static lock_user, it runs SyncUsers, SyncVehicles, SyncTags and UpdateOthersFields in that
 * order. Each sync step queries tUser and the card table itself rather than sharing collections
 * with the step before it. Each step gathers new and changed XPO objects in an ArrayList, adds
 * tChangedInfo rows through AddChangeInfo and passes the batch to Save, while deletions run as SQL
 * statements. The lookup fields must be filled before the sync steps run, because GetOffice,
 * GetPost, GetStaff and AcessGroupUser read them.
 */
using Module.Common;
using Module.Common.NorviLio;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Threading.Tasks;
using DevExpress.Xpo;
using Win.Common;
using Win.Common.Model;

namespace NorviLio.Virdi
{
    /// <summary>
    /// Only the plugin type is kept here; every other constructor argument goes to ProcessData. The
    /// plugin type decides whether AddChangeInfo writes tChangedInfo rows (not for HVX) and whether
    /// UpdateOthersFields backfills tUser fields (Siscond only).
    /// </summary>
    public sealed class Main : ProcessData
    {
        /// <summary>
        /// Static, so every Main instance in the process shares it, and two instances never run the
        /// four sync steps at the same time. It is public, so other code can take the same lock.
        /// </summary>
        public static object lock_user = new object();
        private EnumBiometryPluginType _pluginType;
        /// <summary>
        /// Set by GetAccessGroupsAsync. If that method throws, the field keeps its previous value,
        /// which is null on a first run. AcessGroupUser then passes group codes through without
        /// looking them up.
        /// </summary>
        private XPCollection _accessGroups;
        /// <summary>
        /// The two parameter sets from GetAccessGroupsAsync are merged into this list. It is only
        /// searched for the defaultC_AccessGroup entry.
        /// </summary>
        private List<ExtendedParamItem> _extendedParams;

        public Main(string endpointUrl, string conId, string hubUrl, string pluginCondoId, AuthResultTicket authenticationTicket, ConfigGeralConnection configConnection, EnumBiometryPluginType pluginType, bool forceSync = false) : base(endpointUrl, conId, pluginCondoId, hubUrl, authenticationTicket, configConnection, forceSync)
        {
            _pluginType = pluginType;
        }

        /// <summary>
        /// Matches a stored tUser to a feed person in one of two ways. A row matches when its
        /// C_Unique equals the computed hash. It also matches when its L_ID, as text, equals
        /// USR_BIOIDREF and its C_Unique is empty or does not start with "#" or "CNTT_". Example: a
        /// row with L_ID 42 and C_Unique "" matches USR_BIOIDREF "42". A row with L_ID 42 and
        /// C_Unique "#abc" matches only by hash.
        /// </summary>
        bool _tUserFilter(tUser f, string hashCodeUser, string usrBIOIDREF)
        {
            return f.C_Unique == hashCodeUser || (f.L_ID.ToString() == usrBIOIDREF && (string.IsNullOrEmpty(f.C_Unique) || (!f.C_Unique.StartsWith("#") && !f.C_Unique.StartsWith("CNTT_"))));
        }

        /// <summary>
        /// All three tUser queries in this class use this one column list, so every pass loads the
        /// same fields.
        /// </summary>
        private string _columnstUser = "u.L_ID, u.C_Name, u.C_Unique, u.L_Type, u.C_RegDate, u.L_OptDateLimit, u.C_DateLimit, u.L_AccessType, u.C_Password, u.L_Identify, u.L_VerifyLevel, u.C_AccessGroup, u.C_PassbackStatus, u.C_RemotePW, u.L_WrongCount, u.L_LogonLocked, u.C_LogonDateTime, u.C_UdatePassword, u.C_MustChgPwd, u.L_ExceptPassback, u.L_VOIPUsed, u.L_DoorOpen, u.L_AutoAnswer, u.L_EnableMeta1, u.L_RingCount1, u.C_LoginID1, u.C_SipAddr1, u.L_EnableMeta2, u.L_RingCount2, u.C_LoginID2, u.C_SipAddr2, u.C_UserMessage, u.L_Blacklist, u.L_IsNotice, u.C_Notice, u.C_PassbackTime, u.L_DataCheck, u.L_Partition, u.L_FaceIdentify, u.B_DuressFinger ";
        private string _columnstBaseData = "C_Code,C_Name";
        /// <summary>
        /// Only tUser is listed here. The other tables in this class are read through SQL passed to
        /// FetchTargetData.
        /// </summary>
        protected override IEnumerable<Type> Objects 
        {
            get
            {
                var types = new List<Type>();
                types.Add(typeof(tUser));
                return types;
            }
        }
        /// <summary>
        /// Every call to GetHashCodeUser receives this value. People are matched by comparing those
        /// hashes with stored C_Unique values, so all calls must use the same number.
        /// </summary>
        private int _sizeKey = 20;
        /// <summary>
        /// Names are cut to 27 characters before accents are removed. Example: a 30-character name
        /// keeps its first 27 characters.
        /// </summary>
        private int _maxLengthName = 27;
        /// <summary>
        /// TagReduce cuts card numbers to 24 characters after removing accents, and trims them
        /// afterwards.
        /// </summary>
        private int _maxLengthTag = 24;
        /// <summary>
        /// Stays null until GetAccessGroupsAsync resolves it. That method falls back to "****" when
        /// no other source gives a value.
        /// </summary>
        private string _defaultC_AccessGroup = null;
        /// <summary>
        /// The three lookup lists are replaced on each GetBaseDataVirdi call. When a query throws,
        /// that list keeps its previous contents, which are empty before the first load.
        /// </summary>
        List<cOffice> _virdicOffice = new List<cOffice>();
        List<cPost> _virdicPost = new List<cPost>();
        List<cStaff> _virdicStaff = new List<cStaff>();

        /// <summary>
        /// Returns true both when the feed has nothing and after a full sync. An exception thrown
        /// inside SyncUsers propagates to the caller, after the finally block has cleared the feed.
        /// </summary>
        protected override async Task<bool> DoExecuteAsync(object[] args = null)
        {
            try
            {
                var dataCondo = await FetchBiometryDataAsync(args);

                // The sync is skipped only when the feed is null, or when both lists are null.
                // Empty but non-null lists still run every step, including the cleanup passes.
                if (dataCondo == null || (dataCondo.Users == null && dataCondo.Vehicles == null))
                    return true;
                
                // A lock block cannot contain await, so all asynchronous loading is done here,
                // before the lock is taken. Everything inside the lock is synchronous.
                await GetBaseDataVirdi();
                // Users are sorted by entry date so that duplicates are processed oldest first.
                // New L_IDs are then handed out in entry order. A feed of vehicles only has no
                // user list, which counts as an empty one.
                dataCondo.Users = dataCondo.Users?.OrderBy(u => u.CGB_DATEIN).ToList() ?? new List<BiometryDataUser>();

                // The order matters. SyncVehicles and SyncTags look up owners among the tUser rows
                // they query, and UpdateOthersFields removes card and companion rows whose tUser
                // no longer exists.
                lock (lock_user)
                {
                    SyncUsers(dataCondo.Users, dataCondo.AccessControls, args);
                    SyncVehicles(dataCondo.Vehicles, args);                    
                    SyncTags(dataCondo, args);
                    UpdateOthersFields();
                }

                return true;
            }
            finally
            {
                // Runs on success, early return and exception alike, so feed data never carries
                // over to the next run.
                ClearBiometryData();
            }
        }

        /// <summary>
        /// Each lookup table is loaded in its own try block. A failure is logged and leaves the
        /// other tables unaffected. The method ends by resolving access groups and the default
        /// group.
        /// </summary>
        public async Task GetBaseDataVirdi()
        {

            try
            {
                string sql = "SELECT " + _columnstBaseData + " FROM cOffice ";
                XPCollection virdicOffice = FetchTargetData<cOffice>(sql);
                // A null or empty result becomes an empty list. GetOffice then returns "****".
                _virdicOffice = virdicOffice?.Count > 0 ? virdicOffice.OfType<cOffice>().ToList() : new List<cOffice>();
            }
            catch (Exception e)
            {
                await Utils.SaveLog(AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, "Obter cOffice: " + e.Message);
            }
            try
            {
                string sql = "SELECT " + _columnstBaseData + " FROM cPost ";
                XPCollection virdicPost = FetchTargetData<cPost>(sql);
                _virdicPost = virdicPost?.Count > 0 ? virdicPost.OfType<cPost>().ToList() : new List<cPost>();
            }
            catch (Exception e)
            {
                await Utils.SaveLog(AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, "Obter cPost: " + e.Message);
            }
            try
            {
                string sql = "SELECT " + _columnstBaseData + " FROM cStaff ";
                XPCollection virdicStaff = FetchTargetData<cStaff>(sql);
                _virdicStaff = virdicStaff?.Count > 0 ? virdicStaff.OfType<cStaff>().ToList() : new List<cStaff>();
            }
            catch (Exception e)
            {
                await Utils.SaveLog(AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, "Obter cStaff: " + e.Message);
            }
            // The returned collection is not used here. The call matters because it sets
            // _extendedParams, _defaultC_AccessGroup and _accessGroups.
            await GetAccessGroupsAsync();
        }

        /// <summary>
        /// Resolves the default group in a fixed order: first an extended parameter whose
        /// BEP_VALUE_1 is "defaultC_AccessGroup", then the registry value of that name under the
        /// service, then "****". After that it loads cAccessGroup into _accessGroups. It returns
        /// null if anything throws.
        /// </summary>
        public async Task<XPCollection> GetAccessGroupsAsync()
        {
            try
            {
                using (var apiBiometry = new ApiBiometryExtendedParam(WinAppContext.AuthenticationTicket))
                {
                    // A null result becomes an empty list, so AddRange below always has a list to
                    // append to.
                    _extendedParams = await apiBiometry.GetExtendedParams(WinAppContext.SelectedCondoId, "40e8fb11-09c7-17f8-e04e-711fdfff3200");
                    if(_extendedParams == null)
                        _extendedParams = new List<ExtendedParamItem>();
                    var moreParams = await apiBiometry.GetExtendedParams(WinAppContext.SelectedCondoId, "40f9fb11-09c7-17f8-e04e-711edeff3208");
                    // A null or empty second set is ignored. Entries from the first set stay ahead
                    // of the second set's entries, so FirstOrDefault below prefers them.
                    if (moreParams != null && moreParams.Count() > 0)
                        _extendedParams.AddRange(moreParams);
                }
                if (_extendedParams != null && _extendedParams.Count > 0)
                    _defaultC_AccessGroup = _extendedParams.FirstOrDefault(f => f.BEP_VALUE_1 == "defaultC_AccessGroup")?.BEP_VALUE_2;
                if(string.IsNullOrEmpty(_defaultC_AccessGroup))
                {
                    try
                    {
                        // Errors while reading the registry are swallowed, and the method falls
                        // through to the "****" default.
                        _defaultC_AccessGroup = Utils.GetValueRegisterKey(WinAppContext.ServiceName, "defaultC_AccessGroup")?.ToString();
                    }
                    catch { }
                }
                if (string.IsNullOrEmpty(_defaultC_AccessGroup))
                    _defaultC_AccessGroup = "****";

                // If an exception is thrown before this point, the default group is never resolved
                // in this call. It keeps its previous value, which is null on a first run.
                string sql = "select C_Code, C_Name, L_Flag, C_Remark from cAccessGroup";
                _accessGroups = FetchTargetData<cAccessGroup>(sql);
                return _accessGroups;
            }
            catch (Exception e)
            {
                // The error is logged and the method returns null. The sync steps still run
                // afterwards with whatever access-group state is held.
                await Utils.SaveLog(AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, e.Message);
            }
            return null;
        }

        /// <summary>
        /// Reconciles feed people with tUser and its companion rows. It creates missing people with
        /// new L_IDs, updates changed ones, moves cards between owners and collects L_IDs to
        /// delete. On a full run it also deletes stored people absent from the feed. New and
        /// changed objects are saved first, then the deletions run in one transaction.
        /// </summary>
        private void SyncUsers(List<BiometryDataUser> users, List<BiometryDataUserAccessControl> accessControls, object[] args)
        {
            string sqlTUser = $"select {_columnstUser} from tuser u ";
            XPCollection virdiUsers = FetchTargetData<tUser>(sqlTUser);

            string sqlTEmploye = "select L_UID,C_IncludeDate,C_RetiredDate,C_Office,C_Post,C_Staff,C_Authority,C_Work,C_Money,C_Meal,C_Phone,C_Email,C_Address, C_Remark from tEmploye ";
            XPCollection virdiEmployes = FetchTargetData<tEmploye>(sqlTEmploye);

            string sqlTVisitor = "select L_UID, C_Office, C_Post, C_Target, C_Goal, C_Company, C_Info, C_Phone, C_Email, C_Address, C_Remark from tVisitor where 1=0";
            XPCollection virdiVisitors = FetchTargetData<tVisitor>(sqlTVisitor);

            string sql = $"SELECT uc.C_CardNum, uc.L_UID, uc.L_DataCheck FROM iUserCard uc ";
            XPCollection virdiUserCards = FetchTargetData<iUserCard>(sql);

            // Holds every new or changed object of any type, which is what Save receives. It is
            // checked with Contains and with the card and tUser filters, so an object is not added
            // twice. tIds collects change records, and idsExcludes collects the L_IDs deleted at
            // the end.
            ArrayList virdiModifieds = new ArrayList();
            List<UserChangedInfo> tIds = new List<UserChangedInfo>();
            List<int> idsExcludes = new List<int>();

            // New L_IDs start above the current maximum and never below 100001. Example: a maximum
            // of 523 becomes 100523, so the first new user gets 100524. A maximum of 150000 stays
            // as it is, and the first new user gets 150001.
            int lastId = GetMax<int>("L_ID", "tUser");
            if (lastId < 100000)
                lastId += 100000;

            foreach (var user in users)
            {
                try
                {
                    // Keeps only parameters for the selected condo, so BEU_VALUE_2 of the first
                    // item, read as the occupation below, belongs to this condo.
                    if (user.extendedParamUserItems != null)
                        user.extendedParamUserItems = user.extendedParamUserItems.Where(pu => pu.CON_ID == WinAppContext.SelectedCondoId).ToList();

                    if (IsVisitor(user))
                    {
                        // Skipped visitors never reach the hash assignment below, so unless the
                        // feed already set HashCodeUser they do not count as present by hash in
                        // the full-run cleanup.
                        if(user.CGB_DATEOUT != null || (user.CGB_DATEIN != null && (DateTime.Now.Subtract(user.CGB_DATEIN.Value).TotalHours >= 24)))
                        {
                            continue; //Visitas que já saíram ou que entraram há 24 horas ou mais são ignoradas
                        }

                        // A visitor by role alone has no CGV_ID and keeps its USR_ID.
                        if (!string.IsNullOrWhiteSpace(user.CGV_ID))
                            user.USR_ID = user.CGV_ID;
                    }

                    // The hash is computed after a visitor's USR_ID has been replaced by CGV_ID,
                    // so a visit is keyed by its visit id rather than by the person.
                    user.HashCodeUser = BiometryUtils.GetHashCodeUser(user.USR_BIOIDREF, user.USR_ID, _sizeKey);
                    // Searches only rows loaded at the start of the method. People created earlier
                    // in this batch are checked separately against virdiModifieds.
                    var virdiUser = virdiUsers.OfType<tUser>().FirstOrDefault(tuser => _tUserFilter(tuser, user.HashCodeUser, user.USR_BIOIDREF));

                    // An inactive entry deletes its stored row only when no active entry in the
                    // feed shares its USR_ID. If one does, the inactive entry falls through and is
                    // processed like an active one.
                    if ((virdiUser != null && !user.IsActive) && !users.Any(f => f.IsActive && f.USR_ID == user.USR_ID))
                    {
                        idsExcludes.Add(virdiUser.L_ID);
                        tIds.Add(AddUserChangedInfo(virdiUser, EnumProcedureVirdi.Deletar));
                        continue;
                    }
                    // An inactive entry that is not stored in Virdi is not inserted.
                    if (virdiUser == null && !user.IsActive)
                        continue;

                    // The name is truncated first and accents are removed afterwards. A null
                    // FullName passes straight into RemoveAccent.
                    var fullNameSplit = Utils.RemoveAccent(user.FullName?.Length > _maxLengthName ? user.FullName?.Substring(0, _maxLengthName) : user.FullName);
                    var dateNow = DateTime.Now;
                    // These bounds fill in a missing entry or exit when the date limit is built
                    // from access-control records.
                    var dateStartFormat = ConfigGeral.DefaultDateFormat(new DateTime(2017, 1, 1, 0, 0, 0));
                    var dateLimitFormat = ConfigGeral.DefaultDateFormat(new DateTime(2100, 12, 31, 23, 59, 59));
                    var dateLimitAccess = $"{dateStartFormat}{dateLimitFormat}";
                    // When access-control entries with a date exist for this user, the limit is
                    // built from the entry and exit of the record with the latest exit. A missing
                    // entry falls back to 2017-01-01, and a missing exit falls back to 2100-12-31
                    // 23:59:59. Without such entries, the stored C_DateLimit is kept. Failing
                    // that, the stored C_RegDate is used, padded with two spaces, and failing
                    // that, the current time; a new user gets an empty limit instead, which
                    // NewVirdiUser replaces with its 20-year default.
                    if (accessControls != null && accessControls.Count > 0 && accessControls.Any(a => a.USR_ID == user.USR_ID && (a.GAC_DATEENTRY.HasValue || a.GAC_DATEEXIT.HasValue)))
                    {
                        var userAccessControls = accessControls.Where(a => a.USR_ID == user.USR_ID && (a.GAC_DATEENTRY.HasValue || a.GAC_DATEEXIT.HasValue)).ToList();
                        // Nullable values sort lowest, so a descending sort puts records with an
                        // exit first, latest exit first. A record without an exit is chosen only
                        // when none has one. Example: exits of 10 May, 2 June and null select the
                        // 2 June record.
                        var lastAccess = userAccessControls.OrderByDescending(a => a.GAC_DateHourExit).FirstOrDefault();
                        dateLimitAccess = $"{(lastAccess.GAC_DateHourEntry.HasValue ? ConfigGeral.DefaultDateFormat(lastAccess.GAC_DateHourEntry.Value) : dateStartFormat)}{(lastAccess.GAC_DateHourExit.HasValue ? ConfigGeral.DefaultDateFormat(lastAccess.GAC_DateHourExit.Value) : dateLimitFormat)}";
                    }
                    else dateLimitAccess = virdiUser != null && !string.IsNullOrEmpty(virdiUser.C_DateLimit)
                            ? virdiUser.C_DateLimit
                            : virdiUser != null && !string.IsNullOrEmpty(virdiUser.C_RegDate)
                                ? $"{virdiUser.C_RegDate}  "
                                : virdiUser == null ? string.Empty : ConfigGeral.DefaultDateTimeFormat(dateNow);

                    // New person: the L_ID is reserved, then a duplicate check runs against this
                    // batch. The feed is sorted oldest first, so when one person appears twice the
                    // oldest entry creates the row.
                    if (virdiUser == null)
                    {
                        // The counter advances before the duplicate check, so a skipped duplicate
                        // still consumes an L_ID.
                        lastId = lastId + 1;
                        if (!virdiModifieds.OfType<tUser>().Any(tuser => _tUserFilter(tuser, user.HashCodeUser, user.USR_BIOIDREF)))
                        {
                            // The current time goes in as the registration date and as the
                            // password date.
                            var newUser = NewVirdiUser(user, lastId, fullNameSplit, ConfigGeral.DefaultDateTimeFormat(dateNow), dateLimitAccess);
                            virdiModifieds.Add(newUser);
                            tIds.Add(AddUserChangedInfo(newUser, EnumProcedureVirdi.Adicionar));
                            
                            // Each new tUser gets a companion row under the same L_ID: tVisitor
                            // for visitors, otherwise tEmploye. Both store the feed USR_ID in
                            // C_Remark.
                            if (IsVisitor(user))
                                virdiModifieds.Add(NewVirdiVisitor(lastId, user));
                            else
                                virdiModifieds.Add(NewVirdiEmploye(lastId, user));

                            if (!string.IsNullOrEmpty(user?.USR_TAG))
                            {
                                // USR_TAG is a comma-separated list. Each piece is normalised by
                                // TagReduce, so it is compared in the same form in which it is
                                // stored.
                                string[] tags = user.USR_TAG.Split(',');
                                foreach (var tag in tags)
                                {
                                    var cardNum = TagReduce(tag);
                                    // A card already taken in this batch is not reassigned. The
                                    // first user in the processing order keeps it. Empty pieces
                                    // are skipped.
                                    if (!string.IsNullOrEmpty(cardNum) && !virdiModifieds.OfType<iUserCard>().Any(f => f.C_CardNum == cardNum))
                                    {
                                       // A card number that is already stored is moved to the new
                                       // user rather than inserted again. Its previous owner gets
                                       // a Modificar change record so that owner's data is
                                       // refreshed too.
                                       var virdiUserCard = virdiUserCards.OfType<iUserCard>().FirstOrDefault(f => f.C_CardNum == cardNum);
                                        if (virdiUserCard == null)
                                        {
                                            virdiModifieds.Add(new iUserCard(UnitOfWork)
                                            {
                                                C_CardNum = cardNum,
                                                L_UID = lastId
                                            });
                                        }
                                        else
                                        {
                                            XpoExtensions.SetModified(ref virdiUserCard);
                                            var currentLID = virdiUserCard.L_UID;
                                            virdiUserCard.L_UID = lastId;
                                            if (!virdiModifieds.Contains(virdiUserCard))
                                            {
                                                var previousOwner = virdiUsers.OfType<tUser>().FirstOrDefault(u => u.L_ID == currentLID);
                                                if (previousOwner != null)
                                                    tIds.Add(AddUserChangedInfo(previousOwner, EnumProcedureVirdi.Modificar));

                                                virdiModifieds.Add(virdiUserCard);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The occupation is the BEU_VALUE_2 of the first condo parameter and
                        // serves as the access-group code. It is empty when the person has no such
                        // parameters.
                        var occupation = user.extendedParamUserItems?.Count > 0 ? user.extendedParamUserItems[0].BEU_VALUE_2 : string.Empty;

                        // An update is triggered by a change in name or date limit, or by a
                        // non-empty occupation that differs from the stored group. L_Type is not
                        // compared, but it is rewritten whenever an update happens. Example: a
                        // stored C_DateLimit that differs from the computed one triggers an
                        // update.
                        if ((virdiUser.C_Name != fullNameSplit || virdiUser.C_DateLimit != dateLimitAccess) || ((!string.IsNullOrEmpty(occupation) && virdiUser.C_AccessGroup != occupation)))
                        {
                            XpoExtensions.SetModified(ref virdiUser);
                            virdiUser.C_Name = fullNameSplit;
                            virdiUser.C_DateLimit = dateLimitAccess;
                            virdiUser.L_Type = GetLTypeVirdi(user);
                            // With an empty occupation this writes the default group, so an update
                            // caused by a name change also resets the group to the default.
                            virdiUser.C_AccessGroup = AcessGroupUser(occupation);
                            if (!virdiModifieds.Contains(virdiUser))
                            {
                                virdiModifieds.Add(virdiUser);
                            }
                        }

                        // For non-visitors the tEmploye row is updated only if it exists. A person
                        // without one does not get a new row here.
                        if (!IsVisitor(user))
                        {
                            var virdiEmp = virdiEmployes.OfType<tEmploye>().FirstOrDefault(f => f.L_UID == virdiUser.L_ID);
                            var office = GetOffice(user);
                            var post = GetPost(user);
                            var staff = GetStaff(user);

                            // A blank C_Remark or one that differs from USR_ID also forces a
                            // rewrite, which keeps C_Remark usable for matching cards and people
                            // in SyncTags and in the cleanup below.
                            if (virdiEmp != null && ((virdiEmp.C_Phone != user.USR_PHONE || virdiEmp.C_Email != user.USR_MAIL || virdiEmp.C_Office != office || virdiEmp.C_Post != post || virdiEmp.C_Staff != staff || string.IsNullOrEmpty(virdiEmp.C_Remark)) || virdiEmp.C_Remark != user.USR_ID))
                            {
                                XpoExtensions.SetModified(ref virdiEmp);
                                virdiEmp.C_Phone = user.USR_PHONE;
                                virdiEmp.C_Email = user.USR_MAIL;
                                virdiEmp.C_Office = office;
                                virdiEmp.C_Post = post;
                                virdiEmp.C_Staff = staff;
                                virdiEmp.C_Remark = user.USR_ID;
                                if (!virdiModifieds.Contains(virdiEmp))
                                {
                                    virdiModifieds.Add(virdiEmp);
                                }
                            }
                        }
                        else
                        {
                            // Every matched visitor is marked changed on each run. Its limit is
                            // overwritten with the current calendar month, replacing the limit
                            // computed above. Example: a run on 15 March gives 1 March through 31
                            // March.
                            XpoExtensions.SetModified(ref virdiUser);
                            virdiUser.C_DateLimit = $"{ConfigGeral.DefaultDateFormat(ConfigGeral.BeginningOfMonth(DateTime.Now))}{ConfigGeral.DefaultDateFormat(ConfigGeral.EndOfMonth(DateTime.Now))}";
                            virdiUser.C_AccessGroup = AcessGroupUser(occupation);
                            virdiUser.C_PassbackStatus = "****";
                            if (!virdiModifieds.Contains(virdiUser))
                            {
                                virdiModifieds.Add(virdiUser);
                            }
                        }

                        // Cards are handled as for a new person, with two differences: a card held
                        // by another user is moved to this one, and a card this user already owns
                        // is flagged and added to the batch as well.
                        if (!string.IsNullOrEmpty(user?.USR_TAG))
                        {
                            string[] tags = user.USR_TAG.Split(',');
                            foreach (var tag in tags)
                            {
                                var cardNum = TagReduce(tag);
                                if (!string.IsNullOrEmpty(cardNum) && !virdiModifieds.OfType<iUserCard>().Any(f => f.C_CardNum == cardNum))
                                {
                                    var virdiUserCard = virdiUserCards.OfType<iUserCard>().FirstOrDefault(f => f.C_CardNum == cardNum);
                                    if (virdiUserCard == null)
                                    {
                                        virdiModifieds.Add(new iUserCard(UnitOfWork)
                                        {
                                            C_CardNum = cardNum,
                                            L_UID = virdiUser.L_ID
                                        });
                                    }
                                    else if (virdiUserCard?.L_UID != virdiUser.L_ID)
                                    {
                                        XpoExtensions.SetModified(ref virdiUserCard);
                                        var currentLID = virdiUserCard.L_UID;
                                        virdiUserCard.L_UID = virdiUser.L_ID;
                                        if (!virdiModifieds.Contains(virdiUserCard))
                                        {
                                            var previousOwner = virdiUsers.OfType<tUser>().FirstOrDefault(u => u.L_ID == currentLID);
                                            if (previousOwner != null)
                                                tIds.Add(AddUserChangedInfo(previousOwner, EnumProcedureVirdi.Modificar));

                                            virdiModifieds.Add(virdiUserCard);                                            
                                        }
                                    }
                                    else if (virdiUserCard?.L_UID == virdiUser.L_ID)
                                    {
                                        XpoExtensions.SetModified(ref virdiUserCard);
                                        if (!virdiModifieds.Contains(virdiUserCard))
                                        {
                                            virdiModifieds.Add(virdiUserCard);
                                        }
                                    }
                                }
                            }
                        }
                        // Every matched existing person gets a Modificar record on each run,
                        // whether or not anything changed. AddChangeInfo drops records whose
                        // target id already has a tChangedInfo row.
                        tIds.Add(AddUserChangedInfo(virdiUser, EnumProcedureVirdi.Modificar));
                    }
                }
                catch (Exception e)
                {
                    // An error ends the loop for all remaining people and propagates out of
                    // DoExecuteAsync, so Save is never reached for this step.
                    throw e;
                }
            }

            // The cleanup runs only on a full run, when args is null or empty. A partial feed
            // would otherwise delete everyone outside it.
            if (virdiUsers != null && (args == null || args.Count() == 0))
            {
                foreach (tUser virdiUser in virdiUsers.OfType<tUser>())
                {
                    // A null C_Unique is replaced by "" on the loaded object so the StartsWith
                    // checks below can run.
                    if (string.IsNullOrEmpty(virdiUser.C_Unique))
                        virdiUser.C_Unique = "";

                    // A row with a "#" or "CNTT_" key is deleted when no feed person has that
                    // hash. Any other row is deleted when no feed USR_BIOIDREF equals its L_ID.
                    // Example: a row with C_Unique "" and L_ID 7 is deleted unless some feed entry
                    // has USR_BIOIDREF "7".
                    if (((virdiUser.C_Unique.StartsWith("#") || virdiUser.C_Unique.StartsWith("CNTT_")) && !users.Any(f => f.HashCodeUser == virdiUser.C_Unique)) ||
                        (!virdiUser.C_Unique.StartsWith("#") && !virdiUser.C_Unique.StartsWith("CNTT_") && !users.Any(f => virdiUser.L_ID.ToString() == f.USR_BIOIDREF)))
                    {
                        idsExcludes.Add(virdiUser.L_ID);
                        tIds.Add(AddUserChangedInfo(virdiUser, EnumProcedureVirdi.Deletar));
                    }
                    else if (virdiUser.L_Type == 0 && (virdiUser.C_Unique.StartsWith("#") || virdiUser.C_Unique.StartsWith("CNTT_")))
                    {
                        var emp = virdiEmployes.OfType<tEmploye>().FirstOrDefault(f => f.L_UID == virdiUser.L_ID);
                        if (emp == null || !users.Any(f => f.USR_ID == emp.C_Remark))
                        {
                            idsExcludes.Add(virdiUser.L_ID);
                            tIds.Add(AddUserChangedInfo(virdiUser, EnumProcedureVirdi.Deletar));
                        }
                    }
                }
            }

            // Change records are added to the batch before Save, so they are stored together with
            // the rows they describe.
            AddChangeInfo(tIds, virdiModifieds);
            Save(virdiModifieds);

            // Deletions run after Save in a single transaction, with child tables first and tUser
            // last. Any error rolls back all four statements.
            if (idsExcludes != null && idsExcludes.Count > 0)
            {
                UnitOfWork.ExplicitBeginTransaction();
                try
                {
                    // Ids are quoted as strings. Example: 100501 and 100502 give
                    // '100501','100502'. An L_ID can appear twice in the list without changing the
                    // result.
                    var strIds = string.Join(",", idsExcludes.Select(f => $"'{f}'"));
                    UnitOfWork.ExecuteNonQuery($"delete from iUserCard where L_UID in ({strIds})");
                    UnitOfWork.ExecuteNonQuery($"delete from iUserFinger where L_UID in ({strIds})");
                    UnitOfWork.ExecuteNonQuery($"delete from tEmploye where L_UID in ({strIds})");
                    UnitOfWork.ExecuteNonQuery($"delete from tUser where L_ID in ({strIds})");
                    UnitOfWork.ExplicitCommitTransaction();
                }
                catch (Exception ex)
                {
                    // The log call is not awaited, so the rollback runs without waiting for it.
                    Utils.SaveLog(AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, ex.Message).ConfigureAwait(false);
                    UnitOfWork.RollbackTransaction();
                }
                finally { }
            }
        }

        /// <summary>
        /// Assigns each vehicle's tags as cards of the stored tUser that matches the vehicle's
        /// owner. Vehicles without a matching owner are ignored. Errors are logged per vehicle and
        /// the loop goes on, unlike in SyncUsers.
        /// </summary>
        private void SyncVehicles(List<BiometryDataVehicle> vehicles, object[] args)
        {
            if (vehicles == null || vehicles.Count == 0) return;

            string sqlTUser = $"select {_columnstUser} from tuser u ";
            XPCollection virdiUsers = FetchTargetData<tUser>(sqlTUser);

            string sqlUC = $"SELECT uc.C_CardNum, uc.L_UID, uc.L_DataCheck FROM iUserCard uc ";
            XPCollection virdiUserCards = FetchTargetData<iUserCard>(sqlUC);

            ArrayList virdiModifieds = new ArrayList();
            List<UserChangedInfo> tIds = new List<UserChangedInfo>();
            foreach (var vehicle in vehicles)
            {
                try
                {
                    // The owner is keyed by the vehicle's own USR_BIOIDREF and USR_ID, which are
                    // not replaced by a CGV_ID as user entries are.
                    vehicle.HashCodeUser = BiometryUtils.GetHashCodeUser(vehicle.USR_BIOIDREF, vehicle.USR_ID, _sizeKey);
                    var virdiUser = virdiUsers.OfType<tUser>().FirstOrDefault(f => _tUserFilter(f, vehicle.HashCodeUser, vehicle.USR_BIOIDREF));
                    if(virdiUser != null)
                    {
                        if (!string.IsNullOrEmpty(vehicle?.VEH_TAG))
                        {
                            string[] tags = vehicle.VEH_TAG.Split(',');
                            foreach (var tag in tags)
                            {
                                var cardNum = TagReduce(tag);
                                var virdiUserCard = virdiUserCards.OfType<iUserCard>().FirstOrDefault(f => f.C_CardNum == cardNum);
                                // A new card is created only when the number is neither stored nor
                                // already added in this batch. The owner then gets an Adicionar
                                // record.
                                if (virdiUserCard == null && !virdiModifieds.OfType<iUserCard>().Any(f => f.C_CardNum == cardNum))
                                {
                                    virdiModifieds.Add(new iUserCard(UnitOfWork)
                                    {
                                        C_CardNum = cardNum,
                                        L_UID = virdiUser.L_ID
                                    });

                                    tIds.Add(AddUserChangedInfo(virdiUser, EnumProcedureVirdi.Adicionar));
                                }
                                else if (virdiUserCard != null && virdiUserCard.L_UID != virdiUser.L_ID)
                                {
                                    XpoExtensions.SetModified(ref virdiUserCard);
                                    var currentLID = virdiUserCard.L_UID;
                                    virdiUserCard.L_UID = virdiUser.L_ID;
                                    if (!virdiModifieds.Contains(virdiUserCard))
                                    {
                                        var previousOwner = virdiUsers.OfType<tUser>().FirstOrDefault(u => u.L_ID == currentLID);
                                        if (previousOwner != null)
                                            tIds.Add(AddUserChangedInfo(previousOwner, EnumProcedureVirdi.Modificar));
                                    
                                        virdiModifieds.Add(virdiUserCard);

                                        tIds.Add(AddUserChangedInfo(virdiUser, EnumProcedureVirdi.Modificar));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    string log = $"Erro o processar dados do veículo: {vehicle?.VEH_LICENSEPLATE} - {e.Message}";
                    Utils.SaveLog(AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, log).ConfigureAwait(false);                    
                }
            }

            // If nothing changed, the batch reaching Save is empty.
            AddChangeInfo(tIds, virdiModifieds);
            Save(virdiModifieds);
        }

        /// <summary>
        /// Removes cards that the feed no longer lists. It builds the expected card numbers for
        /// each person from the user's tags plus the tags of that user's vehicles. It then compares
        /// them with the stored cards and deletes by card number or by owner.
        /// </summary>
        private void SyncTags(BiometryData data, object[] args)
        {
            // Returns only when both counts are zero. A null list gives no count, so with null
            // users and empty vehicles the method still runs.
            if (data == null || (data.Users?.Count == 0 && data.Vehicles?.Count == 0))
                return;

            var tagsDalnovel = data.Users?.Select(s => {
                var hashCodeUser = BiometryUtils.GetHashCodeUser(s.USR_BIOIDREF, s.USR_ID, _sizeKey);

                // Combines the user tags with the vehicle tags. Example: USR_TAG "A1" with vehicle
                // tags "V1" and "V2" gives "A1, V1,V2". A person with no tags and no tagged
                // vehicles gives ", ", and every piece of that is blank.
                return new { HashCodeUser = hashCodeUser, USR_BIOIDREF = s.USR_BIOIDREF, USR_ID = s.USR_ID, TAG = $"{s.USR_TAG}, {string.Join(",", (data.Vehicles ?? new List<BiometryDataVehicle>()).Where(v => v.USR_ID == s.USR_ID && !string.IsNullOrEmpty(v.VEH_TAG)).Select(v => v.VEH_TAG))}" };
            }).ToList();


            // Tagged vehicles whose USR_ID is not in the user list.
            var tagsVehiclesWithoutUser = (data.Vehicles ?? new List<BiometryDataVehicle>()).Where(s => !string.IsNullOrEmpty(s.VEH_TAG) && !tagsDalnovel.Any(f => f.USR_ID == s.USR_ID)).Select(s => new
            {
                HashCodeUser = BiometryUtils.GetHashCodeUser(s.USR_BIOIDREF, s.USR_ID, _sizeKey),
                USR_BIOIDREF = s.USR_BIOIDREF,
                USR_ID = s.USR_ID,
                TAG = s.VEH_TAG
            }).ToList();

            // Tagged vehicles whose owner is not in the user list join it with their own tags, so
            // their cards count as present in the feed.
            tagsDalnovel.AddRange(tagsVehiclesWithoutUser);

            string sqlTUser = $"select {_columnstUser} from tuser u ";
            XPCollection virdiUsers = FetchTargetData<tUser>(sqlTUser);

            // Loads each card with its owner's L_Type and the companion row's C_Remark, which
            // holds the feed USR_ID. A card whose owner has neither a tEmploye nor a tVisitor row
            // is left out of this list.
            string sql = $"SELECT u.L_Type, uc.C_CardNum, uc.L_UID, uc.L_DataCheck, t.C_Remark FROM iUserCard uc join tVisitor t on t.L_UID = uc.L_UID join tuser u on u.L_ID = uc.L_UID union all SELECT u.L_Type, uc.C_CardNum, uc.L_UID, uc.L_DataCheck, t.C_Remark FROM iUserCard uc join tEmploye t on t.L_UID = uc.L_UID join tuser u on u.L_ID = uc.L_UID ";
            List<iUserCardAux> virdiUserCards = FetchTargetData<iUserCardAux>(sql)?.OfType<iUserCardAux>().ToList();

            ArrayList virdiModifieds = new ArrayList();
            List<UserChangedInfo> tIds = new List<UserChangedInfo>();
            List<string> excludeTags = new List<string>();
            List<int> idsExcludeUserCards = new List<int>();
            foreach (var tag in tagsDalnovel)
            {
                try
                {
                    var virdiUser = virdiUsers.OfType<tUser>().FirstOrDefault(f => _tUserFilter(f, tag.HashCodeUser, tag.USR_BIOIDREF));
                    if (virdiUser != null)
                    {
                        var tags = tag.TAG.Split(',');

                        // With at least one non-blank piece, each piece is checked. Otherwise, as
                        // with ", ", all of the person's cards are marked for deletion by L_ID.
                        if (tags != null && tags.Length > 0 && tags.Any(f => !string.IsNullOrEmpty(f) && !string.IsNullOrWhiteSpace(f)))
                        {

                            foreach (var tagItem in tags)
                            {
                                if (string.IsNullOrEmpty(tagItem) || string.IsNullOrWhiteSpace(tagItem))
                                    continue;

                                var cardNum = TagReduce(tagItem);
                                // A piece whose number no loaded card holds, neither for this
                                // person nor for anyone else, goes into excludeTags. The delete
                                // below then removes any iUserCard row with that number, such as
                                // one whose owner lacks a companion row. The person gets a
                                // Modificar record.
                                if (!virdiUserCards.Any(f => f.L_UID != virdiUser.L_ID && f.C_CardNum == cardNum))
                                {
                                    if(!virdiUserCards.Any(f => f.L_UID == virdiUser.L_ID && f.C_CardNum == cardNum))
                                    {                                       
                                        excludeTags.Add(cardNum);
                                        tIds.Add(AddUserChangedInfo(virdiUser, EnumProcedureVirdi.Modificar));
                                    }                                    
                                }
                            }
                        }
                        else
                        {
                            idsExcludeUserCards.Add(virdiUser.L_ID);
                            tIds.Add(AddUserChangedInfo(virdiUser, EnumProcedureVirdi.Modificar));
                        }
                    }
                }
                catch (Exception e)
                {
                    var log = $"Erro o processar dados da tag do usuário: {tag?.USR_ID} | {tag.TAG} - {e.Message}";
                    Utils.SaveLog(AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, log).ConfigureAwait(false);
                }
            }

            // On a partial run (args set), only cards belonging to users in the Payload list go
            // through the stale-card check, as only they are in the feed. Every checked card whose
            // number is missing from the feed gets deleted.
            foreach (var virdiUserCard in (args != null && args.Length > 0 ? virdiUserCards.Where(v => args.Any(a => (a as Payload)?.UserID == v.C_Remark)).ToList() : virdiUserCards))
            {
                // Cards with no owner or a blank number are skipped.
                if (virdiUserCard.L_UID != null && !string.IsNullOrEmpty(virdiUserCard.C_CardNum) && !string.IsNullOrWhiteSpace(virdiUserCard.C_CardNum))
                {
                    // A card is present when some piece of some feed entry reduces to its number.
                    // Example: the stored "V1" matches the piece " V1", because TagReduce trims
                    // it.
                    if (!tagsDalnovel.Any(f => f.TAG.Split(',').Any(a => TagReduce(a) == virdiUserCard.C_CardNum)))
                    {
                        excludeTags.Add(virdiUserCard.C_CardNum);
                        // Built directly from the joined row, because the card's owner may not be
                        // among the loaded tUser objects. L_Type 0 maps to tEmploye, and anything
                        // else to tVisitor.
                        tIds.Add(new UserChangedInfo() { Id = virdiUserCard.L_UID.Value, Procedure = EnumProcedureVirdi.Modificar, Target = virdiUserCard.L_Type == 0 ? EnumTargetVirdi.tEmploye : EnumTargetVirdi.tVisitor });
                    }
                }
            }


            // Change records are saved only when something is deleted. These deletes run outside
            // any explicit transaction.
            if ((excludeTags?.Count > 0 || idsExcludeUserCards?.Count > 0))
            {
                string strIds = string.Empty;
                if (excludeTags?.Count > 0)
                {
                    // Embedded quotes are doubled. Example: O'1 becomes 'O''1'.
                    strIds = string.Join(",", excludeTags.Select(f => $"'{f?.Replace("'", "''")}'"));
                    UnitOfWork.ExecuteNonQuery($"delete from iUserCard where C_CardNum in ({strIds})");
                }

                if (idsExcludeUserCards?.Count > 0)
                {
                    strIds = string.Join(",", idsExcludeUserCards.Select(f => $"{f}"));
                    UnitOfWork.ExecuteNonQuery($"delete from iUserCard where L_UID in ({strIds})");
                }

                // virdiModifieds receives nothing else in this method, so Save gets only the
                // change rows added here, and none at all for HVX.
                AddChangeInfo(tIds, virdiModifieds);
                Save(virdiModifieds);
            }
        }

        /// <summary>
        /// L_Type 0 targets tEmploye, and any other value targets tVisitor.
        /// </summary>
        private UserChangedInfo AddUserChangedInfo(int lid, int lType, EnumProcedureVirdi procedure)
        {
            return new UserChangedInfo()
            {
                Id = lid,
                Target = lType == 0 ? EnumTargetVirdi.tEmploye : EnumTargetVirdi.tVisitor,
                Procedure = procedure
            };
        }

        private UserChangedInfo AddUserChangedInfo(tUser user, EnumProcedureVirdi procedure)
        {
            // A null L_Type counts as 1, which gives the tVisitor target.
            return AddUserChangedInfo(user.L_ID, user.L_Type ?? 1, procedure);
        }

        /// <summary>
        /// Adds at most one tChangedInfo per target id. A record is skipped when the batch already
        /// holds one for that L_TargetID, or when Exists reports such a row in the table. Order in
        /// ids matters: if 100501 receives Deletar and then Modificar, only Deletar is kept.
        /// </summary>
        private void AddChangeInfo(IList<UserChangedInfo> ids, ArrayList virdiModifieds)
        {
            if (_pluginType == EnumBiometryPluginType.HVX)
                return;

            // Does nothing for HVX or for a null or empty list, and the batch stays unchanged.
            if (ids != null ? ids.Count() > 0 : false)
            {
                foreach (var tid in ids)
                {
                    var tChangedInfo = NewVirdiChangeInfo(tid.Id, (int)tid.Target, (int)tid.Procedure);
                    if (!virdiModifieds.OfType<tChangedInfo>().Any(f => f.Key.L_TargetID == tChangedInfo.Key.L_TargetID) && !Exists("tChangedInfo", new[] { "L_TargetID" }, new object[] { tChangedInfo.Key.L_TargetID }))
                    {
                        virdiModifieds.Add(tChangedInfo);
                    }
                }
            }
        }
        /// <summary>
        /// A non-blank CGV_ID, or a role that GetLTypeVirdi maps to 1, makes the person a visitor.
        /// </summary>
        private bool IsVisitor(BiometryDataUser user)
        {
            return (!(string.IsNullOrEmpty(user.CGV_ID) || string.IsNullOrWhiteSpace(user.CGV_ID)) || GetLTypeVirdi(user) == 1);
        }
        /// <summary>
        /// Returns 1 for a null user, for a non-blank CGV_ID and for the role ids listed below, and
        /// 0 otherwise. NewVirdiUser stores this as L_Type, so visitors always get 1 and everyone
        /// else gets 0.
        /// </summary>
        private int GetLTypeVirdi(BiometryDataUser user)
        {
            if (user == null) return 1;

            if (!(string.IsNullOrEmpty(user.CGV_ID) || string.IsNullOrWhiteSpace(user.CGV_ID))) return 1;

            // Role ids are compared as exact, case-sensitive strings.
            if (!string.IsNullOrEmpty(user.ROL_ID))
            {
                switch (user.ROL_ID)
                {
                    case "e33a7895-2513-11e7-a05c-6c0b8496fd45": //Hóspede (Cartão)
                    case "eb815857-2513-11e7-a05c-6c0b8496fd45": //Pessoa Autorizada
                    case "f347e0f2-2513-11e7-a05c-6c0b8496fd45": //Prestador de Serviço
                    case "60497799-7afd-11e8-8edb-986018576d1d": //Prestador de Serviço
                    case "487cbe56-7afa-11e8-8edb-986018576d1d": //Prestador de Serviço
                    case "321e5525-c9df-11e9-ac51-bc09f8c2e227": //Prestador de Serviço
                    case "b9a3a3a4-7afa-11e8-8edb-986018576d1d": //Prestador de Serviço
                    case "17b4bb3b-bdad-11e7-b2d7-6c0b8496fd45": //Morador
                        return 1; //Visitantes
                }
            }
            return 0; //Funcionario|Morador
        }
        /// <summary>
        /// An empty group becomes the default group. When a loaded cAccessGroup has the same
        /// C_Code, that code is returned, and it equals the input under ==. Otherwise the input
        /// comes back unchanged, so an unknown code is passed through as is.
        /// </summary>
        private string AcessGroupUser(string group)
        {
            if (string.IsNullOrEmpty(group))
                group = _defaultC_AccessGroup;

            if (_accessGroups != null && _accessGroups.Count > 0)
            {
                var accessGroup = _accessGroups.OfType<cAccessGroup>().FirstOrDefault(a => a.C_Code == group);
                if (accessGroup != null)
                    return accessGroup.C_Code;
            }
            return group;
        }
        /// <summary>
        /// CNB_NAME is tried first, then CNU_NAME. Both sides pass through
        /// Utils.GetOnlyLettersAndNumber and are compared ignoring case. Without a match, the first
        /// loaded office is used, or "****" when the list is empty.
        /// </summary>
        string GetOffice(BiometryDataUser user)
        {
            if (!string.IsNullOrEmpty(user?.CNB_NAME))
            {
                var office = _virdicOffice.FirstOrDefault(a => Utils.GetOnlyLettersAndNumber(a.C_Name, false).Equals(Utils.GetOnlyLettersAndNumber(user.CNB_NAME, false), StringComparison.OrdinalIgnoreCase));
                if (office != null)
                    return office.C_Code;
            }
            if (!string.IsNullOrEmpty(user?.CNU_NAME))
            {
                var office = _virdicOffice.FirstOrDefault(a => Utils.GetOnlyLettersAndNumber(a.C_Name, false).Equals(Utils.GetOnlyLettersAndNumber(user.CNU_NAME, false), StringComparison.OrdinalIgnoreCase));
                if (office != null)
                    return office.C_Code;
            }
            return _virdicOffice?.Count > 0 ? _virdicOffice.FirstOrDefault().C_Code : "****";
        }
        /// <summary>
        /// The order is the reverse of GetOffice: CNU_NAME first, then CNB_NAME. The fallback is
        /// the first post, or "****".
        /// </summary>
        string GetPost(BiometryDataUser user)
        {
            if (!string.IsNullOrEmpty(user?.CNU_NAME))
            {
                var post = _virdicPost.FirstOrDefault(a => Utils.GetOnlyLettersAndNumber(a.C_Name, false).Equals(Utils.GetOnlyLettersAndNumber(user.CNU_NAME, false), StringComparison.OrdinalIgnoreCase));
                if (post != null)
                    return post.C_Code;
            }
            if (!string.IsNullOrEmpty(user?.CNB_NAME))
            {
                var post = _virdicPost.FirstOrDefault(a => Utils.GetOnlyLettersAndNumber(a.C_Name, false).Equals(Utils.GetOnlyLettersAndNumber(user.CNB_NAME, false), StringComparison.OrdinalIgnoreCase));
                if (post != null)
                    return post.C_Code;
            }
            return _virdicPost?.Count > 0 ? _virdicPost.FirstOrDefault().C_Code : "****";
        }
        /// <summary>
        /// ROL_NAME is matched first. Failing that, ROL_ID is mapped to a fixed staff name and
        /// matched, and ids that are not listed use "Não designado". The fallback is the first
        /// staff entry, or "****".
        /// </summary>
        string GetStaff(BiometryDataUser user)
        {
            if (!string.IsNullOrEmpty(user?.ROL_NAME))
            {
                var staff = _virdicStaff.FirstOrDefault(a => Utils.GetOnlyLettersAndNumber(a.C_Name, false).Equals(Utils.GetOnlyLettersAndNumber(user.ROL_NAME, false), StringComparison.OrdinalIgnoreCase));
                if (staff != null)
                    return staff.C_Code;
            }
            if (!string.IsNullOrEmpty(user?.ROL_ID))
            {
                string nameStaff = "Não designado";
                switch (user.ROL_ID)
                {
                    case "e33a7895-2513-11e7-a05c-6c0b8496fd45": //Hóspede (Cartão)
                    case "fb490118-32df-4a90-b17e-d356acfa8114": //Morador (Aplicativo)
                        nameStaff = "Hospede";
                        break;
                    case "4aea5f8e-5ab4-4a9a-8627-f39bc97da7ba": //Funcionário
                    case "709c3f40-edfd-11e6-9e44-6c0b8496fd45": //Funcionário
                    case "047ccb48-aa2d-47f3-a626-66faf8da4e9a": //Funcionário
                    case "a849ffe1-579e-4c85-a78e-369224bad8e4": //Funcionário
                    case "d4acba18-5851-11e7-b2e2-6c0b8496fd45": //Funcionário
                        nameStaff = "Funcionario";
                        break;
                    case "eb815857-2513-11e7-a05c-6c0b8496fd45": //Pessoa Autorizada
                    case "e0a9ad56-e0cf-11e7-8b0f-6c0b8496fd45": //Pessoa Autorizada
                        nameStaff = "Pessoa Autorizada";
                        break;
                    case "f347e0f2-2513-11e7-a05c-6c0b8496fd45": //Prestador de Serviço
                    case "60497799-7afd-11e8-8edb-986018576d1d": //Prestador de Serviço
                    case "487cbe56-7afa-11e8-8edb-986018576d1d": //Prestador de Serviço
                    case "321e5525-c9df-11e9-ac51-bc09f8c2e227": //Prestador de Serviço
                    case "b9a3a3a4-7afa-11e8-8edb-986018576d1d": //Prestador de Serviço
                        nameStaff = "Prestador de Serviço";
                        break;
                    case "17b4bb3b-bdad-11e7-b2d7-6c0b8496fd45": //Morador
                    case "a9134b12-fcea-4d3c-8776-d752b0954aa8": //Morador
                        nameStaff = "Morador";
                        break;
                }
                // The fixed name is compared the same way as ROL_NAME, so it matches a staff row
                // only if that row's name agrees once both pass through GetOnlyLettersAndNumber.
                var staff = _virdicStaff.FirstOrDefault(a => Utils.GetOnlyLettersAndNumber(a.C_Name, false).Equals(Utils.GetOnlyLettersAndNumber(nameStaff, false), StringComparison.OrdinalIgnoreCase));
                if (staff != null)
                    return staff.C_Code;
            }
            return _virdicStaff?.Count > 0 ? _virdicStaff.FirstOrDefault().C_Code : "****";
        }

        /// <summary>
        /// Builds a new tUser with the given L_ID. Non-visitors use the computed limit when it is
        /// usable, otherwise the 20-year default, and L_AuthValue 73. Visitors always get the
        /// current month, L_OptDateLimit 1 and L_AuthValue 72. These values match what
        /// UpdateOthersFields backfills by L_Type.
        /// </summary>
        tUser NewVirdiUser(BiometryDataUser user, int nextVal, string fullNameSplit, string dateNow, string dateLimitAccess)
        {
            // The value is trimmed so that a blank limit reaches the default check. Example: for a
            // run on 15 March the default covers 1 March of this year through 31 March twenty
            // years later.
            dateLimitAccess = dateLimitAccess?.Trim();
            if (!IsVisitor(user))
                return new tUser(UnitOfWork)
                {
                    L_ID = nextVal,
                    C_Name = fullNameSplit,
                    C_Unique = user.HashCodeUser,
                    L_Type = GetLTypeVirdi(user),
                    C_RegDate = dateNow,
                    L_OptDateLimit = 0,
                    C_DateLimit = (string.IsNullOrEmpty(dateLimitAccess) || string.IsNullOrWhiteSpace(dateLimitAccess) || dateLimitAccess == "0001010100010101") ? $"{ConfigGeral.DefaultDateFormat(ConfigGeral.BeginningOfMonth(DateTime.Now))}{ConfigGeral.DefaultDateFormat(ConfigGeral.EndOfMonth(DateTime.Now.AddYears(20)))}" : dateLimitAccess,
                    L_AccessType = 0,
                    C_Password = "",
                    L_Identify = 1,
                    L_VerifyLevel = 0,
                    C_AccessGroup = AcessGroupUser(user.extendedParamUserItems?.Count > 0 ? user.extendedParamUserItems[0].BEU_VALUE_2 : string.Empty),
                    L_VOIPUsed = 0,
                    L_DoorOpen = 0,
                    L_AutoAnswer = 0,
                    L_EnableMeta1 = 0,
                    L_RingCount1 = 0,
                    C_LoginID1 = "",
                    C_SipAddr1 = "",
                    L_EnableMeta2 = 0,
                    L_RingCount2 = 0,
                    C_LoginID2 = "",
                    C_SipAddr2 = "",
                    C_UserMessage = "",
                    L_Blacklist = 0,
                    L_IsNotice = 0,
                    C_Notice = "",
                    C_PassbackStatus = "****",
                    C_RemotePW = "",
                    L_LogonLocked = 0,
                    L_ExceptPassback = 1,
                    L_Partition = 1,
                    L_FaceIdentify = 1,
                    L_AuthValue = 73,
                    L_RegServer = 1,
                    C_UdatePassword = dateNow,
                    C_MustChgPwd = "N",
                };
            else
                return new tUser(UnitOfWork)
                {
                    L_ID = nextVal,
                    C_Name = fullNameSplit,
                    C_Unique = user.HashCodeUser,
                    L_Type = GetLTypeVirdi(user),
                    C_RegDate = dateNow,
                    L_OptDateLimit = 1,
                    C_DateLimit = $"{ConfigGeral.DefaultDateFormat(ConfigGeral.BeginningOfMonth(DateTime.Now))}{ConfigGeral.DefaultDateFormat(ConfigGeral.EndOfMonth(DateTime.Now))}",
                    C_Password = "",
                    L_Identify = 1,
                    L_VerifyLevel = 0,
                    C_AccessGroup = AcessGroupUser(user.extendedParamUserItems?.Count > 0 ? user.extendedParamUserItems[0].BEU_VALUE_2 : string.Empty),
                    L_AccessType = null,
                    C_PassbackStatus = "****",
                    L_VOIPUsed = null,
                    L_DoorOpen = null,
                    L_AutoAnswer = null,
                    L_EnableMeta1 = null,
                    L_RingCount1 = null,
                    C_LoginID1 = null,
                    C_SipAddr1 = null,
                    L_EnableMeta2 = null,
                    L_RingCount2 = null,
                    C_LoginID2 = null,
                    C_SipAddr2 = null,
                    C_UserMessage = null,
                    L_IsNotice = null,
                    C_Notice = null,
                    L_ExceptPassback = 0,
                    L_Partition = null,
                    L_FaceIdentify = 0,
                    L_AuthValue = 72,
                    C_RemotePW = null,
                    L_LogonLocked = null,
                    C_UdatePassword = null,
                    C_MustChgPwd = null,
                    L_Blacklist = 0,
                };
        }
        /// <summary>
        /// Office, post and staff are resolved through the lookup lists. A null phone or email
        /// becomes "". C_Remark holds USR_ID, which the SyncUsers cleanup and the SyncTags card
        /// query use to link back to the feed.
        /// </summary>
        tEmploye NewVirdiEmploye(int nextVal, BiometryDataUser user)
        {
            return new tEmploye(UnitOfWork)
            {
                L_UID = nextVal,
                C_IncludeDate = null,
                C_RetiredDate = null,
                C_Office = GetOffice(user),
                C_Post = GetPost(user),
                C_Staff = GetStaff(user),
                C_Authority = "****",
                C_Work = "****",
                C_Money = "****",
                C_Meal = "****",
                C_Phone = user.USR_PHONE ?? "",
                C_Email = user.USR_MAIL ?? "",
                C_Address = "",
                C_Remark = user.USR_ID,
            };
        }
        /// <summary>
        /// Office and post are always "****". C_Remark holds USR_ID, which for a visitor with a
        /// CGV_ID is that id, and SyncTags compares it with Payload.UserID on partial runs.
        /// </summary>
        tVisitor NewVirdiVisitor(int nextVal, BiometryDataUser user)
        {
            return new tVisitor(UnitOfWork)
            {
                L_UID = nextVal,
                C_Office = "****",
                C_Post = "****",
                C_Target = string.Empty,
                C_Goal = string.Empty,
                C_Company = string.Empty,
                C_Info = string.Empty,
                C_Phone = string.Empty,
                C_Email = string.Empty,
                C_Address = string.Empty,
                C_Remark = user.USR_ID
            };
        }
        /// <summary>
        /// The key combines the creation time, target, procedure and tUser id. AddChangeInfo checks
        /// only L_TargetID for duplicates.
        /// </summary>
        tChangedInfo NewVirdiChangeInfo(int idVirdiUser, int lTarget, int lProcedure)
        {
            return new tChangedInfo(UnitOfWork)
            {
                Key = new tChangedInfoKey()
                {
                    C_CreateTime = ConfigGeral.DefaultDateTimeFormat(DateTime.Now),
                    L_Target = lTarget,
                    L_Procedure = lProcedure,
                    L_TargetID = idVirdiUser
                }
            };
        }

        /// <summary>
        /// Accents are removed, the result is cut to 24 characters, and it is trimmed after the
        /// cut. Example: a 30-character tag with two leading spaces is cut to 24 characters and
        /// then trimmed to 22.
        /// </summary>
        string TagReduce(string tag)
        {
            tag = Utils.RemoveAccent(tag);
            if (tag?.Length > _maxLengthTag)
                tag = tag.Substring(0, _maxLengthTag);

            return tag?.Trim();
        }

        /// <summary>
        /// Runs after every sync inside the same lock. For Siscond it fills in missing auth, server
        /// and passback fields. It also replaces the all-ones placeholder limit with the start of
        /// this month through the end of that month 20 years ahead, and deletes card, employee
        /// and visitor rows that no longer have a tUser. All of this happens in one transaction
        /// that is rolled back on error.
        /// </summary>
        private void UpdateOthersFields()
        {
            UnitOfWork.ExplicitBeginTransaction();
            try
            {
                if (_pluginType == EnumBiometryPluginType.Siscond)
                {
                    // 72 for L_Type 1 and 73 for L_Type 0 are the same values NewVirdiUser
                    // assigns. Only rows with a null or zero value are changed.
                    UnitOfWork.ExecuteNonQuery("update tUser set L_AuthValue = 72 where L_Type = 1 AND (L_AuthValue is null or L_AuthValue = 0)");
                    UnitOfWork.ExecuteNonQuery("update tUser set L_AuthValue = 73 where L_Type = 0 AND (L_AuthValue is null or L_AuthValue = 0)");
                    UnitOfWork.ExecuteNonQuery("update tUser set L_RegServer = 1 where L_RegServer is null");
                    UnitOfWork.ExecuteNonQuery($"update tUser set C_PassbackTime = {ConfigGeral.DefaultDateTimeFormat(DateTime.Now)} where C_PassbackTime is null");
                }

                // Runs for every plugin type. Existing rows can keep the literal, because
                // SyncUsers copies a stored C_DateLimit unchanged.
                UnitOfWork.ExecuteNonQuery($"update tuser set C_DateLimit = '{ConfigGeral.DefaultDateFormat(ConfigGeral.BeginningOfMonth(DateTime.Now))}{ConfigGeral.DefaultDateFormat(ConfigGeral.EndOfMonth(DateTime.Now.AddYears(20)))}' where C_DateLimit = '0001010100010101'");
                // Card rows are removed first, then employee and visitor rows, each wherever the
                // referenced tUser no longer exists, whatever removed it.
                UnitOfWork.ExecuteNonQuery("delete iUserCard where not exists (select 1 from tUser t where t.l_id = iUserCard.l_uid)");
                UnitOfWork.ExecuteNonQuery("delete tEmploye where not exists (select 1 from tUser t where t.l_id = tEmploye.l_uid)");
                UnitOfWork.ExecuteNonQuery("delete tVisitor where not exists (select 1 from tUser t where t.l_id = tVisitor.l_uid)");
                
                UnitOfWork.ExplicitCommitTransaction();
            }
            catch (Exception ex)
            {
                // The log call is not awaited, and the rollback undoes every statement in this
                // method.
                Utils.SaveLog(AuthenticationTicket, WinAppContext.SelectedCondoId, EnumBiometryLog.Error, ex.Message).ConfigureAwait(false);

                UnitOfWork.RollbackTransaction();
            }
            finally { }
        }
    }

}
