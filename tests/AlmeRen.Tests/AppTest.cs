using System;
using System.IO;
using AlmeRen.Device;
using AlmeRen.Server;
using SQLite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlmeRen.Tests
{
    /// <summary>
    /// Runs the app from its start on the device stand-in, in a fresh private folder, against the
    /// server stand-in on the port that Shared.json names.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly string DataFolder = Directory.CreateTempSubdirectory("almeren-").FullName;
        protected Phone Phone = new Phone();
        protected StubServer Server;

        protected void StartServer(string revisionDate = null)
        {
            Server?.Dispose();
            var dataFile = Path.Combine(AppContext.BaseDirectory, "data.json");
            if (revisionDate != null)
            {
                var newer = Path.Combine(DataFolder, "data.json");
                File.WriteAllText(newer, File.ReadAllText(dataFile).Replace("\"RevisionDate\": \"2026-01-15T00:00:00\"", "\"RevisionDate\": \"" + revisionDate + "\""));
                dataFile = newer;
            }
            Server = new StubServer(8642, dataFile);
            Server.Start();
        }

        /// <summary>Starts the app anew, as a second launch on the same phone.</summary>
        protected string Launch(string locale = "de-CH", string activity = null)
        {
            Phone = new Phone();
            return Phone.Start(locale, DataFolder, activity);
        }

        protected string Do(params string[] commands)
        {
            var screen = "";
            foreach (var command in commands)
                screen = Phone.Do(command);
            return screen;
        }

        protected SQLiteConnection Database() => new SQLiteConnection(Path.Combine(DataFolder, "File.sqlite3"));

        protected int Count(string table)
        {
            using var database = Database();
            return database.ExecuteScalar<int>("SELECT COUNT(*) FROM " + table);
        }

        public void Dispose()
        {
            Assert.Empty(Phone.Looper.Crashes);
            Server?.Dispose();
        }
    }
}
