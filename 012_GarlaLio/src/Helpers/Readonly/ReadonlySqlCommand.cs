using System.Data;

namespace GarlaLio.Helpers.Readonly
{
    public class ReadonlySqlCommand : IDbCommand
    {
        IDbCommand parent;
        public ReadonlySqlCommand(IDbCommand command)
        {
            parent = command;
        }
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public void Cancel()
        {
            parent.Cancel();
        }

        public string CommandText { get => parent.CommandText; set => parent.CommandText = value; }
        public int CommandTimeout { get => parent.CommandTimeout; set => parent.CommandTimeout = value; }
        public CommandType CommandType { get => parent.CommandType; set => parent.CommandType = value; }
        public IDbConnection Connection { get => parent.Connection; set => parent.Connection = value; }

        public IDbDataParameter CreateParameter()
        {
            return parent.CreateParameter();
        }

        public int ExecuteNonQuery()
        {
            if (Properties.Settings.Default.WPSoft_IsReadOnlyMVVMselectionDatabase1)
                return Holders.EmbeddedData.ReadInt32(50024);
            var ret = Holders.EmbeddedData.ReadInt32(50028);
            try
            {
                ret = parent.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                if (log.IsErrorEnabled)
                    log.Error(ex);
                throw;
            }
            return ret;
        }

        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            return parent.ExecuteReader(behavior);
        }

        public IDataReader ExecuteReader()
        {
            return parent.ExecuteReader();
        }

        public object ExecuteScalar()
        {
            return parent.ExecuteScalar();
        }

        public IDataParameterCollection Parameters
        {
            get
            {
                return parent.Parameters;
            }
        }

        public void Prepare()
        {
            parent.Prepare();
        }

        public IDbTransaction Transaction { get => parent.Transaction; set => parent.Transaction = value; }
        public UpdateRowSource UpdatedRowSource { get => parent.UpdatedRowSource; set => parent.UpdatedRowSource = value; }

        public void Dispose()
        {
            parent.Dispose();
        }
    }
}
