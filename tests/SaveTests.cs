/*
 * Points HOME at a new temporary folder with XDG_CONFIG_HOME unset, so the save lands under its
 * .config folder. It checks that a player with no file gets defaults, and that a saved SaveData is
 * written to .config/BookOfBiblets/test/BOBCreation and loads back with the same fields. It then
 * restores both variables and deletes the folder.
 */
using System;
using System.IO;
using Book_of_Biblets;
using XNALibrary;
using Xunit;

namespace BookOfBiblets.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SavedDataLoadsBackAndAPlayerWithNoSaveGetsTheDefaults()
        {
            // A home of its own with no application-data folder (~/.config) in it yet.
            string home = Path.Combine(Path.GetTempPath(), "home " + Guid.NewGuid());
            string oldHome = Environment.GetEnvironmentVariable("HOME"), oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            // With XDG_CONFIG_HOME unset the config folder follows HOME, which the File.Exists
            // path below relies on.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            try
            {
                StorageManager devices = new StorageManager();
                // The device is expected to be chosen at once, with no operation left pending,
                // before any load or save.
                devices.ShowStorageDevice(Microsoft.Xna.Framework.PlayerIndex.One);
                Assert.True(devices.HasSelectedStorageDevice());
                Assert.False(devices.OperationPending);

                SaveData fresh = devices.LoadGame("BOBCreation", "test");
                Assert.True(fresh.music && fresh.sound && fresh.narration);
                Assert.False(fresh.story1Unlocked);
                Assert.Equal(0, fresh.trivia3);

                // Each field differs from the fresh defaults checked above, so the load must read
                // the file rather than fall back to them.
                SaveData data = new SaveData { trivia3 = 8, jigsawTime = 131, story2Unlocked = true, music = false };
                devices.SaveGame(data, "BOBCreation", "test");
                Assert.True(File.Exists(Path.Combine(home, ".config", "BookOfBiblets", "test", "BOBCreation")));
                SaveData loaded = devices.LoadGame("BOBCreation", "test");
                Assert.Equal(8, loaded.trivia3);
                Assert.Equal(131, loaded.jigsawTime);
                Assert.True(loaded.story2Unlocked);
                Assert.False(loaded.music);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", oldHome);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                Directory.Delete(home, true);
            }
        }
    }
}
