/*
 * Builds a context over its own in-memory SQLite database with the schema created. The connection
 * is opened and handed over open, since SQLite discards an in-memory database once its connection
 * closes.
 */
using HIS.DBConnect;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace HIS.Cloud.Repo.Tests
{
    public static class TestDatabase
    {
        public static HISDBConnect Create()
        {
            var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var context = new HISDBConnect(new DbContextOptionsBuilder<HISDBConnect>().UseSqlite(connection).Options);
            context.Database.EnsureCreated();
            return context;
        }
    }
}
