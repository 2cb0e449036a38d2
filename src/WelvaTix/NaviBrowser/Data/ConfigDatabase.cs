/*
 * Keeps the browser's settings in two stores: an XML file read and written whole through Config,
 * and a SQLite file holding editable tables of shipping and payment methods. Config.Load falls
 * back to a freshly initialised Config on any failure, so callers get an object either way.
 * ConfigDatabase opens the SQLite file if it exists, and otherwise builds it with seed rows inside
 * one transaction, deleting the file if that fails. Its adapter methods fill a caller's DataTable
 * and return an adapter wired for insert, update and delete. ShippingMethod and PaymentMethod
 * carry single rows through their shared ServiceEntry base.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;

namespace WelvaTix.NaviBrowser.Data
{
    /// <summary>
    /// Plain field bag that XmlSerializer writes and reads. Each public field becomes an XML
    /// element, so renaming a field changes the file format, and older files then leave that field
    /// at its initializer value on load.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// The lists start empty because deserialisation adds the stored items to the existing
        /// list; default entries here would be duplicated on every load, so Config(true) supplies
        /// them instead.
        /// </summary>
        public List<string> SellStatus = new List<string>();
        public List<string> AutoInputTag = new List<string>();
        public List<string> CustomLabel = new List<string>();
        public string ShippingDefaultCost = "";
        public bool SendingPreview = true;

        public bool SentNaviDialog = true;
        public bool SentNaviClosing = false;
        public bool SentRatingDialog = true;
        public bool SentRatingClosing = false;
        public bool AutoLoadNaviTemplate = true;
        public bool AutoInputTransfer = false;
        public bool ClipboardDialog = true;
        public bool ChangeShippingDialog = true;
        public bool ChangePaymentDialog = true;

        public bool AutoLoadShippingFree = true;

        public string YamatoZip = "";
        public string YamatoAddress1 = "";
        public string YamatoAddress2 = "";
        public string YamatoName = "";
        public string YamatoTel = "";
        public string YamatoID = "";
        public string YamatoCode = "";

        public string YupackZip = "";
        public string YupackAddress1 = "";
        public string YupackAddress2 = "";
        public string YupackAddress3 = "";
        public string YupackName1 = "";
        public string YupackName2 = "";
        public string YupackTel = "";
        public string YupackMail = "";

        /// <summary>
        /// XmlSerializer builds instances through this public parameterless constructor; it leaves
        /// the three lists empty, unlike Config(true).
        /// </summary>
        public Config()
        {
        }

        /// <summary>
        /// Builds the default settings used when no usable file exists. The bool value is never
        /// read, so Config(false) gives the same result. AutoLoadShippingFree is not assigned here
        /// and keeps its initializer value of true.
        /// </summary>
        public Config( bool initialize )
        {
            SellStatus = new List<string> { "[1] 未連絡", "[2] 連絡済み", "[3] 入金済み", "[4] 発送済み", "[5] 評価済み", "[6] 取引完了", "[7] その他" };
            AutoInputTag = new List<string> { "氏名：", "郵便番号：", "住所：", "電話番号：", "メールアドレス：", "カスタム1：", "カスタム2：", "カスタム3：" };
            // Exactly three labels; Load puts back this same list whenever a file holds fewer than
            // three.
            CustomLabel = new List<string> { "カスタム1", "カスタム2", "カスタム3" };
            ShippingDefaultCost = "";
            SendingPreview = true;
            SentNaviDialog = true;
            SentNaviClosing = false;
            SentRatingDialog = true;
            SentRatingClosing = false;
            AutoLoadNaviTemplate = true;
            AutoInputTransfer = false;
            ClipboardDialog = true;
            ChangeShippingDialog = true;
            ChangePaymentDialog = true;
            YamatoZip = "";
            YamatoAddress1 = "";
            YamatoAddress2 = "";
            YamatoName = "";
            YamatoTel = "";
            YamatoID = "";
            YamatoCode = "";
            YupackZip = "";
            YupackAddress1 = "";
            YupackAddress2 = "";
            YupackAddress3 = "";
            YupackName1 = "";
            YupackName2 = "";
            YupackTel = "";
            YupackMail = "";
        }

        /// <summary>
        /// Writes every public field as XML to fileName, and FileMode.Create replaces any existing
        /// file. Any exception, such as a missing folder or denied access, is swallowed and
        /// reported only as false.
        /// </summary>
        public bool Save( string fileName )
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer( typeof( Config ) );
                using ( FileStream stream = new FileStream( fileName, FileMode.Create ) )
                {
                    serializer.Serialize( stream, this );
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Reads a Config from fileName. A missing file makes FileMode.Open throw, and a locked
        /// file or malformed XML also lands in the catch; each case yields the defaults from
        /// Config(true), so the caller cannot tell a fallback from a real load.
        /// </summary>
        public static Config Load( string fileName )
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer( typeof( Config ) );
                Config ret;
                using ( FileStream stream = new FileStream( fileName, FileMode.Open ) )
                {
                    ret = ( Config )serializer.Deserialize( stream );
                }
                // A file with fewer than three custom labels gets the full default list back. For
                // example, a file holding one label ends up with the three defaults and the stored
                // label is dropped; three or more labels are kept as they are.
                if ( ret.CustomLabel.Count < 3 ) ret.CustomLabel = new List<string> { "カスタム1", "カスタム2", "カスタム3" };
                return ret;
            }
            catch
            {
                return new Config( true );
            }
        }
    }

    /// <summary>
    /// Owns one open SQLite connection for the life of the object, and every query here runs on it.
    /// The field is set either by opening an existing file or inside Create while a new one is
    /// built.
    /// </summary>
    public class ConfigDatabase
    {
        /// <summary>
        /// Joined to the folder given to the constructor; the constructor checks only whether this
        /// file exists.
        /// </summary>
        const string dbFileName = "config.db";
        /// <summary>
        /// Stored as the single row of the version table when a new database is built; opening an
        /// existing file never reads it.
        /// </summary>
        const string initVersion = "2013-10-20";

        private System.Data.SQLite.SQLiteConnection connection;


        /// <summary>
        /// Chooses by file existence alone. An existing config.db is opened as is, with no check of
        /// its tables, while a missing one is created and seeded. Either path throws
        /// NaviDataException if the connection cannot be opened, and Create rethrows seeding
        /// failures after removing the file.
        /// </summary>
        public ConfigDatabase( string path )
        {
            // path is taken as a folder and joined with a backslash, so "data" gives
            // "data\config.db".
            string dbPath = path + "\\" + dbFileName;
            if ( System.IO.File.Exists( dbPath ) )
            {
                connection = Connect( dbPath );
            }
            else
            {
                Create( dbPath );
            }
        }

        /// <summary>
        /// Releases the connection when the garbage collector finalises the object. Apart from the
        /// failure path in Create, this is the only place the connection is disposed, so it stays
        /// open until then.
        /// </summary>
        ~ConfigDatabase()
        {
            if ( connection != null ) connection.Dispose();
        }

        /// <summary>
        /// Opens a SQLite version 3 connection to path and returns it already open. Each semicolon
        /// in the path gets a backslash in front of it before the path goes into the connection
        /// string. Any failure is rethrown as NaviDataException, and its message carries the
        /// original exception text.
        /// </summary>
        private System.Data.SQLite.SQLiteConnection Connect( string path )
        {
            try
            {
                System.Data.SQLite.SQLiteConnection ret = new System.Data.SQLite.SQLiteConnection( "Data Source=" + path.Replace( ";", "\\;" ) + ";Version=3" );
                ret.Open();
                return ret;
            }
            catch ( Exception e )
            {
                throw new NaviDataException( "設定用データベースの接続に失敗しました。\r\n" + e.ToString() );
            }
        }

        /// <summary>
        /// Builds a new database at path. It connects, which creates the file, then creates the
        /// shipping, payment and version tables with their seed rows in one transaction. On failure
        /// it rolls back, disposes the connection, deletes the file and rethrows, so a later run
        /// finds no config.db and repeats the whole build.
        /// </summary>
        private void Create( string path )
        {
            try
            {
                // The field must be set before the inserts below, because InsertShipping and
                // InsertPayment take their commands from this field rather than from a parameter.
                // Their statements run inside the transaction begun here, since a SQLite
                // transaction covers the whole connection.
                connection = Connect( path );

                using ( System.Data.SQLite.SQLiteCommand command = connection.CreateCommand() )
                {
                    try
                    {
                        System.Data.SQLite.SQLiteTransaction transaction = connection.BeginTransaction();
                        try
                        {
                            //発送方法設定テーブル
                            command.CommandText = "CREATE TABLE shipping(id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT NOT NULL, label TEXT, cost INTEGER NOT NULL DEFAULT 0, type INTEGER NOT NULL DEFAULT 0)";
                            command.ExecuteNonQuery();
                            // Names start with a numeric prefix, and ORDER BY name in the adapters
                            // compares text. So prefixes 391 to 394 sort between 39 and 40,
                            // because the '.' after 39 has a lower code than the digit 1.
                            InsertShipping( new ShippingMethod( "00. クロネコ宅急便", "クロネコ宅急便", 0, 1 ) );
                            InsertShipping( new ShippingMethod( "01. ゆうパック", "ゆうパック", 0, 2 ) );
                            InsertShipping( new ShippingMethod( "02. 佐川急便", "佐川急便", 0, 3 ) );
                            InsertShipping( new ShippingMethod( "10. ヤフネコ!宅急便", "宅急便", 0, 1 ) );
                            InsertShipping( new ShippingMethod( "11. ヤフネコ!宅急便コンパクト", "宅急便コンパクト", 0, 1 ) );
                            InsertShipping( new ShippingMethod( "12. ヤフネコ!ネコポス", "ネコポス", 225, 1 ) );
                            InsertShipping( new ShippingMethod( "13. ゆうパック(おてがる版)", "ゆうパック", 0, 2 ) );
                            InsertShipping( new ShippingMethod( "14. ゆうパケット(おてがる版)", "ゆうパケット", 210, 2 ) );
                            InsertShipping( new ShippingMethod( "21. レターパックライト", "レターパック", 370, 2 ) );
                            InsertShipping( new ShippingMethod( "22. レターパックプラス", "レターパック", 520, 2 ) );
                            InsertShipping( new ShippingMethod( "23. クリックポスト", "クリックポスト", 198, 2 ) );
                            InsertShipping( new ShippingMethod( "24. スマートレター", "スマートレター", 180, 0 ) );
                            InsertShipping( new ShippingMethod( "25. ゆうパケット(1cm)", "ゆうパケット", 250, 2 ) );
                            InsertShipping( new ShippingMethod( "26. ゆうパケット(2cm)", "ゆうパケット", 310, 2 ) );
                            InsertShipping( new ShippingMethod( "27. ゆうパケット(3cm)", "ゆうパケット", 360, 2 ) );
                            InsertShipping( new ShippingMethod( "30. 定形外郵便(～50g)", "定形外郵便", 120, 0 ) );
                            InsertShipping( new ShippingMethod( "31. 定形外郵便(～100g)", "定形外郵便", 140, 0 ) );
                            InsertShipping( new ShippingMethod( "32. 定形外郵便(～150g)", "定形外郵便", 210, 0 ) );
                            InsertShipping( new ShippingMethod( "33. 定形外郵便(～250g)", "定形外郵便", 250, 0 ) );
                            InsertShipping( new ShippingMethod( "34. 定形外郵便(～500g)", "定形外郵便", 390, 0 ) );
                            InsertShipping( new ShippingMethod( "35. 定形外郵便(～1kg)", "定形外郵便", 580, 0 ) );
                            InsertShipping( new ShippingMethod( "36. 定形外規格外(～50g)", "定形外郵便（規格外）", 200, 0 ) );
                            InsertShipping( new ShippingMethod( "37. 定形外規格外(～100g)", "定形外郵便（規格外）", 220, 0 ) );
                            InsertShipping( new ShippingMethod( "38. 定形外規格外(～150g)", "定形外郵便（規格外）", 300, 0 ) );
                            InsertShipping( new ShippingMethod( "39. 定形外規格外(～250g)", "定形外郵便（規格外）", 350, 0 ) );
                            InsertShipping( new ShippingMethod( "391. 定形外規格外(～500g)", "定形外郵便（規格外）", 510, 0 ) );
                            InsertShipping( new ShippingMethod( "392. 定形外規格外(～1kg)", "定形外郵便（規格外）", 710, 0 ) );
                            InsertShipping( new ShippingMethod( "393. 定形外規格外(～2kg)", "定形外郵便（規格外）", 1040, 0 ) );
                            InsertShipping( new ShippingMethod( "394. 定形外規格外(～4kg)", "定形外郵便（規格外）", 1350, 0 ) );
                            InsertShipping( new ShippingMethod( "40. ミニレター", "ミニレター", 63, 0 ) );
                            InsertShipping( new ShippingMethod( "41. 定形郵便(～25g)", "定形郵便", 84, 0 ) );
                            InsertShipping( new ShippingMethod( "42. 定形郵便(～25g)(特定記録)", "定形郵便（特定記録）", 244, 2 ) );
                            InsertShipping( new ShippingMethod( "43. 定形郵便(～25g)(簡易書留)", "定形郵便（簡易書留）", 404, 2 ) );
                            InsertShipping( new ShippingMethod( "44. 定形郵便(～25g)(速達)", "定形郵便（速達）", 374, 2 ) );
                            InsertShipping( new ShippingMethod( "45. 定形郵便(～50g)", "定形郵便", 94, 0 ) );
                            InsertShipping( new ShippingMethod( "46. 定形郵便(～50g)(特定記録)", "定形郵便（特定記録）", 254, 2 ) );
                            InsertShipping( new ShippingMethod( "47. 定形郵便(～50g)(簡易書留)", "定形郵便（簡易書留）", 414, 2 ) );
                            InsertShipping( new ShippingMethod( "48. 定形郵便(～50g)(速達)", "定形郵便（速達）", 384, 2 ) );
                            InsertShipping( new ShippingMethod( "50. ゆうメール(～150g)", "ゆうメール", 180, 0 ) );
                            InsertShipping( new ShippingMethod( "51. ゆうメール(～250g)", "ゆうメール", 215, 0 ) );
                            InsertShipping( new ShippingMethod( "52. ゆうメール(～500g)", "ゆうメール", 310, 0 ) );
                            InsertShipping( new ShippingMethod( "53. ゆうメール(～1kg)", "ゆうメール", 360, 0 ) );
                            InsertShipping( new ShippingMethod( "99. その他", "ご指定の方法", 0, 0 ) );

                            //決済方法設定テーブル
                            command.CommandText = "CREATE TABLE payment(id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT NOT NULL, label TEXT, cost INTEGER NOT NULL DEFAULT 0, type INTEGER NOT NULL DEFAULT 0)";
                            // Same column layout as the shipping table, so the same ServiceEntry
                            // fields and insert shape serve both.
                            command.ExecuteNonQuery();
                            InsertPayment( new PaymentMethod( "かんたん決済", "Yahoo!かんたん決済", 0, 1 ) );
                            // With only name and label given, cost and type fall back to 0 through
                            // the constructor's default parameters.
                            InsertPayment( new PaymentMethod( "銀行振込1", "○○銀行 ○○支店\r\n普通1111111 ○○○○" ) );
                            InsertPayment( new PaymentMethod( "銀行振込2", "○○銀行 ○○支店\r\n普通2222222 ○○○○" ) );
                            InsertPayment( new PaymentMethod( "銀行振込3", "○○銀行 ○○支店\r\n普通3333333 ○○○○" ) );
                            InsertPayment( new PaymentMethod( "銀行振込4", "○○銀行 ○○支店\r\n普通4444444 ○○○○" ) );
                            InsertPayment( new PaymentMethod( "銀行振込5", "○○銀行 ○○支店\r\n普通5555555 ○○○○" ) );

                            //DB初期化バージョン保存用テーブル
                            command.CommandText = "CREATE TABLE version(version DATE NOT NULL PRIMARY KEY, installed DATETIME DEFAULT CURRENT_TIMESTAMP)";
                            command.ExecuteNonQuery();
                            // The installed column is left out so SQLite fills it from its
                            // CURRENT_TIMESTAMP default.
                            command.CommandText = "INSERT INTO version(version) VALUES('" + initVersion + "')";
                            command.ExecuteNonQuery();

                            // Nothing is stored until this commit; an exception from any statement
                            // above skips it and goes to the rollback.
                            transaction.Commit();
                        }
                        catch
                        {
                            transaction.Rollback();
                            throw;
                        }
                    }
                    catch
                    {
                        // Disposes the connection stored in the field before the outer handler
                        // deletes the file, then rethrows.
                        connection.Dispose();
                        throw;
                    }
                }
            }
            catch
            {
                //失敗したファイルの後始末
                if ( System.IO.File.Exists( path ) )
                {
                    // Also reached when Connect itself fails, before any connection is stored; any
                    // file already created at path is removed before the exception propagates.
                    System.IO.File.Delete( path );
                }
                throw;
            }
        }

        /// <summary>
        /// RowUpdated handler shared by both adapters that acts only on inserts. After the adapter
        /// runs its INSERT, the handler asks the same connection for the rowid just created and
        /// writes it into the row. The adapter accepts the row's changes after this event, so that
        /// ID becomes the row's original value, which the UPDATE and DELETE commands match on. A
        /// row added and then edited before a reload therefore still targets its record.
        /// </summary>
        static void OnRowUpdated( object sender, System.Data.Common.RowUpdatedEventArgs e )
        {
            //新規データ保存時は、新規IDを取得して値を設定しておく
            if ( e.StatementType != System.Data.StatementType.Insert ) return;
            System.Data.SQLite.SQLiteCommand cmd = ( System.Data.SQLite.SQLiteCommand )e.Command.Connection.CreateCommand();
            cmd.CommandText = "SELECT LAST_INSERT_ROWID()";
            // Column 0 is ID in both adapters' SELECT lists. Because id is INTEGER PRIMARY KEY it
            // aliases the rowid, so LAST_INSERT_ROWID returns the new id.
            e.Row[ 0 ] = cmd.ExecuteScalar().ToString();
            cmd.Dispose();
            System.Console.WriteLine( e.Row[ 0 ].ToString() );
        }

        //表示用データテーブル取得（発送方法設定テーブル）
        public System.Data.SQLite.SQLiteDataAdapter LoadShippingAdapter( ref System.Data.DataTable dataTable )
        {
            // The column aliases are the names that the parameters below bind to through
            // SourceColumn, so renaming an alias means changing each matching SourceColumn as
            // well. Rows come back sorted by name as text.
            System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter( "SELECT id AS ID, name AS 発送方法, label AS 表示テキスト, cost AS 基本送料 FROM shipping ORDER BY name", connection );

            // DELETE, and the WHERE of UPDATE, use the Original ID, the value loaded or assigned
            // on insert. A row is therefore found even if its ID cell was edited in the table.
            adapter.DeleteCommand = new System.Data.SQLite.SQLiteCommand( "DELETE FROM shipping WHERE id = @ID", connection );
            System.Data.SQLite.SQLiteParameter parameter = adapter.DeleteCommand.Parameters.Add( "@ID", System.Data.DbType.Int32 );
            parameter.SourceVersion = System.Data.DataRowVersion.Original;
            parameter.SourceColumn = "ID";

            // Inserts and updates touch only name, label and cost. type is never read or written
            // here, so rows added through this adapter get the column default 0, and edited rows
            // keep their stored type.
            adapter.InsertCommand = new System.Data.SQLite.SQLiteCommand( "INSERT INTO shipping(name, label, cost) VALUES(@name, @label, @cost)", connection );
            parameter = adapter.InsertCommand.Parameters.Add( "@name", System.Data.DbType.String );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "発送方法";
            parameter = adapter.InsertCommand.Parameters.Add( "@label", System.Data.DbType.String );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "表示テキスト";
            parameter = adapter.InsertCommand.Parameters.Add( "@cost", System.Data.DbType.Int32 );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "基本送料";

            adapter.UpdateCommand = new System.Data.SQLite.SQLiteCommand( "UPDATE shipping SET name = @name, label = @label, cost = @cost WHERE id = @ID", connection );
            parameter = adapter.UpdateCommand.Parameters.Add( "@name", System.Data.DbType.String );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "発送方法";
            parameter = adapter.UpdateCommand.Parameters.Add( "@label", System.Data.DbType.String );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "表示テキスト";
            parameter = adapter.UpdateCommand.Parameters.Add( "@cost", System.Data.DbType.Int32 );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "基本送料";
            parameter = adapter.UpdateCommand.Parameters.Add( "@ID", System.Data.DbType.Int32 );
            parameter.SourceVersion = System.Data.DataRowVersion.Original;
            parameter.SourceColumn = "ID";

            // Without this handler, a newly added row has no ID value in the DataTable to pass to
            // later UPDATE or DELETE commands.
            adapter.RowUpdated += new EventHandler<System.Data.Common.RowUpdatedEventArgs>( OnRowUpdated );

            // Fill runs the SELECT on the shared open connection and adds its rows to the caller's
            // table. The caller must keep the returned adapter and call Update with the same table
            // for edits to reach the database.
            adapter.Fill( dataTable );

            return adapter;
        }

        //表示用データテーブル取得（決済方法設定テーブル）
        public System.Data.SQLite.SQLiteDataAdapter LoadPaymentAdapter( ref System.Data.DataTable dataTable )
        {
            // Same construction as LoadShippingAdapter, over the payment table. Here 支払方法 and
            // 基本手数料 are the aliased names that the parameters below bind to.
            System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter( "SELECT id AS ID, name AS 支払方法, label AS 表示テキスト, cost AS 基本手数料 FROM payment ORDER BY name", connection );

            adapter.DeleteCommand = new System.Data.SQLite.SQLiteCommand( "DELETE FROM payment WHERE id = @ID", connection );
            System.Data.SQLite.SQLiteParameter parameter = adapter.DeleteCommand.Parameters.Add( "@ID", System.Data.DbType.Int32 );
            parameter.SourceVersion = System.Data.DataRowVersion.Original;
            parameter.SourceColumn = "ID";

            adapter.InsertCommand = new System.Data.SQLite.SQLiteCommand( "INSERT INTO payment(name, label, cost) VALUES(@name, @label, @cost)", connection );
            parameter = adapter.InsertCommand.Parameters.Add( "@name", System.Data.DbType.String );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "支払方法";
            parameter = adapter.InsertCommand.Parameters.Add( "@label", System.Data.DbType.String );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "表示テキスト";
            parameter = adapter.InsertCommand.Parameters.Add( "@cost", System.Data.DbType.Int32 );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "基本手数料";

            adapter.UpdateCommand = new System.Data.SQLite.SQLiteCommand( "UPDATE payment SET name = @name, label = @label, cost = @cost WHERE id = @ID", connection );
            parameter = adapter.UpdateCommand.Parameters.Add( "@name", System.Data.DbType.String );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "支払方法";
            parameter = adapter.UpdateCommand.Parameters.Add( "@label", System.Data.DbType.String );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "表示テキスト";
            parameter = adapter.UpdateCommand.Parameters.Add( "@cost", System.Data.DbType.Int32 );
            parameter.SourceVersion = System.Data.DataRowVersion.Current;
            parameter.SourceColumn = "基本手数料";
            parameter = adapter.UpdateCommand.Parameters.Add( "@ID", System.Data.DbType.Int32 );
            parameter.SourceVersion = System.Data.DataRowVersion.Original;
            parameter.SourceColumn = "ID";

            // Shares OnRowUpdated with the shipping adapter, so newly inserted payment rows get
            // their ID the same way.
            adapter.RowUpdated += new EventHandler<System.Data.Common.RowUpdatedEventArgs>( OnRowUpdated );

            adapter.Fill( dataTable );

            return adapter;
        }

        //新規データ登録（発送方法設定テーブル）
        public void InsertShipping( ShippingMethod shipping )
        {
            using ( System.Data.SQLite.SQLiteCommand command = connection.CreateCommand() )
            {
                command.CommandText = "INSERT INTO shipping(name, label, cost, type) VALUES (@name, @label, @cost, @type)";
                command.Parameters.AddWithValue( "name", shipping.name );
                command.Parameters.AddWithValue( "label", shipping.label );
                command.Parameters.AddWithValue( "cost", shipping.cost );
                command.Parameters.AddWithValue("type", shipping.type );
                command.ExecuteNonQuery();
            }
        }

        //新規データ登録（決済方法設定テーブル）
        public void InsertPayment( PaymentMethod payment )
        {
            using ( System.Data.SQLite.SQLiteCommand command = connection.CreateCommand() )
            {
                command.CommandText = "INSERT INTO payment(name, label, cost, type) VALUES (@name, @label, @cost, @type)";
                command.Parameters.AddWithValue( "name", payment.name );
                command.Parameters.AddWithValue( "label", payment.label );
                command.Parameters.AddWithValue( "cost", payment.cost );
                command.Parameters.AddWithValue("type", payment.type );
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Row type for the shipping table; both constructors pass their arguments straight to
    /// ServiceEntry.
    /// </summary>
    public class ShippingMethod : ServiceEntry
    {
        public ShippingMethod( string name, string label = "", int cost = 0, int type = 0 )
            : base( name, label, cost, type )
        {
        }

        public ShippingMethod( System.Data.SQLite.SQLiteDataReader reader )
            : base( reader )
        {
        }
    }
    /// <summary>
    /// Row type for the payment table; both constructors pass their arguments straight to
    /// ServiceEntry.
    /// </summary>
    public class PaymentMethod : ServiceEntry
    {
        public PaymentMethod( string name, string label = "", int cost = 0, int type = 0 )
            : base( name, label, cost, type )
        {
        }

        public PaymentMethod( System.Data.SQLite.SQLiteDataReader reader )
            : base( reader )
        {
        }
    }

    public partial class ServiceEntry
    {
        /// <summary>
        /// Backing fields for the properties below. For entries built from values, id stays 0; only
        /// the reader constructor fills it from the database.
        /// </summary>
        private int idValue;
        private string nameValue;
        private string labelValue;
        private int costValue;
        private int typeValue;

        public int id
        {
            get { return idValue; }
            set { idValue = value; }
        }

        public string name
        {
            get { return nameValue; }
            set { nameValue = value; }
        }

        public string label
        {
            get { return labelValue; }
            set { labelValue = value; }
        }

        public int cost
        {
            get { return costValue; }
            set { costValue = value; }
        }

        public int type
        {
            get { return typeValue; }
            set { typeValue = value; }
        }

        /// <summary>
        /// An empty label is replaced by the name, so ShippingMethod("x") gets label "x"; a null
        /// label stays null. id is not set here and stays 0.
        /// </summary>
        public ServiceEntry( string name, string label = "", int cost = 0, int type = 0 )
        {
            this.name = name; this.label = label; if ( label == "" ) this.label = name; this.cost = cost; this.type = type;
        }

        /// <summary>
        /// Reads one row from a reader already positioned on it, by column name, so the query must
        /// return columns named id, name, label, cost and type. A NULL label becomes an empty
        /// string through DBNull.ToString. A non-numeric id, cost or type makes int.Parse throw
        /// FormatException.
        /// </summary>
        public ServiceEntry( System.Data.SQLite.SQLiteDataReader reader )
        {
            this.id = int.Parse( reader[ "id" ].ToString() );
            this.name = reader[ "name" ].ToString();
            this.label = reader[ "label" ].ToString();
            this.cost = int.Parse( reader[ "cost" ].ToString() );
            this.type = int.Parse(reader["type"].ToString() );
        }
    }
}
