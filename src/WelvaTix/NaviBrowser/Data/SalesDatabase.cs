/*
 * Keeps auction items, the messages about them and customer records in one password-protected
 * SQLite file, and offers typed reads, DataTable fills, single-row updates and transactional batch
 * updates, all over one shared connection. The constructor sets up the file: it first moves a
 * legacy unencrypted .db file to an encrypted .db3. It then either opens and upgrades an existing
 * .db3 or builds the schema from scratch. The file's password is derived from the database name by
 * CreatePassword. Batch methods open a transaction on the shared connection and call the
 * single-row methods inside it, rolling back and returning false on failure. Setup and maintenance
 * failures raise NaviDataException instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WelvaTix.NaviBrowser.Data
{
    /// <summary>
    /// Owns the shared connection for one named database. Every public method runs on that
    /// connection, so the constructor must have succeeded before any of them is called.
    /// </summary>
    public class SalesDatabase
    {
        /// <summary>
        /// Schema version this code writes and accepts. UpgradeDatabase compares the newest row of
        /// the version table against it. The same date also appears as literals in the backup name,
        /// the CREATE and INSERT statements and the error messages, so a schema change has to
        /// update all of them together.
        /// </summary>
        private const string DefinitionVersion = "2013-10-30";
        /// <summary>
        /// The one connection that every query and transaction uses. It is opened on the create or
        /// upgrade path of the constructor. It is disposed by the finalizer or by the failure paths
        /// of CreateDatabase, UpgradeDatabase and RepairTables.
        /// </summary>
        private SQLiteConnection connection;
        /// <summary>
        /// Database name without extension. Besides being returned by GetDatabaseName, it is the
        /// input to CreatePassword, so it is assigned before any connection is opened.
        /// </summary>
        private string databaseName = "";
        /// <summary>
        /// Either finishes with the connection open on a file at DefinitionVersion, or throws
        /// NaviDataException after releasing whatever it opened.
        /// </summary>
        public SalesDatabase(string directory, string name)
        {
            databaseName = name;
            // The legacy file and the current file share a base name and differ only by extension.
            // For example, folder D and name shop give D\shop.db and D\shop.db3.
            string oldPath = directory + "\\" + name + ".db";
            string dbPath = directory + "\\" + name + ".db3";
            // Backup target, used only if UpgradeDatabase finds an older schema. The timestamp is
            // precise to the second, so backups from different runs get distinct names. File.Copy
            // does not create folders, so the backup subfolder must already exist when an upgrade
            // runs.
            string backupPath = string.Concat(new object[]
            {
                directory,
                "\\backup\\",
                name,
                "(定義アップデート2013-10-30).",
                DateTime.Now.ToString("yyyyMMddHHmmss"),
                ".db3"
            });
            try
            {
                // Migration runs only when the legacy file exists and no .db3 does, so an existing
                // encrypted file is never replaced by an old one. The copy is opened without a
                // password, and ChangePassword encrypts it in place with the derived key. The
                // legacy file is deleted last, so any failure before that point leaves it intact.
                if (File.Exists(oldPath) && !File.Exists(dbPath))
                {
                    File.Copy(oldPath, dbPath);
                    SQLiteConnection sQLiteConnection = new SQLiteConnection("Data Source=" + dbPath + ";Version=3");
                    sQLiteConnection.Open();
                    sQLiteConnection.ChangePassword(this.CreatePassword(name));
                    sQLiteConnection.Close();
                    File.Delete(oldPath);
                }
            }
            catch (Exception ex)
            {
                // Any migration failure is rethrown as NaviDataException, carrying only the
                // underlying exception's message.
                throw new NaviDataException("DBの暗号化処理に失敗しました。\r\n" + ex.Message);
            }
            // After a successful migration the .db3 exists, so a migrated file takes the same
            // open-and-upgrade path as an existing one. A fresh schema is created only when no
            // file is present at all.
            if (File.Exists(dbPath))
            {
                this.connection = this.OpenConnection(dbPath);
                this.UpgradeDatabase(dbPath, backupPath);
                return;
            }
            this.CreateDatabase(dbPath);
        }
        /// <summary>
        /// Releases the shared connection when the object is collected, but only if a connection
        /// was ever assigned.
        /// </summary>
        ~SalesDatabase()
        {
            if (this.connection != null)
            {
                this.connection.Dispose();
            }
        }
        public string GetDatabaseName()
        {
            return this.databaseName;
        }
        /// <summary>
        /// Derives the file password from the database name. The name is wrapped in fixed prefix
        /// and suffix strings and hashed with MD5 over its ASCII bytes, and each of the 16 hash
        /// bytes becomes two lowercase hex digits. Opening the same file under a different name
        /// yields a different password, so the open then fails. Encoding.ASCII turns non-ASCII
        /// characters into '?' before hashing.
        /// </summary>
        private string CreatePassword(string name)
        {
            string text = "YOUR_SALT_PREFIX" + name + "YOUR_SALT_SUFFIX";
            string text2 = "";
            MD5 md = new MD5CryptoServiceProvider();
            byte[] array = md.ComputeHash(Encoding.ASCII.GetBytes(text.ToCharArray()));
            for (int i = 0; i < array.Length; i++)
            {
                // The x2 format pads each byte, so 0x0A becomes 0a rather than a, which keeps the
                // result at exactly 32 characters.
                text2 += array[i].ToString("x2");
            }
            return text2;
        }
        /// <summary>
        /// Opens a connection to the given path using the password derived from databaseName. Any
        /// exception while building or opening it becomes a NaviDataException with a fixed message,
        /// and the original exception is not kept.
        /// </summary>
        private SQLiteConnection OpenConnection(string path)
        {
            SQLiteConnection result;
            try
            {
                SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Concat(new string[]
                {
                    "Data Source=",
                    path.Replace(";", "\\;"),
                    ";Version=3;Password=",
                    this.CreatePassword(this.databaseName)
                }));
                sQLiteConnection.Open();
                result = sQLiteConnection;
            }
            catch
            {
                throw new NaviDataException("データベースの接続に失敗しました。");
            }
            return result;
        }
        /// <summary>
        /// Builds the schema in a new file: opening a path that does not exist makes SQLite create
        /// the file with the derived password. The item, message, customer and version tables, plus
        /// the version row, are then created in one transaction.
        /// </summary>
        private void CreateDatabase(string path)
        {
            try
            {
                this.connection = this.OpenConnection(path);
                using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
                {
                    try
                    {
                        // Because the DDL and the version insert share one transaction, the file
                        // gets either the full schema with its version row or none of it.
                        SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction();
                        try
                        {
                            // The primary key is the pair (aid, yid), so one auction can hold one
                            // row per user. InsertItem fills the base_ columns and seeds title,
                            // price and quantity from them; UpdateItem later changes only the
                            // editable copies. The shipping and payment columns default to -1, and
                            // completed_date defaults to 1970-01-01.
                            sQLiteCommand.CommandText = "CREATE TABLE item(aid TEXT NOT NULL, yid TEXT NOT NULL, sold INT NOT NULL, base_title TEXT NOT NULL, base_price INTEGER NOT NULL, base_quantity INT NOT NULL, endtime DATETIME NOT NULL, rating INT NOT NULL, store INT DEFAULT 0, old INT DEFAULT 0, status INT DEFAULT 0, title TEXT, price INTEGER, quantity INT, unit INT DEFAULT 0, shipping INT DEFAULT -1, shipcost INT DEFAULT 0, shipafter INT DEFAULT 0, shipfree INT DEFAULT 0, payment INT DEFAULT -1, fee INT DEFAULT 0, cost INTEGER DEFAULT 0, shipcode TEXT, custom1 TEXT, custom2 TEXT, custom3 TEXT, memo TEXT, completed INT DEFAULT 0, completed_date DATETIME DEFAULT '1970-01-01', manual INT DEFAULT 0, bold INT DEFAULT 0, created DATETIME DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY(aid, yid))";
                            sQLiteCommand.ExecuteNonQuery();
                            // Messages are keyed by auction, user and position. Inserting the same
                            // position twice for one pair hits the key, and the OR IGNORE or OR
                            // REPLACE clause in the insert methods decides what happens.
                            sQLiteCommand.CommandText = "CREATE TABLE message(aid TEXT NOT NULL, yid TEXT NOT NULL, position INT NOT NULL, sender TEXT NOT NULL, subject TEXT NOT NULL, message TEXT, date DATETIME NOT NULL, bold INT DEFAULT 0, created DATETIME DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY(aid, yid, position))";
                            sQLiteCommand.ExecuteNonQuery();
                            sQLiteCommand.CommandText = "CREATE TABLE customer(yid TEXT NOT NULL PRIMARY KEY, name TEXT, zipcode TEXT, address TEXT, tel TEXT, mail TEXT, refusal_eval INT DEFAULT 0, memo TEXT, created DATETIME DEFAULT CURRENT_TIMESTAMP)";
                            sQLiteCommand.ExecuteNonQuery();
                            // Holds one row per applied schema version. UpgradeDatabase reads
                            // MAX(version) from it on every open of an existing file.
                            sQLiteCommand.CommandText = "CREATE TABLE version(version DATE NOT NULL PRIMARY KEY, installed DATETIME DEFAULT CURRENT_TIMESTAMP)";
                            sQLiteCommand.ExecuteNonQuery();
                            sQLiteCommand.CommandText = "INSERT INTO version(version) VALUES('2013-10-30')";
                            sQLiteCommand.ExecuteNonQuery();
                            sQLiteTransaction.Commit();
                        }
                        catch
                        {
                            sQLiteTransaction.Rollback();
                            throw;
                        }
                    }
                    catch
                    {
                        // Disposing here runs before the outer catch deletes the file, so the
                        // connection no longer holds the file open when File.Delete is called.
                        this.connection.Dispose();
                        throw;
                    }
                }
            }
            catch
            {
                // Three layers of cleanup apply: the inner catch undoes the DDL, the middle one
                // closes the connection, and this one removes the file. A failed creation
                // therefore leaves no file behind, and the next construction goes through
                // CreateDatabase again.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                throw new NaviDataException("データベースの作成に失敗しました。");
            }
        }
        /// <summary>
        /// Brings an existing file's schema up to DefinitionVersion in one transaction, copying the
        /// file to backupPath before any change. The stored version decides the steps. Below
        /// 2013-10-26, the missing columns are added; below DefinitionVersion, the message table is
        /// rebuilt. An equal version changes nothing, and a newer one throws. For example, a file
        /// stamped 2013-10-20 gets both steps, while one stamped 2013-10-28 gets only the rebuild.
        /// </summary>
        private void UpgradeDatabase(string path, string backupPath)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                try
                {
                    // The transaction covers the version read as well as the changes, so the check
                    // and every ALTER run against one consistent state.
                    SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction();
                    try
                    {
                        sQLiteCommand.CommandText = "SELECT MAX(version) FROM version";
                        // Versions are stored as yyyy-MM-dd text, so MAX over the strings picks
                        // the latest date, and DateTime.Parse makes it comparable. An empty
                        // version table makes the scalar null; the parse then throws, and the
                        // generic catch below reports that as an upgrade failure.
                        DateTime dateTime = DateTime.Parse((string)sQLiteCommand.ExecuteScalar());
                        if (dateTime < DateTime.Parse(DefinitionVersion))
                        {
                            // The backup is taken before any statement changes the file, so it
                            // holds the pre-upgrade schema. If the target name already exists,
                            // File.Copy throws and the upgrade aborts.
                            File.Copy(path, backupPath);
                            // Files this old lack these columns, which CreateDatabase already
                            // includes. ADD COLUMN gives existing rows the defaults, so old items
                            // read as completed_date 1970-01-01, manual 0 and bold 0.
                            if (dateTime < DateTime.Parse("2013-10-26"))
                            {
                                sQLiteCommand.CommandText = "ALTER TABLE item ADD COLUMN completed_date DATETIME DEFAULT '1970-01-01'";
                                sQLiteCommand.ExecuteNonQuery();
                                sQLiteCommand.CommandText = "ALTER TABLE item ADD COLUMN manual INTEGER DEFAULT 0";
                                sQLiteCommand.ExecuteNonQuery();
                                sQLiteCommand.CommandText = "ALTER TABLE item ADD COLUMN bold INTEGER DEFAULT 0";
                                sQLiteCommand.ExecuteNonQuery();
                                sQLiteCommand.CommandText = "ALTER TABLE message ADD COLUMN bold INTEGER DEFAULT 0";
                                sQLiteCommand.ExecuteNonQuery();
                            }
                            // The message table is rebuilt by copy and swap: a new table with the
                            // (aid, yid, position) key is created, rows are copied in, the old
                            // table is dropped and the new one is renamed. IF NOT EXISTS lets an
                            // existing message2 be reused instead of making the statement fail.
                            sQLiteCommand.CommandText = "CREATE TABLE IF NOT EXISTS message2(aid TEXT NOT NULL, yid TEXT NOT NULL, position INT NOT NULL, sender TEXT NOT NULL, subject TEXT NOT NULL, message TEXT, date DATETIME NOT NULL, bold INT DEFAULT 0, created DATETIME DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY(aid, yid, position))";
                            sQLiteCommand.ExecuteNonQuery();
                            // GROUP BY over the key columns collapses duplicate positions to one
                            // row per key before the insert. INSERT OR IGNORE then skips any row
                            // that still collides with the primary key.
                            sQLiteCommand.CommandText = "INSERT OR IGNORE INTO message2 SELECT aid, yid, position, sender, subject, message, date, bold, created FROM message GROUP BY aid, yid, position";
                            sQLiteCommand.ExecuteNonQuery();
                            sQLiteCommand.CommandText = "DROP TABLE message";
                            sQLiteCommand.ExecuteNonQuery();
                            // The old table is dropped first so its name is free for the rename.
                            // Both statements run inside the transaction, so a later failure
                            // restores the original table.
                            sQLiteCommand.CommandText = "ALTER TABLE message2 RENAME TO message";
                            sQLiteCommand.ExecuteNonQuery();
                            // Recording the new version is what makes the next open take the
                            // equal-version branch and skip the upgrade.
                            sQLiteCommand.CommandText = "INSERT INTO version(version) VALUES('2013-10-30')";
                            sQLiteCommand.ExecuteNonQuery();
                            sQLiteTransaction.Commit();
                        }
                        else
                        {
                            // A file stamped later than this code's schema is refused. The
                            // NaviDataException passes through the first catch unchanged, skips
                            // the rollback and backup cleanup, and reaches the outer catch, which
                            // disposes the connection before the exception leaves the constructor.
                            if (dateTime > DateTime.Parse(DefinitionVersion))
                            {
                                throw new NaviDataException("データベース定義よりも古いバージョンはご利用いただくことはできません。\r\n定義バージョン：2013-10-30");
                            }
                            // Same version: nothing was written, so the transaction that held only
                            // the version read is rolled back.
                            sQLiteTransaction.Rollback();
                        }
                    }
                    catch (NaviDataException exc)
                    {
                        throw exc;
                    }
                    catch (Exception ex)
                    {
                        // Other failures roll back every ALTER and rebuild step. The backup is
                        // then deleted because the file is left unchanged, and the full exception
                        // text is appended to the error message.
                        sQLiteTransaction.Rollback();
                        if (File.Exists(backupPath))
                        {
                            File.Delete(backupPath);
                        }
                        throw new NaviDataException("データベース定義のアップデートに失敗しました。\r\n定義バージョン：2013-10-30" + ex.ToString());
                    }
                }
                catch
                {
                    // Any exception leaving the upgrade disposes the shared connection before it
                    // is rethrown, so a failing constructor leaves no open connection behind.
                    this.connection.Dispose();
                    throw;
                }
            }
        }
        /// <summary>
        /// Rebuilds the file to reclaim free pages. SQLite refuses VACUUM inside a transaction, so
        /// this must not run while a batch method's transaction is open. Failures are wrapped in
        /// NaviDataException, and the connection stays open.
        /// </summary>
        public void Vacuum()
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                try
                {
                    sQLiteCommand.CommandText = "VACUUM";
                    sQLiteCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new NaviDataException("データベースの最適化に失敗しました。\r\n" + ex.ToString());
                }
            }
        }
        /// <summary>
        /// Rebuilds customer and then item by copying their rows into fresh tables, dropping the
        /// originals, renaming the copies and reindexing. Both phases run in one transaction, which
        /// commits only after both succeed. A failure in either phase rolls everything back and
        /// disposes the shared connection, so this instance cannot run further queries. It then
        /// throws NaviDataException naming the table.
        /// </summary>
        public void RepairTables()
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction();
                try
                {
                    sQLiteCommand.CommandText = "CREATE TABLE customer2(yid TEXT NOT NULL PRIMARY KEY, name TEXT, zipcode TEXT, address TEXT, tel TEXT, mail TEXT, refusal_eval INT DEFAULT 0, memo TEXT, created DATETIME DEFAULT CURRENT_TIMESTAMP)";
                    sQLiteCommand.ExecuteNonQuery();
                    // SELECT * relies on customer having the same columns, in the same order, as
                    // customer2. REPLACE keeps the last row read for a duplicate yid.
                    sQLiteCommand.CommandText = "REPLACE INTO customer2 SELECT * FROM customer";
                    sQLiteCommand.ExecuteNonQuery();
                    sQLiteCommand.CommandText = "DROP TABLE customer";
                    sQLiteCommand.ExecuteNonQuery();
                    sQLiteCommand.CommandText = "ALTER TABLE customer2 RENAME TO customer";
                    sQLiteCommand.ExecuteNonQuery();
                    sQLiteCommand.CommandText = "REINDEX customer";
                    sQLiteCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    sQLiteTransaction.Rollback();
                    this.connection.Dispose();
                    throw new NaviDataException("データベース(customer)の修復に失敗しました。\r\n" + ex.ToString());
                }
                try
                {
                    sQLiteCommand.CommandText = "CREATE TABLE item2(aid TEXT NOT NULL, yid TEXT NOT NULL, sold INT NOT NULL, base_title TEXT NOT NULL, base_price INTEGER NOT NULL, base_quantity INT NOT NULL, endtime DATETIME NOT NULL, rating INT NOT NULL, store INT DEFAULT 0, old INT DEFAULT 0, status INT DEFAULT 0, title TEXT, price INTEGER, quantity INT, unit INT DEFAULT 0, shipping INT DEFAULT -1, shipcost INT DEFAULT 0, shipafter INT DEFAULT 0, shipfree INT DEFAULT 0, payment INT DEFAULT -1, fee INT DEFAULT 0, cost INTEGER DEFAULT 0, shipcode TEXT, custom1 TEXT, custom2 TEXT, custom3 TEXT, memo TEXT, completed INT DEFAULT 0, completed_date DATETIME DEFAULT '1970-01-01', manual INT DEFAULT 0, bold INT DEFAULT 0, created DATETIME DEFAULT CURRENT_TIMESTAMP, PRIMARY KEY(aid, yid))";
                    sQLiteCommand.ExecuteNonQuery();
                    // Item columns are listed by name, so the copy still lines up when the old
                    // table's columns were added in a different order, as after the upgrade's ADD
                    // COLUMN steps. OR IGNORE keeps the first row read for a duplicate (aid, yid).
                    sQLiteCommand.CommandText = "INSERT OR IGNORE INTO item2 SELECT aid, yid, sold, base_title, base_price, base_quantity, endtime, rating, store, old, status, title, price, quantity, unit, shipping, shipcost, shipafter, shipfree, payment, fee, cost, shipcode, custom1, custom2, custom3, memo, completed, completed_date, manual, bold, created FROM item";
                    sQLiteCommand.ExecuteNonQuery();
                    sQLiteCommand.CommandText = "DROP TABLE item";
                    sQLiteCommand.ExecuteNonQuery();
                    sQLiteCommand.CommandText = "ALTER TABLE item2 RENAME TO item";
                    sQLiteCommand.ExecuteNonQuery();
                    sQLiteCommand.CommandText = "REINDEX item";
                    sQLiteCommand.ExecuteNonQuery();
                    // One commit covers both phases, so a failure in the item phase also undoes
                    // the customer swap that has already run.
                    sQLiteTransaction.Commit();
                }
                catch (Exception ex2)
                {
                    sQLiteTransaction.Rollback();
                    this.connection.Dispose();
                    throw new NaviDataException("データベース(item)の修復に失敗しました。\r\n" + ex2.ToString());
                }
            }
        }
        /// <summary>
        /// Replaces the table's rows with the items matching the sold and completed values, newest
        /// end time first, joined to customer for the name column. The LEFT JOIN keeps items with
        /// no customer row, whose name is then null. status_label is status plus one, so status 0
        /// shows as 1.
        /// </summary>
        public void FillItems(DataTable table, int sold, int completed, bool option = true)
        {
            table.Clear();
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT status + 1 AS status_label, aid, base_title, item.yid, rating, name, base_price, base_quantity, endtime, completed_date, item.memo, old, store, bold, status FROM item LEFT JOIN customer ON item.yid = customer.yid WHERE sold = @sold AND completed = @completed ORDER BY endtime DESC", this.connection))
            {
                sQLiteDataAdapter.SelectCommand.Parameters.AddWithValue("sold", sold);
                sQLiteDataAdapter.SelectCommand.Parameters.AddWithValue("completed", completed);
                sQLiteDataAdapter.Fill(table);
            }
        }
        /// <summary>
        /// Lists one customer's items for a sold value. subtotal is computed in SQL as price *
        /// quantity, so 1200 and 3 give 3600; it is null when either editable column is null.
        /// </summary>
        public void FillItemsByCustomer(DataTable table, string userId, int sold)
        {
            table.Clear();
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT status + 1 AS status_label, aid, title, price, quantity, price * quantity AS subtotal, endtime, completed, completed_date, memo FROM item WHERE yid = @yid AND sold = @sold ORDER BY endtime DESC", this.connection))
            {
                sQLiteDataAdapter.SelectCommand.Parameters.AddWithValue("yid", userId);
                sQLiteDataAdapter.SelectCommand.Parameters.AddWithValue("sold", sold);
                sQLiteDataAdapter.Fill(table);
            }
        }
        /// <summary>
        /// Lists messages written by the customer: a message counts as the customer's when its yid
        /// equals its sender, ignoring case. bold &gt;= 0 leaves out hidden messages (bold -1), and
        /// only messages on open items (completed 0) with the requested sold value are returned,
        /// newest first.
        /// </summary>
        public void FillCustomerMessages(DataTable table, int sold)
        {
            table.Clear();
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT item.aid, item.base_title, subject, message.sender, date, position, message, message.bold FROM item JOIN message ON item.aid = message.aid AND item.yid = message.yid WHERE message.bold >= 0 AND message.yid COLLATE nocase = message.sender AND item.completed = 0 AND item.sold = @sold ORDER BY message.date DESC", this.connection))
            {
                sQLiteDataAdapter.SelectCommand.Parameters.AddWithValue("sold", sold);
                sQLiteDataAdapter.Fill(table);
            }
        }
        /// <summary>
        /// Mirrors FillCustomerMessages with the sender test inverted. Both yid and sender are NOT
        /// NULL, so for a given sold value each visible message on an open item falls into exactly
        /// one of the two lists.
        /// </summary>
        public void FillSellerMessages(DataTable table, int sold)
        {
            table.Clear();
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT item.aid, item.base_title, subject, item.yid, date, position, message FROM item JOIN message ON item.aid = message.aid AND item.yid = message.yid WHERE message.bold >= 0 AND message.yid COLLATE nocase != message.sender AND item.completed = 0 AND item.sold = @sold ORDER BY message.date DESC", this.connection))
            {
                sQLiteDataAdapter.SelectCommand.Parameters.AddWithValue("sold", sold);
                sQLiteDataAdapter.Fill(table);
            }
        }
        /// <summary>
        /// Counts this user's open items across both sold values. The count scalar is converted
        /// through its string form to an int.
        /// </summary>
        public int CountPendingItems(string userId)
        {
            int result;
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT count(*) FROM item WHERE yid = @yid AND completed = 0";
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                result = int.Parse(sQLiteCommand.ExecuteScalar().ToString());
            }
            return result;
        }
        /// <summary>
        /// Counts this user's completed items, where completed equals 1. Rows whose completed holds
        /// any value other than 0 or 1 are counted by neither this method nor CountPendingItems.
        /// </summary>
        public int CountCompletedItems(string userId)
        {
            int result;
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT count(*) FROM item WHERE yid = @yid AND completed = 1";
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                result = int.Parse(sQLiteCommand.ExecuteScalar().ToString());
            }
            return result;
        }
        /// <summary>
        /// Counts rows for one auction across all users, since aid on its own is not the key.
        /// </summary>
        public int CountItemsByItemId(string auctionId)
        {
            int result;
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT count(*) FROM item WHERE aid = @aid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                result = int.Parse(sQLiteCommand.ExecuteScalar().ToString());
            }
            return result;
        }
        /// <summary>
        /// GROUP BY position returns one row per position for this auction and user pair, highest
        /// position first. The table is cleared first, so it shows only this conversation.
        /// </summary>
        public void FillMessages(DataTable table, string auctionId, string userId)
        {
            table.Clear();
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT position, sender, subject, date, message FROM message WHERE aid = @aid AND yid = @yid GROUP BY position ORDER BY position DESC", this.connection))
            {
                sQLiteDataAdapter.SelectCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteDataAdapter.SelectCommand.Parameters.AddWithValue("yid", userId);
                sQLiteDataAdapter.Fill(table);
            }
        }
        /// <summary>
        /// Counts distinct positions rather than rows, which matches the one-row-per-position view
        /// given by FillMessages and GetMessages.
        /// </summary>
        public int CountMessages(ItemSummary item)
        {
            int result;
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT COUNT(DISTINCT position) FROM message WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", item.AuctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", item.UserId);
                result = int.Parse(sQLiteCommand.ExecuteScalar().ToString());
            }
            return result;
        }
        /// <summary>
        /// Builds a MailMessage from each reader row, highest position first. An empty list means
        /// the pair has no messages.
        /// </summary>
        public List<MailMessage> GetMessages(string auctionId, string userId)
        {
            List<MailMessage> list = new List<MailMessage>();
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT * FROM message WHERE aid = @aid AND yid = @yid GROUP BY position ORDER BY position DESC";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                using (SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader())
                {
                    while (sQLiteDataReader.Read())
                    {
                        list.Add(new MailMessage(sQLiteDataReader));
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Returns the matching row as an AuctionItem, or a default-constructed AuctionItem when
        /// nothing matches. A missing item is therefore never signalled by null, unlike
        /// GetCustomer.
        /// </summary>
        public AuctionItem GetItem(string auctionId, string userId)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT * FROM item WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                using (SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader())
                {
                    if (sQLiteDataReader.Read())
                    {
                        return new AuctionItem(sQLiteDataReader);
                    }
                }
            }
            return new AuctionItem();
        }
        /// <summary>
        /// Returns an open reader already advanced to the single joined item-and-customer row, or
        /// disposes it and returns null when nothing matches. SELECT * yields two memo columns, so
        /// the aliases item_memo and user_memo tell them apart. The caller owns the returned reader
        /// and has to dispose it.
        /// </summary>
        public SQLiteDataReader GetItemDetail(string auctionId, string userId)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT *, item.memo AS item_memo, customer.memo AS user_memo FROM item LEFT JOIN customer ON item.yid = customer.yid WHERE item.aid = @aid AND item.yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader();
                if (!sQLiteDataReader.Read())
                {
                    sQLiteDataReader.Dispose();
                    return null;
                }
                return sQLiteDataReader;
            }
        }
        /// <summary>
        /// Lists one user's open items for a sold value, oldest end time first, which is the
        /// reverse of the list views.
        /// </summary>
        public List<AuctionItem> GetPendingItems(string userId, int sold)
        {
            List<AuctionItem> list = new List<AuctionItem>();
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT * FROM item WHERE yid = @yid AND sold = @sold AND completed = 0 ORDER BY endtime ASC";
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.Parameters.AddWithValue("sold", sold);
                using (SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader())
                {
                    while (sQLiteDataReader.Read())
                    {
                        list.Add(new AuctionItem(sQLiteDataReader));
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Builds a list of up to ten auction ids, newest end time first, taken only from items
        /// with manual 0, with a pipe after each id. For example, ids a1 and b2 give a1|b2|, and no
        /// rows give an empty string. For sold 1 any such item qualifies; any other sold value is
        /// queried as sold 0 and limited to items whose end time has passed.
        /// </summary>
        public string GetItemIdsToUpdate(int sold)
        {
            string text = "";
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                if (sold == 1)
                {
                    sQLiteCommand.CommandText = "SELECT aid FROM item WHERE sold = 1 AND manual = 0 ORDER BY endtime DESC LIMIT 10";
                }
                else
                {
                    sQLiteCommand.CommandText = "SELECT aid FROM item WHERE sold = 0 AND manual = 0 AND endtime < @now ORDER BY endtime DESC LIMIT 10";
                    // The current local time uses the same yyyy-MM-dd HH:mm:ss text that
                    // InsertItem writes for endtime, so the SQL string comparison agrees with time
                    // order.
                    sQLiteCommand.Parameters.AddWithValue("now", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader();
                try
                {
                    while (sQLiteDataReader.Read())
                    {
                        // Each id is followed by a separator, so the result ends with a pipe
                        // whenever at least one row was read.
                        text = string.Concat(new object[]
                        {
                            text,
                            sQLiteDataReader["aid"],
                            "|"
                        });
                    }
                }
                finally
                {
                    if (sQLiteDataReader != null)
                    {
                        sQLiteDataReader.Dispose();
                    }
                }
            }
            return text;
        }
        /// <summary>
        /// Inserts a new item, seeding the editable title, price and quantity from the base values.
        /// OR IGNORE leaves an existing (aid, yid) row untouched, so inserting again never
        /// overwrites later edits.
        /// </summary>
        public void InsertItem(AuctionItem item, string shipCost, bool useShipFree)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "INSERT OR IGNORE INTO item(aid, yid, sold, base_title, base_price, base_quantity, endtime, title, price, quantity, rating, store, shipfree, shipcost, old, manual) VALUES (@aid, @yid, @sold, @title, @price, @quantity, @endtime, @title, @price_inc_tax, @quantity, @rating, @store, @shipfree, @shipcost, @old, @manual)";
                sQLiteCommand.Parameters.AddWithValue("aid", item.AuctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", item.UserId);
                sQLiteCommand.Parameters.AddWithValue("sold", item.sold);
                sQLiteCommand.Parameters.AddWithValue("title", item.base_title);
                sQLiteCommand.Parameters.AddWithValue("price", item.base_price);
                // Only when the item's tax flag is set and store is 1 is the editable price
                // raised. For example, base 1000 gives Math.Floor(1000 * 1.1) = 1100, and base 999
                // gives the floor of 1098.9, which is 1098. base_price always keeps the raw value.
                if (item.tax && item.store == 1)
                {
                    sQLiteCommand.Parameters.AddWithValue("price_inc_tax", Math.Floor(item.base_price * 1.1));
                }
                else
                {
                    sQLiteCommand.Parameters.AddWithValue("price_inc_tax", item.base_price);
                }
                sQLiteCommand.Parameters.AddWithValue("quantity", item.base_quantity);
                sQLiteCommand.Parameters.AddWithValue("endtime", item.endtime.ToString("yyyy-MM-dd HH:mm:ss"));
                sQLiteCommand.Parameters.AddWithValue("rating", item.rating);
                sQLiteCommand.Parameters.AddWithValue("store", item.store);
                // shipfree is taken from the item only when useShipFree is set; otherwise 0 is
                // stored. An empty shipCost string is stored as the text 0.
                sQLiteCommand.Parameters.AddWithValue("shipfree", useShipFree ? item.shipfree : 0);
                sQLiteCommand.Parameters.AddWithValue("shipcost", (shipCost == "") ? "0" : shipCost);
                sQLiteCommand.Parameters.AddWithValue("old", item.easynavi);
                sQLiteCommand.Parameters.AddWithValue("manual", item.manual);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Inserts a batch in one transaction. Each InsertItem command runs on the same connection,
        /// so it joins that transaction. Returns false for a null or empty list without touching
        /// the database, and returns false after rolling back if any insert throws. A duplicate
        /// skipped by OR IGNORE does not count as a failure.
        /// </summary>
        public bool InsertItems(List<AuctionItem> items, string shipCost, bool useShipFree)
        {
            if (items == null || items.Count == 0)
            {
                return false;
            }
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    foreach (AuctionItem current in items)
                    {
                        this.InsertItem(current, shipCost, useShipFree);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Overwrites every editable column of one item from the object; the base_ columns, flags,
        /// status and completion columns are left alone. A (aid, yid) pair with no row matches
        /// nothing, and nothing is changed.
        /// </summary>
        public void UpdateItem(AuctionItem item)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE item SET title = @title, price = @price, quantity = @quantity, unit = @unit, shipping = @shipping, shipcost = @shipcost, shipafter = @shipafter, shipfree = @shipfree, payment = @payment, fee = @fee, cost = @cost, shipcode = @shipcode, custom1 = @custom1, custom2 = @custom2, custom3 = @custom3, memo = @memo WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", item.AuctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", item.UserId);
                sQLiteCommand.Parameters.AddWithValue("title", item.title);
                sQLiteCommand.Parameters.AddWithValue("price", item.price);
                sQLiteCommand.Parameters.AddWithValue("quantity", item.quantity);
                sQLiteCommand.Parameters.AddWithValue("unit", item.unit);
                sQLiteCommand.Parameters.AddWithValue("shipping", item.shipping);
                sQLiteCommand.Parameters.AddWithValue("shipcost", item.shipcost);
                sQLiteCommand.Parameters.AddWithValue("shipafter", item.shipafter);
                sQLiteCommand.Parameters.AddWithValue("shipfree", item.shipfree);
                sQLiteCommand.Parameters.AddWithValue("payment", item.payment);
                sQLiteCommand.Parameters.AddWithValue("fee", item.fee);
                sQLiteCommand.Parameters.AddWithValue("cost", item.cost);
                sQLiteCommand.Parameters.AddWithValue("shipcode", item.shipcode);
                sQLiteCommand.Parameters.AddWithValue("custom1", item.custom1);
                sQLiteCommand.Parameters.AddWithValue("custom2", item.custom2);
                sQLiteCommand.Parameters.AddWithValue("custom3", item.custom3);
                sQLiteCommand.Parameters.AddWithValue("memo", item.memo);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        public void UpdateItemMemo(string auctionId, string userId, string memo)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE item SET memo = @memo WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.Parameters.AddWithValue("memo", memo);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        public void UpdateShipCode(string auctionId, string userId, string shipCode)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE item SET shipcode = @shipcode WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.Parameters.AddWithValue("shipcode", shipCode);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Sets the item-level bold flag. InsertMessages sets it to 1 when a customer message
        /// arrives, and SetItemCompleted clears it.
        /// </summary>
        public void SetItemBold(string auctionId, string userId, int bold = 1)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE item SET bold = @bold WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.Parameters.AddWithValue("bold", bold);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Applies the single-row update to each item in one transaction. An empty list returns
        /// true at once; any failure rolls back every row and returns false.
        /// </summary>
        public bool SetItemBold(List<ItemSummary> items, int bold = 1)
        {
            if (items.Count <= 0)
            {
                return true;
            }
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    foreach (ItemSummary current in items)
                    {
                        this.SetItemBold(current.AuctionId, current.UserId, bold);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        public void SetItemStatus(string auctionId, string userId, int status)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE item SET status = @status WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.Parameters.AddWithValue("status", status);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Batch status update in one transaction, with an empty list returning true. Negative
        /// values are clamped to 0 before any row is written, so -3 is stored as 0. The single-row
        /// overload does no clamping.
        /// </summary>
        public bool SetItemStatus(List<ItemSummary> items, int status)
        {
            if (items.Count <= 0)
            {
                return true;
            }
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    if (status < 0)
                    {
                        status = 0;
                    }
                    foreach (ItemSummary current in items)
                    {
                        this.SetItemStatus(current.AuctionId, current.UserId, status);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Adds value to the stored status in one UPDATE, so status 2 with value 1 becomes 3. value
        /// may be negative, and neither overload clamps the result.
        /// </summary>
        public void AddItemStatus(string auctionId, string userId, int value = 1)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE item SET status = status + @value WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.Parameters.AddWithValue("value", value);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Applies the same increment to every item in one transaction. An empty list returns true,
        /// and any failure rolls back every row and returns false.
        /// </summary>
        public bool AddItemStatus(List<ItemSummary> items, int value = 1)
        {
            if (items.Count <= 0)
            {
                return true;
            }
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    foreach (ItemSummary current in items)
                    {
                        this.AddItemStatus(current.AuctionId, current.UserId, value);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// completed 1 stamps the current local time. Any other value resets completed_date to
        /// 1970-01-01 00:00:00, for example when reopening with completed 0. bold is cleared in
        /// both cases.
        /// </summary>
        public void SetItemCompleted(string auctionId, string userId, int completed = 1)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE item SET completed = @completed, completed_date = @completed_date, bold = 0 WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.Parameters.AddWithValue("completed", completed);
                sQLiteCommand.Parameters.AddWithValue("completed_date", (completed == 1) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : "1970-01-01 00:00:00");
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// No empty-list shortcut here: an empty list opens and commits an empty transaction and
        /// returns true.
        /// </summary>
        public bool SetItemCompleted(List<ItemSummary> items, int completed = 1)
        {
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    foreach (ItemSummary current in items)
                    {
                        this.SetItemCompleted(current.AuctionId, current.UserId, completed);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        private void DeleteItem(string auctionId, string userId)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "DELETE FROM item WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Removes each item together with its messages in one transaction, so an item and its
        /// conversation disappear together or not at all. Customer rows are left in place.
        /// </summary>
        public bool DeleteItems(List<ItemSummary> items)
        {
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    foreach (ItemSummary current in items)
                    {
                        this.DeleteItem(current.AuctionId, current.UserId);
                        this.DeleteMessages(current.AuctionId, current.UserId);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// OR REPLACE deletes the row already stored at (aid, yid, position) and inserts the new
        /// one, so created is reset to the current time; OR IGNORE keeps the stored row. The mode
        /// word is always one of two fixed strings chosen by the bool.
        /// </summary>
        public void InsertMessage(MailMessage message, bool overwrite = false)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                string text = overwrite ? "REPLACE" : "IGNORE";
                sQLiteCommand.CommandText = string.Concat(new string[]
                {
                    "INSERT OR ",
                    text,
                    " INTO message(aid, yid, position, sender, subject, message, date, bold) VALUES (@aid, @yid, @position, @sender, @subject, @message, @date, @bold)"
                });
                sQLiteCommand.Parameters.AddWithValue("aid", message.AuctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", message.UserId);
                sQLiteCommand.Parameters.AddWithValue("position", message.position);
                sQLiteCommand.Parameters.AddWithValue("sender", message.sender);
                sQLiteCommand.Parameters.AddWithValue("subject", message.subject);
                sQLiteCommand.Parameters.AddWithValue("message", message.message);
                sQLiteCommand.Parameters.AddWithValue("date", message.date.ToString("yyyy-MM-dd HH:mm:ss"));
                sQLiteCommand.Parameters.AddWithValue("bold", message.bold);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        public bool InsertMessages(List<MailMessage> messages, bool overwrite = false)
        {
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    // Holds the last message in list order whose sender equals its UserId,
                    // ignoring case. Only that message's item gets bolded, even when the list
                    // covers several items.
                    MailMessage customerMessage = null;
                    foreach (MailMessage current in messages)
                    {
                        this.InsertMessage(current, overwrite);
                        if (current.sender.Equals(current.UserId, StringComparison.OrdinalIgnoreCase))
                        {
                            customerMessage = current;
                        }
                    }
                    if (customerMessage != null)
                    {
                        // Bolding runs inside the same transaction, so a failure rolls back the
                        // inserted messages and the flag together.
                        this.SetItemBold(customerMessage.AuctionId, customerMessage.UserId, 1);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        public void SetMessageBold(string auctionId, string userId, string position, int bold = 1)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE message SET bold = @bold WHERE aid = @aid AND yid = @yid AND position = @position";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.Parameters.AddWithValue("position", position);
                sQLiteCommand.Parameters.AddWithValue("bold", bold);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Updates message bold per entry key in one transaction. An empty list returns true, and
        /// any failure rolls back all entries and returns false.
        /// </summary>
        public bool SetMessageBold(List<EntryKey> entries, int bold = 1)
        {
            if (entries.Count <= 0)
            {
                return true;
            }
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    foreach (EntryKey current in entries)
                    {
                        this.SetMessageBold(current.AuctionId, current.UserId, current.position, bold);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Hiding sets bold to -1, which the bold &gt;= 0 filter in FillCustomerMessages and
        /// FillSellerMessages excludes. The rows stay in the table and still appear in FillMessages
        /// and GetMessages.
        /// </summary>
        public bool HideMessages(List<EntryKey> entries)
        {
            if (entries.Count <= 0)
            {
                return true;
            }
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    foreach (EntryKey current in entries)
                    {
                        this.SetMessageBold(current.AuctionId, current.UserId, current.position, -1);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        public void DeleteMessages(string auctionId, string userId)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "DELETE FROM message WHERE aid = @aid AND yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("aid", auctionId);
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Hides every customer-written message in one statement, using the same case-insensitive
        /// yid-equals-sender test as FillCustomerMessages. It covers all items, whatever their sold
        /// or completed values.
        /// </summary>
        public void HideCustomerMessages()
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE message SET bold = -1 WHERE yid = sender COLLATE nocase";
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Hides every message whose sender differs from its yid, which is the set
        /// FillSellerMessages lists.
        /// </summary>
        public void HideSellerMessages()
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE message SET bold = -1 WHERE yid != sender COLLATE nocase";
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Returns null when no customer row exists, unlike GetItem, which returns an empty object.
        /// </summary>
        public Buyer GetCustomer(string userId)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT * FROM customer WHERE yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                using (SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader())
                {
                    if (sQLiteDataReader.Read())
                    {
                        return new Buyer(sQLiteDataReader);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// OR REPLACE on the yid key replaces an existing customer row entirely, so created is
        /// reset to the current time.
        /// </summary>
        public void InsertCustomer(Buyer customer)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "INSERT OR REPLACE INTO customer(yid, name, zipcode, address, tel, mail, memo, refusal_eval) VALUES (@yid, @name, @zipcode, @address, @tel, @mail, @memo, @refusal_eval)";
                sQLiteCommand.Parameters.AddWithValue("yid", customer.UserId);
                sQLiteCommand.Parameters.AddWithValue("name", customer.name);
                sQLiteCommand.Parameters.AddWithValue("zipcode", customer.zipcode);
                sQLiteCommand.Parameters.AddWithValue("address", customer.address);
                sQLiteCommand.Parameters.AddWithValue("tel", customer.tel);
                sQLiteCommand.Parameters.AddWithValue("mail", customer.mail);
                sQLiteCommand.Parameters.AddWithValue("memo", customer.memo);
                sQLiteCommand.Parameters.AddWithValue("refusal_eval", customer.refusal_eval);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Updates in place and keeps created. A yid with no row is left unchanged, which is why
        /// UpdateCustomerAndItem needs isNewCustomer to choose between this and InsertCustomer.
        /// </summary>
        public void UpdateCustomer(Buyer customer)
        {
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "UPDATE customer SET name = @name, zipcode = @zipcode, address = @address, tel = @tel, mail = @mail, refusal_eval = @refusal_eval, memo = @memo WHERE yid = @yid";
                sQLiteCommand.Parameters.AddWithValue("yid", customer.UserId);
                sQLiteCommand.Parameters.AddWithValue("name", customer.name);
                sQLiteCommand.Parameters.AddWithValue("zipcode", customer.zipcode);
                sQLiteCommand.Parameters.AddWithValue("address", customer.address);
                sQLiteCommand.Parameters.AddWithValue("tel", customer.tel);
                sQLiteCommand.Parameters.AddWithValue("mail", customer.mail);
                sQLiteCommand.Parameters.AddWithValue("memo", customer.memo);
                sQLiteCommand.Parameters.AddWithValue("refusal_eval", customer.refusal_eval);
                sQLiteCommand.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Saves an item's edits and its customer together in one transaction. If either write
        /// throws, both are rolled back and false is returned.
        /// </summary>
        public bool UpdateCustomerAndItem(Buyer customer, AuctionItem item, bool isNewCustomer)
        {
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    this.UpdateItem(item);
                    if (isNewCustomer)
                    {
                        this.InsertCustomer(customer);
                    }
                    else
                    {
                        this.UpdateCustomer(customer);
                    }
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Loads items, messages and customers in one transaction, with one insert mode for all
        /// three tables: overwrite true replaces rows with the same key, and false keeps the
        /// existing ones. Imported items are fixed at manual 1, rating 0, store 0 and old 1. manual
        /// 1 keeps them out of GetItemIdsToUpdate.
        /// </summary>
        public bool ImportRecords(List<AuctionItem> items, List<MailMessage> messages, List<Buyer> customers, bool overwrite = false)
        {
            bool result;
            using (SQLiteTransaction sQLiteTransaction = this.connection.BeginTransaction())
            {
                try
                {
                    string text = overwrite ? "REPLACE" : "IGNORE";
                    using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
                    {
                        sQLiteCommand.CommandText = string.Concat(new string[]
                        {
                            "INSERT OR ",
                            text,
                            " INTO item(aid, yid, base_title, base_price, base_quantity, title, price, quantity, shipcost, shipafter, fee, custom1, custom2, custom3, memo, sold, endtime, completed, completed_date, status, bold, manual, rating, store, old) VALUES (@aid, @yid, @base_title, @base_price, @base_quantity, @title, @price, @quantity, @shipcost, @shipafter, @fee, @custom1, @custom2, @custom3, @memo, @sold, @endtime, @completed, @completed_date, @status, @bold, 1, 0, 0, 1)"
                        });
                        foreach (AuctionItem current in items)
                        {
                            sQLiteCommand.Parameters.AddWithValue("aid", current.AuctionId);
                            sQLiteCommand.Parameters.AddWithValue("yid", current.UserId);
                            sQLiteCommand.Parameters.AddWithValue("base_title", current.base_title);
                            sQLiteCommand.Parameters.AddWithValue("base_price", current.base_price);
                            sQLiteCommand.Parameters.AddWithValue("base_quantity", current.base_quantity);
                            sQLiteCommand.Parameters.AddWithValue("title", current.title);
                            sQLiteCommand.Parameters.AddWithValue("price", current.price);
                            sQLiteCommand.Parameters.AddWithValue("quantity", current.quantity);
                            sQLiteCommand.Parameters.AddWithValue("shipcost", current.shipcost);
                            sQLiteCommand.Parameters.AddWithValue("shipafter", current.shipafter);
                            sQLiteCommand.Parameters.AddWithValue("fee", current.fee);
                            sQLiteCommand.Parameters.AddWithValue("custom1", current.custom1);
                            sQLiteCommand.Parameters.AddWithValue("custom2", current.custom2);
                            sQLiteCommand.Parameters.AddWithValue("custom3", current.custom3);
                            sQLiteCommand.Parameters.AddWithValue("memo", current.memo);
                            sQLiteCommand.Parameters.AddWithValue("sold", current.sold);
                            sQLiteCommand.Parameters.AddWithValue("endtime", current.endtime.ToString("yyyy-MM-dd HH:mm:ss"));
                            sQLiteCommand.Parameters.AddWithValue("completed", current.completed);
                            sQLiteCommand.Parameters.AddWithValue("completed_date", current.completed_date.ToString("yyyy-MM-dd HH:mm:ss"));
                            sQLiteCommand.Parameters.AddWithValue("status", current.status);
                            sQLiteCommand.Parameters.AddWithValue("bold", current.bold);
                            sQLiteCommand.ExecuteNonQuery();
                        }
                    }
                    SQLiteCommand sQLiteCommand2 = this.connection.CreateCommand();
                    try
                    {
                        sQLiteCommand2.CommandText = "INSERT OR " + text + " INTO message(aid, yid, position, sender, subject, message, date, bold) VALUES (@aid, @yid, @position, @sender, @subject, @message, @date, @bold)";
                        foreach (MailMessage current2 in messages)
                        {
                            sQLiteCommand2.Parameters.AddWithValue("aid", current2.AuctionId);
                            sQLiteCommand2.Parameters.AddWithValue("yid", current2.UserId);
                            sQLiteCommand2.Parameters.AddWithValue("position", current2.position);
                            sQLiteCommand2.Parameters.AddWithValue("sender", current2.sender);
                            sQLiteCommand2.Parameters.AddWithValue("subject", current2.subject);
                            sQLiteCommand2.Parameters.AddWithValue("message", current2.message);
                            sQLiteCommand2.Parameters.AddWithValue("date", current2.date.ToString("yyyy-MM-dd HH:mm:ss"));
                            sQLiteCommand2.Parameters.AddWithValue("bold", current2.bold);
                            sQLiteCommand2.ExecuteNonQuery();
                        }
                    }
                    finally
                    {
                        if (sQLiteCommand2 != null)
                        {
                            sQLiteCommand2.Dispose();
                        }
                    }
                    SQLiteCommand sQLiteCommand3 = this.connection.CreateCommand();
                    try
                    {
                        sQLiteCommand3.CommandText = "INSERT OR " + text + " INTO customer(yid, name, zipcode, address, tel, mail, memo, refusal_eval) VALUES (@yid, @name, @zipcode, @address, @tel, @mail, @memo, @refusal_eval)";
                        foreach (Buyer current3 in customers)
                        {
                            sQLiteCommand3.Parameters.AddWithValue("yid", current3.UserId);
                            sQLiteCommand3.Parameters.AddWithValue("name", current3.name);
                            sQLiteCommand3.Parameters.AddWithValue("zipcode", current3.zipcode);
                            sQLiteCommand3.Parameters.AddWithValue("address", current3.address);
                            sQLiteCommand3.Parameters.AddWithValue("tel", current3.tel);
                            sQLiteCommand3.Parameters.AddWithValue("mail", current3.mail);
                            sQLiteCommand3.Parameters.AddWithValue("memo", current3.memo);
                            sQLiteCommand3.Parameters.AddWithValue("refusal_eval", current3.refusal_eval);
                            sQLiteCommand3.ExecuteNonQuery();
                        }
                    }
                    finally
                    {
                        if (sQLiteCommand3 != null)
                        {
                            sQLiteCommand3.Dispose();
                        }
                    }
                    // Committing once at the end makes the import all-or-nothing across the three
                    // tables. Any exception from any table rolls back everything and returns
                    // false.
                    sQLiteTransaction.Commit();
                    result = true;
                }
                catch
                {
                    sQLiteTransaction.Rollback();
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// True only when a customer row exists with refusal_eval exactly 1. An unknown user gives
        /// false.
        /// </summary>
        public bool IsRefusalCustomer(string userId)
        {
            bool result;
            using (SQLiteCommand sQLiteCommand = this.connection.CreateCommand())
            {
                sQLiteCommand.CommandText = "SELECT COUNT(*) FROM customer WHERE yid = @yid AND refusal_eval = 1";
                sQLiteCommand.Parameters.AddWithValue("yid", userId);
                result = (int.Parse(sQLiteCommand.ExecuteScalar().ToString()) > 0);
            }
            return result;
        }
        /// <summary>
        /// Both filter strings are inserted into the SQL as given: messageFilter after FROM message
        /// inside the subquery, and itemFilter after the join condition. Each must be empty or a
        /// complete clause, such as a WHERE clause. The table is not cleared first, so Fill adds to
        /// any rows it already holds.
        /// </summary>
        public void FillMessageSummaries(DataTable table, string messageFilter, string itemFilter)
        {
            string[] array = new string[5];
            array[0] = "SELECT sender, subject, date, item.aid AS aid, base_title, base_price, completed, message, item.yid AS yid FROM item JOIN (SELECT * FROM message ";
            array[1] = messageFilter;
            array[2] = ") message ON item.aid = message.aid AND item.yid = message.yid";
            array[3] = itemFilter;
            array[4] = " ORDER BY date DESC";
            SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter(string.Concat(array), this.connection);
            try
            {
                sQLiteDataAdapter.Fill(table);
            }
            finally
            {
                if (sQLiteDataAdapter != null)
                {
                    sQLiteDataAdapter.Dispose();
                }
            }
        }
        /// <summary>
        /// whereClause goes between FROM item and ORDER BY, so it must be empty or a full WHERE
        /// clause. Rows are added to whatever the table already holds.
        /// </summary>
        public void FillItemsFiltered(DataTable table, string whereClause)
        {
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT aid, base_title, yid, rating, base_price, base_quantity, endtime, shipcode, custom1, custom2, custom3, memo, completed, completed_date FROM item " + whereClause + " ORDER BY endtime DESC", this.connection))
            {
                sQLiteDataAdapter.Fill(table);
            }
        }
        /// <summary>
        /// whereClause directly follows FROM customer, and no ordering is applied.
        /// </summary>
        public void FillCustomers(DataTable table, string whereClause)
        {
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT * FROM customer " + whereClause, this.connection))
            {
                sQLiteDataAdapter.Fill(table);
            }
        }
        /// <summary>
        /// Lists all of one user's items, whatever their sold or completed values, newest first.
        /// The table is not cleared before Fill.
        /// </summary>
        public void FillItemHistory(DataTable table, string userId)
        {
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT aid, base_title, yid, rating, base_price, base_quantity, endtime, completed, completed_date, memo FROM item WHERE yid = @yid ORDER BY endtime DESC", this.connection))
            {
                sQLiteDataAdapter.SelectCommand.Parameters.AddWithValue("yid", userId);
                sQLiteDataAdapter.Fill(table);
            }
        }
        /// <summary>
        /// Gives per-year totals grouped by the year of endtime. fee is 0.088 times base_price *
        /// base_quantity; benefit is (price - cost) * quantity minus that fee and minus shipcost *
        /// shipfree. For example, price 1200, cost 500, quantity 2, base 1000 x 2, shipfree 1 and
        /// shipcost 300 give fee 176 and benefit 1400 - 176 - 300 = 924.
        /// </summary>
        public void FillYearlySummary(DataTable table)
        {
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT STRFTIME('%Y年', endtime) AS month, COUNT(aid) AS aid, SUM(price * quantity) AS price, SUM(cost * quantity) AS cost, SUM(shipcost * shipfree) AS shipcost, ROUND(SUM(base_price * base_quantity * 0.088)) AS fee, ROUND(SUM((price - cost) * quantity - (base_price * base_quantity * 0.088) - (shipfree * shipcost))) AS benefit, ROUND(AVG(price * quantity)) AS average, COUNT(DISTINCT yid) AS yid, SUM(quantity) AS quantity FROM item GROUP BY STRFTIME('%Y年', endtime) ORDER BY month DESC", this.connection))
            {
                sQLiteDataAdapter.Fill(table);
            }
        }
        /// <summary>
        /// Gives the same figures per calendar month. %m is zero-padded, so the text labels sort in
        /// time order under ORDER BY month DESC, with October 2013 listed before September 2013.
        /// </summary>
        public void FillMonthlySummary(DataTable table)
        {
            using (SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter("SELECT STRFTIME('%Y年%m月', endtime) AS month, COUNT(aid) AS aid, SUM(price * quantity) AS price, SUM(cost * quantity) AS cost, SUM(shipcost * shipfree) AS shipcost, ROUND(SUM(base_price * base_quantity * 0.088)) AS fee, ROUND(SUM((price - cost) * quantity - (base_price * base_quantity * 0.088) - (shipfree * shipcost))) AS benefit, ROUND(AVG(price * quantity)) AS average, COUNT(DISTINCT yid) AS yid, SUM(quantity) AS quantity FROM item GROUP BY STRFTIME('%Y年%m月', endtime) ORDER BY month DESC", this.connection))
            {
                sQLiteDataAdapter.Fill(table);
            }
        }
    }
}
