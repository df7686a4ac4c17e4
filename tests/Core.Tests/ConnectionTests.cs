/*
 * Integration tests of the connections that ConnectionCollector.GetConnection returns for SQLite,
 * MySQL and Firebird. Each test first loads settings with TestSettings.Load, and the loaded DbType
 * decides the kind of connection. The tests expect writes to stay in a transaction that other
 * connections cannot see until Commit. They also expect Dispose to commit what is pending: tables
 * created in a using block without Commit are still there later. ReadNames opens its own
 * connection, so it shows only what other connections have committed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Core.DB;
using Core.DB.Connections;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// Runs against the servers that .ci/test starts: MariaDB and Firebird with database and user
    /// core_test, and SQLite files.
    /// </summary>
    public class ConnectionTests
    {
        /// <summary>
        /// The database file path that the Firebird server opens on its host.
        /// </summary>
        private const string FirebirdFile = "/var/lib/firebird/3.0/data/core_test.fdb";

        private static List<string> ReadNames(string table)
        {
            // Uses a new connection each time, so an uncommitted write on another connection does
            // not show up here.
            List<string> names = new List<string>();
            using (IConnection connection = new ConnectionCollector().GetConnection())
            using (IDataReader reader = connection.ExecuteReader("SELECT NAME FROM " + table + " ORDER BY ID"))
            {
                while (reader.Read())
                    names.Add(reader.GetString(0));
            }
            return names;
        }

        [Fact]
        public void SQLiteRowsCommittedAreReadBack()
        {
            // GetTempFileName creates an empty file, and SQLite opens an empty file as a new
            // database. Every run therefore starts with no tables.
            string file = Path.GetTempFileName();
            TestSettings.Load(TestSettings.Xml("SQLite", file));

            using (IConnection connection = new ConnectionCollector().GetConnection())
            {
                Assert.Equal("SQLite", connection.DatabaseType);
                connection.ExecuteQuery("CREATE TABLE ITEMS (ID INTEGER, NAME VARCHAR(20))");
                connection.ExecuteQuery("INSERT INTO ITEMS VALUES (1, 'first')");
                connection.ExecuteQuery("INSERT INTO ITEMS VALUES (2, 'second')");
                connection.Commit();
            }

            Assert.Equal(new[] { "first", "second" }, ReadNames("ITEMS"));
            File.Delete(file);
        }

        [Fact]
        public void MySqlRowsCommittedAreReadBack()
        {
            TestSettings.Load(TestSettings.Xml("MySQL", "127.0.0.1", "core_test", "core_test", "core_test"));

            using (IConnection connection = new ConnectionCollector().GetConnection())
            {
                Assert.Equal("MySQL", connection.DatabaseType);
                // The MySQL database outlives the test, so the table from an earlier run is
                // dropped first.
                connection.ExecuteQuery("DROP TABLE IF EXISTS ITEMS");
                connection.ExecuteQuery("CREATE TABLE ITEMS (ID INTEGER, NAME VARCHAR(20))");
                connection.ExecuteQuery("INSERT INTO ITEMS VALUES (1, 'first'), (2, 'second')");
                connection.Commit();
            }

            Assert.Equal(new[] { "first", "second" }, ReadNames("ITEMS"));
        }

        [Fact]
        public void FirebirdRowsCommittedAreReadBack()
        {
            TestSettings.Load(TestSettings.Xml("FireBird", "localhost", "core_test", "core_test", FirebirdFile));

            using (IConnection connection = new ConnectionCollector().GetConnection())
            {
                Assert.Equal("FireBird", connection.DatabaseType);
                // RECREATE drops any earlier table. The table is committed on its own before the
                // inserts, which then run in the next transaction.
                connection.ExecuteQuery("RECREATE TABLE ITEMS (ID INTEGER, NAME VARCHAR(20))");
                connection.Commit();
                connection.ExecuteQuery("INSERT INTO ITEMS VALUES (1, 'first')");
                connection.ExecuteQuery("INSERT INTO ITEMS VALUES (2, 'second')");
                connection.Commit();
            }

            Assert.Equal(new[] { "first", "second" }, ReadNames("ITEMS"));
        }

        /// <summary>
        /// Runs the action while another connection reads, so that a commit is refused as locked.
        /// </summary>
        private static void WhileAnotherConnectionReads(Action action)
        {
            using (IConnection other = new ConnectionCollector().GetConnection())
            using (IDataReader reading = other.ExecuteReader("SELECT NAME FROM ITEMS"))
            {
                // Reading the first row leaves the statement open, so the reader holds the
                // database while the action runs.
                reading.Read();
                action();
            }
        }

        [Fact]
        public void SQLiteCommitRefusedByALockThrowsAndDisposeReleasesTheConnection()
        {
            string file = Path.GetTempFileName();
            TestSettings.Load(TestSettings.Xml("SQLite", file));
            using (IConnection connection = new ConnectionCollector().GetConnection())
            {
                connection.ExecuteQuery("CREATE TABLE ITEMS (ID INTEGER, NAME VARCHAR(20))");
                // There is no Commit here, so the row survives only because disposing the
                // connection commits it.
                connection.ExecuteQuery("INSERT INTO ITEMS VALUES (1, 'first')");
            }

            IConnection writer = new ConnectionCollector().GetConnection();
            writer.ExecuteQuery("INSERT INTO ITEMS VALUES (2, 'second')");
            // The commit fails while the other connection reads. Disposing the writer afterwards,
            // once the read has ended, still stores 'second', as the final assert shows.
            WhileAnotherConnectionReads(() => Assert.ThrowsAny<DbException>(() => writer.Commit()));
            writer.Dispose();

            IConnection lost = new ConnectionCollector().GetConnection();
            lost.ExecuteQuery("INSERT INTO ITEMS VALUES (3, 'third')");
            // The commit that Dispose makes is refused here, and 'third' is lost. The next
            // connection can still write 'fourth', so the failed Dispose did not keep the file
            // locked.
            WhileAnotherConnectionReads(() => Assert.ThrowsAny<DbException>(() => lost.Dispose()));
            using (IConnection connection = new ConnectionCollector().GetConnection())
                connection.ExecuteQuery("INSERT INTO ITEMS VALUES (4, 'fourth')");

            // Expects 'second' from the retried commit, no 'third', and 'fourth' from the dispose
            // of the connection on the line above.
            Assert.Equal(new[] { "first", "second", "fourth" }, ReadNames("ITEMS"));
            File.Delete(file);
        }

        [Fact]
        public void UnknownDbTypeGivesNoConnection()
        {
            TestSettings.Load(TestSettings.Xml("Oracle", "localhost"));

            // An unknown DbType gives null instead of an exception, so callers must check the
            // result before they use it.
            Assert.Null(new ConnectionCollector().GetConnection());
        }

        [Fact]
        public void SQLiteWritesAreHiddenFromOtherConnectionsUntilCommit()
        {
            string file = Path.GetTempFileName();
            TestSettings.Load(TestSettings.Xml("SQLite", file));
            using (IConnection connection = new ConnectionCollector().GetConnection())
                connection.ExecuteQuery("CREATE TABLE ITEMS (ID INTEGER, NAME VARCHAR(20))");

            using (IConnection writer = new ConnectionCollector().GetConnection())
            {
                writer.ExecuteQuery("INSERT INTO ITEMS VALUES (1, 'first')");
                // The insert is still uncommitted, so the other connection sees an empty table.
                Assert.Empty(ReadNames("ITEMS"));

                writer.Commit();
                Assert.Equal(new[] { "first" }, ReadNames("ITEMS"));
            }
            File.Delete(file);
        }
    }
}
