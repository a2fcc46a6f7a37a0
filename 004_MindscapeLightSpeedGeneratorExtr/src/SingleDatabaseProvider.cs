/*
 * Serves as the base for providers bound to one database. Databases always returns a new one-item
 * list holding the subclass's DatabaseName, and CloseConnection skips a null connection.
 */
using System.Collections.Generic;
using System.Data;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  public abstract class SingleDatabaseProvider<TConnection> : Provider<TConnection> where TConnection : IDbConnection
  {
    protected abstract string DatabaseName { get; }

    public sealed override ICollection<string> Databases
    {
      get 
      {
        IList<string> dbList = new List<string>();
        dbList.Add(DatabaseName);

        return dbList;
      }
    }

    protected override void CloseConnection(TConnection connection)
    {
      if (connection != null)
        connection.Close();
    }
  }
}
