/*
 * Exercises ProcessData's data helpers (fetch, max, existence check, bulk and single save, SQL
 * interception) against a MySQL-provider database of its own. Job turns the protected members of
 * ProcessData into public wrappers and is built on a connection to that database. The static
 * constructor creates the database once, connecting through the program database, before any Job
 * targets it. Every test but the last starts from an empty nl_row via NewJob.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using NorviLio;
using Win.Common;
using Xunit;

namespace Program.Tests.NorviLio
{
    /// <summary>
    /// ROW_ID is generated by the database (Key(true)), so tests read back the keys it assigned;
    /// AMOUNT is a nullable decimal.
    /// </summary>
    [Persistent("nl_row")]
    public class NlRow : XPLiteObject
    {
        public NlRow(Session session) : base(session) { }
        long id; string name; decimal? amount;
        [Key(true)] public long ROW_ID { get => id; set => SetPropertyValue(nameof(ROW_ID), ref id, value); }
        [Size(40)] public string NAME { get => name; set => SetPropertyValue(nameof(NAME), ref name, value); }
        public decimal? AMOUNT { get => amount; set => SetPropertyValue(nameof(AMOUNT), ref amount, value); }
    }

    [Persistent("nl_note")]
    public class NlNote : XPLiteObject
    {
        public NlNote(Session session) : base(session) { }
        int id; string text;
        /// <summary>
        /// A plain key, so the save test supplies the values 1 and 2 itself.
        /// </summary>
        [Key] public int NOTE_ID { get => id; set => SetPropertyValue(nameof(NOTE_ID), ref id, value); }
        public string TEXT { get => text; set => SetPropertyValue(nameof(TEXT), ref text, value); }
    }

    /// <summary>ProcessDataCore/ProcessData against MariaDB, in a database of their own.</summary>
    public class ProcessDataTests
    {
        const string Db = "norvilio_tests";

        class Job : ProcessData
        {
            /// <summary>
            /// Only the ConfigGeralConnection matters to these tests: MySQL provider, local server
            /// and InstanceName set to the database argument.
            /// </summary>
            public Job(ConnectionProviderType provider, string database = Db)
                : base("http://127.0.0.1:9/", "con", "plugin", "http://127.0.0.1:9/", null, new ConfigGeralConnection
                { ConnectionProviderType = provider, Server = "127.0.0.1", UserAuth = "program", PasswordAuth = "program", InstanceName = database, Type = 1 })
            {
                // Called in the constructor, before any test touches Uow or Layer.
                InitData();
            }
            /// <summary>
            /// Only NlRow is listed; NlNote is not, and the save test drops nl_note and expects
            /// SaveSingle to create it.
            /// </summary>
            protected override IEnumerable<Type> Objects => new[] { typeof(NlRow) };
            public CustomUnitOfWork Uow => UnitOfWork;
            public CustomDataLayer Layer => DataLayer;
            public SelectedData Query(string sql, params object[] values) => GetData(sql, values);
            public XPCollection Fetch<T>(string sql) where T : XPBaseObject => FetchTargetData<T>(sql);
            public T Max<T>(string key) => GetMax<T>(key, "nl_row");
            public bool Has(string column, object value) => Exists("nl_row", new[] { column }, new[] { value });
            public void SaveAll(IEnumerable data) => Save(data);
            public void SaveOne<T>(T data) where T : XPBaseObject => SaveSingle(data);
            public void SaveOne<T>(object data) => SaveSingle<T>(data);
        }

        static ProcessDataTests()
        {
            // Connects to the program database because norvilio_tests may not exist yet; IF NOT
            // EXISTS lets repeated runs succeed.
            using (var job = new Job(ConnectionProviderType.MySqlConnectionProvider, "program"))
                job.Uow.ExecuteNonQuery("CREATE DATABASE IF NOT EXISTS " + Db);
        }

        static Job NewJob()
        {
            var job = new Job(ConnectionProviderType.MySqlConnectionProvider);
            // The tests share nl_row, so each starts by deleting every row; xUnit runs the tests
            // of one class one at a time, so no other test clears it mid-test.
            job.Uow.ExecuteNonQuery("DELETE FROM nl_row");
            return job;
        }

        static void Insert(Job job, string name, decimal amount)
            => job.Uow.ExecuteNonQuery("INSERT INTO nl_row (NAME, AMOUNT) VALUES (@n, @a)", new[] { "n", "a" }, new object[] { name, amount });

        [Fact]
        public void FetchTargetData_ReadsTheRowsIntoTheClass()
        {
            using (var job = NewJob())
            {
                Insert(job, "ana", 10.5m);
                Insert(job, "bia", 3m);

                // Columns are selected in a different order from the property declarations, so the
                // mapping must go by name; ROW_ID > 0 shows the generated key was read.
                var rows = job.Fetch<NlRow>("SELECT NAME, AMOUNT, ROW_ID FROM nl_row ORDER BY NAME").OfType<NlRow>().ToList();

                Assert.Equal(new[] { "ana", "bia" }, rows.Select(r => r.NAME));
                Assert.Equal(10.5m, rows[0].AMOUNT);
                Assert.True(rows[0].ROW_ID > 0);
            }
        }

        [Fact]
        public void GetMax_GivesTheLargestValueInTheTypeAsked_AndZeroOnAnEmptyTable()
        {
            using (var job = NewJob())
            {
                // On an empty table the result is 0, not an exception or null; after inserting 7
                // and 12.25 it is 12.25, and ROW_ID reads the same as long and as int.
                Assert.Equal(0m, job.Max<decimal>("AMOUNT"));
                Insert(job, "ana", 7m);
                Insert(job, "bia", 12.25m);
                Assert.Equal(12.25m, job.Max<decimal>("AMOUNT"));
                Assert.Equal(job.Max<long>("ROW_ID"), job.Max<int>("ROW_ID"));
            }
        }

        [Fact]
        public void WithTheSqlCallback_AQueryWithANullValueIsLoggedAndRuns()
        {
            using (var job = NewJob())
            {
                Insert(job, "ana", 1m);
                var logged = new List<string>();
                // Every SQL text the data layer runs is passed to logged.Add; the test expects
                // exactly two calls for this one query with a null second value.
                job.Layer.InterceptionQuery = logged.Add;

                var result = job.Query("SELECT NAME FROM nl_row WHERE NAME = {0} OR AMOUNT = {1}", "ana", null);

                Assert.Equal("ana", result.ResultSet[0].Rows.Single().Values[0]);
                Assert.Equal(2, logged.Count);
            }
        }

        [Fact]
        public void CreateNewObject_GivesANonPersistentCopyWithTheClassProperties()
        {
            using (var job = NewJob())
            {
                var copy = BuilderClassHelper.CreateNewObject<NlRow>(job.Uow);
                var name = copy.GetType().GetProperty("NAME");

                name.SetValue(copy, "ana");

                Assert.Equal("ana", name.GetValue(copy));
            }
        }

        [Fact]
        public void Exists_TellsWhetherARowHasTheValue()
        {
            using (var job = NewJob())
            {
                // The value holds a single quote, so the check passes only if the value reaches
                // the query without breaking the SQL.
                Insert(job, "O'Neil", 1m);
                Assert.True(job.Has("NAME", "O'Neil"));
                Assert.False(job.Has("NAME", "ana"));
            }
        }

        [Fact]
        public void Save_InsertsNewObjects_AndUpdatesRowsMarkedModified()
        {
            using (var job = NewJob())
            {
                Insert(job, "ana", 1m);
                Insert(job, "bia", 2m);
                var rows = job.Fetch<NlRow>("SELECT * FROM nl_row").OfType<NlRow>().ToList();
                var ana = rows.Single(r => r.NAME == "ana");
                // Save gets one fetched row marked through XpoExtensions.SetModified and one new
                // object; expected: ana goes from 1 to 5, bia is untouched, carla is inserted.
                XpoExtensions.SetModified(ref ana);
                ana.AMOUNT = 5m;
                var carla = new NlRow(job.Uow) { NAME = "carla", AMOUNT = 3m };

                job.SaveAll(new ArrayList { ana, carla });

                var saved = job.Fetch<NlRow>("SELECT * FROM nl_row ORDER BY NAME").OfType<NlRow>().ToList();
                // The format {r.AMOUNT:0} drops the decimals, so 5m gives "5"; afterwards carla's
                // ROW_ID must equal the key the database gave her row.
                Assert.Equal(new[] { "ana:5", "bia:2", "carla:3" }, saved.Select(r => $"{r.NAME}:{r.AMOUNT:0}"));
                Assert.Equal(saved[2].ROW_ID, carla.ROW_ID);
            }
        }

        [Fact]
        public void SaveSingle_CreatesAMissingTable_AndInsertsTheObjectOrACopy()
        {
            // Built directly, not through NewJob, because this test works on nl_note and leaves
            // nl_row alone.
            using (var job = new Job(ConnectionProviderType.MySqlConnectionProvider))
            {
                job.Uow.ExecuteNonQuery("DROP TABLE IF EXISTS nl_note");

                job.SaveOne(new NlNote(job.Uow) { NOTE_ID = 1, TEXT = "first" });
                // An anonymous object with matching property names, which SaveSingle<NlNote> is
                // expected to copy into an NlNote row.
                job.SaveOne<NlNote>(new { NOTE_ID = 2, TEXT = "copied" });

                var notes = job.Fetch<NlNote>("SELECT * FROM nl_note ORDER BY NOTE_ID").OfType<NlNote>();
                Assert.Equal(new[] { "1:first", "2:copied" }, notes.Select(n => $"{n.NOTE_ID}:{n.TEXT}"));
            }
        }
    }
}
