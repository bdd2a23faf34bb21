/*
 * Reconciles a fetched payload of users and access-control schedules against the local
 * TB_SYNC_USER and TB_SYNC_USER_ACCESS_CONTROL tables, then runs the stored procedure
 * spIntegracolaboradores. DoExecuteAsync fetches the payload and hands the user list to SyncUsers
 * and the schedule list to SyncUsersAccessControl. It then runs the procedure and clears the
 * fetched data in a finally block. Both sync methods read local rows narrowed by the same args
 * filter on USR_ID and queue new or changed objects for Save. Rows missing from the payload are
 * handled with direct SQL: users are set inactive and schedules are deleted. All queries, objects
 * and saves share the base class's UnitOfWork.
 */
using DevExpress.Xpo;
using Module.Common.NorviLio;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Win.Common;

namespace NorviLio.Melneria
{
    public sealed class Main : ProcessData
    {
        public Main(string endpointUrl, string conId, string hubUrl, string pluginCondoId, AuthResultTicket authenticationTicket, ConfigGeralConnection configConnection, bool forceSync = false) : base(endpointUrl, conId, pluginCondoId, hubUrl, authenticationTicket, configConnection, forceSync)
        {

        }

        /// <summary>
        /// Builds a new list on each read naming the two persistent types this module writes, users
        /// first and schedules second.
        /// </summary>
        protected override IEnumerable<System.Type> Objects
        {
            get
            {
                var objs = new List<System.Type>();
                objs.Add(typeof(TB_SYNC_USER));
                objs.Add(typeof(TB_SYNC_USER_ACCESS_CONTROL));
                return objs;
            }
        }

        /// <summary>
        /// Returns true both when there is nothing to sync and after a full run; exceptions are not
        /// caught, so they reach the caller, but ClearBiometryData still runs. A payload holding
        /// only Vehicles passes the check below, skips both syncs and still runs the procedure;
        /// vehicles are written nowhere in this class.
        /// </summary>
        protected override async Task<bool> DoExecuteAsync(object[] args = null)
        {
            try
            {
                var dataCondo = await FetchBiometryDataAsync(args);

                // A null payload, or one with all three lists null, returns before the procedure
                // runs.
                if (dataCondo == null || (dataCondo.Users == null && dataCondo.Vehicles == null && dataCondo.AccessControls == null))
                    return true;

                dataCondo.Users = dataCondo.Users?.ToList();

                // Users are synced before schedules, and the procedure runs only after both have
                // been written; a list missing from the payload leaves its table untouched.
                if (dataCondo.Users != null)
                    SyncUsers(dataCondo.Users, args);
                if (dataCondo.AccessControls != null)
                    SyncUsersAccessControl(dataCondo.AccessControls, args);

                ExecuteProcedureSyncMelneria();

                return true;
            }
            finally
            {
                ClearBiometryData();
            }
        }

        private void ExecuteProcedureSyncMelneria()
        {
            UnitOfWork.ExecuteSproc("spIntegracolaboradores");
        }

        /// <summary>
        /// Loads the filtered local rows, then walks the payload once to queue inserts and updates
        /// in usersModified and collect USR_IDs to deactivate in usersRemove; deactivation, tag
        /// clearing and Save then run in that order.
        /// </summary>
        private void SyncUsers(List<BiometryDataUser> users, object[] args)
        {
            var targetUsers = FetchTargetData<TB_SYNC_USER>($"SELECT * FROM TB_SYNC_USER{GetFilterParams(args, "USR_ID")}");
            var usersModified = new ArrayList();
            var usersRemove = new List<string>();

            users.ForEach(user =>
            {
                // An entry counts as a removal only when it is inactive and no active entry shares
                // its USR_ID. For entries A inactive and A active, A is kept and the active one is
                // processed; a lone inactive A goes to usersRemove, once per such entry.
                var removeUser = !user.IsActive && !users.Any(f => f.IsActive && f.USR_ID == user.USR_ID);

                if (removeUser)
                {
                    usersRemove.Add(user.USR_ID);
                    return;
                }
                else
                {

                    // Only the first active entry per USR_ID is used; inactive entries and later
                    // duplicates are ignored.
                    var anotherUserModified = usersModified.OfType<TB_SYNC_USER>().Any(f => f.USR_ID == user.USR_ID);

                    if (!anotherUserModified && user.IsActive)
                    {
                        // Null CNU_NUMBER becomes "0" and null USR_ACTIVE becomes "Y"; the tag
                        // keeps only its digits, and SYN_EMPLOYEE is "N" for the two fixed UST_ID
                        // values and "Y" for any other.
                        var _newUser = new TB_SYNC_USER(UnitOfWork)
                        {
                            USR_ID = user.USR_ID,
                            CNB_NAME = user.CNB_NAME,
                            CNU_NAME = user.CNU_NAME,
                            CNU_NUMBER = user.CNU_NUMBER == null ? "0" : user.CNU_NUMBER.ToString(),
                            USR_ACTIVE = user.USR_ACTIVE == null ? "Y" : user.USR_ACTIVE.ToString(),
                            USR_BIRTHDAY = user.USR_BIRTHDAY,
                            USR_CPFCNPJ = user.USR_CPFCNPJ,
                            USR_FIRSTNAME = user.USR_FIRSTNAME,
                            USR_LASTNAME = user.USR_LASTNAME,
                            USR_MAIL = user.USR_MAIL,
                            USR_PHONE = user.USR_PHONE,
                            USR_TAG = Utils.GetOnlyNumbers(user.USR_TAG),
                            UST_NAME = user.UST_NAME,
                            SYN_EMPLOYEE = ((user.UST_ID == "c5aaeac7-7495-11e7-a25d-6c0b8496fd45" | user.UST_ID == "15305126-4834-11e9-9b83-bf5360eb7794") ? "N" : "Y")
                        };

                        var _targetUser = targetUsers.OfType<TB_SYNC_USER>().FirstOrDefault(f => f.USR_ID == user.USR_ID);

                        // With no local row the new object is queued as an insert. An existing row
                        // is updated when any property other than SYN_ID and USR_ID differs, or
                        // whenever the incoming tag is non-empty: the tag-clearing update below
                        // nulls that row's tag in the table, so the row must be saved to restore
                        // it. Otherwise nothing is queued.
                        if (_targetUser == null)
                            usersModified.Add(_newUser);
                        else if (_targetUser != null && (!_newUser.PublicInstancePropertiesEqual(_targetUser, "SYN_ID", "USR_ID") || !string.IsNullOrEmpty(_newUser.USR_TAG)))
                        {
                            XpoExtensions.SetModified(ref _targetUser);
                            // Copies every property except SYN_ID and USR_ID, so the local key and
                            // id stay as loaded.
                            Utils.FillPropertes(_newUser, _targetUser, "SYN_ID", "USR_ID");
                            usersModified.Add(_targetUser);
                        }
                    }

                }
            });

            // A local row whose USR_ID appears in no payload entry, active or not, is deactivated;
            // only rows inside the args filter are checked.
            if (targetUsers != null)
            {
                for (var i = 0; i < targetUsers.Count; i++)
                {
                    var targetUser = (TB_SYNC_USER)targetUsers[i];

                    if (!users.Any(f => f.USR_ID == targetUser.USR_ID))
                        usersRemove.Add(targetUser.USR_ID);
                }
            }

            // Deactivation sets USR_ACTIVE to 'N' instead of deleting, and doubles single quotes
            // inside each id for the SQL literal.
            if (usersRemove != null && usersRemove.Count > 0)
                UnitOfWork.ExecuteNonQuery($"update TB_SYNC_USER set USR_ACTIVE = 'N' where USR_ID in ({string.Join(",", usersRemove.Select(f => $"'{f?.Replace("'", "''")}'"))})");

            // Nulls every local row holding any incoming tag (in its stored, digits-only form),
            // including the current holder. Save below then writes the tag back only to its new
            // owner, so a moved tag ends on one user. This must run before Save.
            var incomingTags = users?.Select(u => Utils.GetOnlyNumbers(u.USR_TAG)).Where(t => !string.IsNullOrEmpty(t)).ToList();
            if (incomingTags?.Count > 0)
                UnitOfWork.ExecuteNonQuery($"update TB_SYNC_USER set USR_TAG = NULL where USR_TAG in ({string.Join(",", incomingTags.Select(t => $"'{t.Replace("'", "''")}'"))})");

            // Tags carried by inactive entries are cleared above but never written back, since
            // those entries are not queued here.
            if (usersModified.Count > 0)
                Save(usersModified);
        }

        /// <summary>
        /// Works like SyncUsers but keyed on ACC_ID: every queued row gets ACC_ACTIVE "Y", and
        /// local rows absent from the payload are deleted rather than deactivated.
        /// </summary>
        private void SyncUsersAccessControl(List<BiometryDataUserAccessControl> accessControls, object[] args)
        {
            var targetAccessControls = FetchTargetData<TB_SYNC_USER_ACCESS_CONTROL>($"SELECT ACC_ID, ACC_ACTIVE, USR_ID, ACC_SUNDAY, ACC_MONDAY, ACC_TUESDAY, ACC_WEDNESDAY, ACC_THURSDAY, ACC_FRIDAY, ACC_SATURDAY, DATE_START, DATE_END, HOUR_START, HOUR_END FROM TB_SYNC_USER_ACCESS_CONTROL{GetFilterParams(args, "USR_ID")}");
            var accessControlsModified = new ArrayList();
            var accessControlsRemove = new List<string>();

            accessControls.ForEach(accessControl =>
            {
                // Skips an ACC_ID already queued. A duplicate is not skipped when the earlier
                // entry matched its local row and queued nothing, so the later entry can still
                // overwrite that row.
                if (!accessControlsModified.OfType<TB_SYNC_USER_ACCESS_CONTROL>().Any(f => f.ACC_ID == accessControl.ACC_ID))
                {
                    var _newAccessControl = new TB_SYNC_USER_ACCESS_CONTROL(UnitOfWork)
                    {
                        ACC_ID = accessControl.ACC_ID,
                        ACC_ACTIVE = "Y",
                        USR_ID = accessControl.USR_ID,
                        ACC_SUNDAY = accessControl.ACC_SUNDAY,
                        ACC_MONDAY = accessControl.ACC_MONDAY,
                        ACC_TUESDAY = accessControl.ACC_TUESDAY,
                        ACC_WEDNESDAY = accessControl.ACC_WEDNESDAY,
                        ACC_THURSDAY = accessControl.ACC_THURSDAY,
                        ACC_FRIDAY = accessControl.ACC_FRIDAY,
                        ACC_SATURDAY = accessControl.ACC_SATURDAY,
                        DATE_START = accessControl.DATE_START,
                        DATE_END = accessControl.DATE_END,
                        HOUR_START = accessControl.HOUR_START,
                        HOUR_END = accessControl.HOUR_END
                    };

                    var _targetAccessControl = targetAccessControls.OfType<TB_SYNC_USER_ACCESS_CONTROL>().FirstOrDefault(f => f.ACC_ID == accessControl.ACC_ID);

                    // Only ACC_ID is excluded from the comparison, so a stored ACC_ACTIVE other
                    // than "Y" counts as a change and is reset.
                    if (_targetAccessControl == null)
                        accessControlsModified.Add(_newAccessControl);
                    else if (_targetAccessControl != null && (!_newAccessControl.PublicInstancePropertiesEqual(_targetAccessControl, "ACC_ID")))
                    {
                        XpoExtensions.SetModified(ref _targetAccessControl);
                        Utils.FillPropertes(_newAccessControl, _targetAccessControl, "ACC_ID");
                        accessControlsModified.Add(_targetAccessControl);
                    }
                }
            });

            if (targetAccessControls != null)
            {
                for (var i = 0; i < targetAccessControls.Count; i++)
                {
                    var targetAccessControl = (TB_SYNC_USER_ACCESS_CONTROL)targetAccessControls[i];

                    if (!accessControls.Any(f => f.ACC_ID == targetAccessControl.ACC_ID))
                        accessControlsRemove.Add(targetAccessControl.ACC_ID);
                }
            }

            if (accessControlsRemove != null && accessControlsRemove.Count > 0)
                UnitOfWork.ExecuteNonQuery($"delete from TB_SYNC_USER_ACCESS_CONTROL where ACC_ID in ({string.Join(",", accessControlsRemove.Select(f => $"'{f?.Replace("'", "''")}'"))})");

            if (accessControlsModified.Count > 0)
                Save(accessControlsModified);
        }
    }
}
