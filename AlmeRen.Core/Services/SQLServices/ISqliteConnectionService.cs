/*
 * Contract that hands out a SQLiteConnection; SQLDataService takes its connection from it.
 */
using SQLite;

namespace AlmeRen.Core.Services.SQLServices
{
    public interface ISqliteConnectionService
    {
        SQLiteConnection GetAsyncConnection();
    }
}
