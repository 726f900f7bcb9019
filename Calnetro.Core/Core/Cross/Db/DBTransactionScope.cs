using System;
using System.Threading;
using SQLite;

namespace Calnetro.Core.Core.Cross.Db
{
    /// <summary>
    /// Ambient database scope. The outermost scope of a flow opens a connection through
    /// ISQLiteConnectionFactory and closes it on Dispose; nested scopes share it. No explicit
    /// transaction is held: each statement commits as it runs, so writes are kept whether or not
    /// Complete is called, and VACUUM can run inside a scope.
    /// </summary>
    public class DBTransactionScope : IDisposable
    {
        private static readonly AsyncLocal<DBTransactionScope> _current = new AsyncLocal<DBTransactionScope>();

        private readonly DBTransactionScope _parent;
        private readonly SQLiteConnection _connection;
        private bool _disposed;

        public DBTransactionScope()
        {
            _parent = _current.Value;
            _connection = _parent != null ? _parent._connection : Resolver.CurrentResolver.Resolve<ISQLiteConnectionFactory>().Create();
            _current.Value = this;
        }

        public static DBTransactionScope Current
        {
            get { return _current.Value; }
        }

        public SQLiteConnection GetOpenConnection()
        {
            return _connection;
        }

        /// <summary>
        /// Marks the work done; the statements are already committed.
        /// </summary>
        public void Complete()
        {
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            _current.Value = _parent;
            if (_parent == null)
            {
                _connection.Dispose();
            }
        }
    }
}
