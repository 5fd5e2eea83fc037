/*
 * Thin wrapper over one SQLite4Unity3d connection, which the constructor opens on a database file
 * in persistentDataPath. On first run that file is copied from the packaged app's assets, so later
 * runs reuse the copy and keep their writes. The generic methods pass straight to the connection,
 * and SQLite-net picks each table from the mapping of type T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite4Unity3d;
using UnityEngine;
using Application = UnityEngine.Application;

namespace Modules.App.Services.SQLite
{
    public class SQLDataService
    {
        private SQLiteConnection _connection;

        public SQLDataService(string DatabaseName)
        {
            // The writable copy lives in persistentDataPath. An existing file is never
            // overwritten, so stored data survives restarts.
            var filepath = string.Format("{0}/{1}", Application.persistentDataPath, DatabaseName);
            if (!System.IO.File.Exists(filepath))
            {
                // The jar:file URL with !/assets/ reads a file packed inside an Android APK. The
                // empty loop blocks the calling thread until that read finishes.
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + DatabaseName);
                while (!loadDb.isDone)
                {
                }

                System.IO.File.WriteAllBytes(filepath, loadDb.bytes);
            }

            // ReadWrite with Create opens the copied file or makes an empty one. The false
            // argument turns off storing DateTime values as ticks.
            _connection = new SQLiteConnection(filepath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
        }

        #region Crud

        public void CreateTable<T>(CreateFlags flag = CreateFlags.None)
        {
            _connection.CreateTable<T>(flag);
        }

        public void DropTable<T>()
        {
            _connection.DropTable<T>();
        }

        public IEnumerable<T> GetFromTable<T>() where T : new()
        {
            // Returns a lazy TableQuery, so rows are read only when the result is enumerated.
            return _connection.Table<T>();
        }

        public IEnumerable<T> GetFromTable<T>(Expression<Func<T, bool>> predExpr) where T : new()
        {
            // The expression is translated into a SQL WHERE clause, so it may use only members and
            // operators that SQLite-net can convert.
            return _connection.Table<T>().Where(predExpr);
        }

        public T GetFromTableFirsOrDefault<T>(Expression<Func<T, bool>> predExpr) where T : new()
        {
            return _connection.Table<T>().Where(predExpr).FirstOrDefault();
        }

        public int Insert(object value)
        {
            return _connection.Insert(value);
        }

        public int InsertAll(params object[] values)
        {
            return _connection.InsertAll(values);
        }

        public int UpdateAll(params object[] values)
        {
            return _connection.UpdateAll(values);
        }

        /// <summary>
        /// Returns the number of rows changed, which is 0 when no row has the object's primary key.
        /// SQLGameService relies on this to fall back to Insert.
        /// </summary>
        public int Update(object value)
        {
            return _connection.Update(value);
        }

        public int Delete<T>(object primaryKey) where T : new()
        {
            return _connection.Delete<T>(primaryKey);
        }

        public void DeleteAll<T>() where T : new()
        {
            _connection.DeleteAll<T>();
        }

        /// <summary>
        /// queryStr receives T's mapped table name as {0}, so "DELETE FROM {0}" becomes a DELETE on
        /// T's table. Only T's mapping is read, so T needs no parameterless constructor here.
        /// </summary>
        public int Execute<T>(string queryStr) 
        {
            var mapping = _connection.GetMapping(typeof(T));
            var query = string.Format(queryStr, mapping.TableName);           
            return _connection.Execute(query);
        }

        /// <summary>
        /// Get throws when no row has the key. Find returns null instead, and callers use that as a
        /// presence test.
        /// </summary>
        public T Get<T>(object primaryKey) where T : new()
        {
            return _connection.Get<T>(primaryKey);
        }

        public T Find<T>(object primaryKey) where T : new()
        {
            return _connection.Find<T>(primaryKey);
        }

        #endregion 
    }
}
