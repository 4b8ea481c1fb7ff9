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
            StorageManager devices = new StorageManager();
            devices.ShowStorageDevice(Microsoft.Xna.Framework.PlayerIndex.One);
            Assert.True(devices.HasSelectedStorageDevice());
            Assert.False(devices.OperationPending);

            string gamertag = "test " + Guid.NewGuid();
            SaveData fresh = devices.LoadGame("BOBCreation", gamertag);
            Assert.True(fresh.music && fresh.sound && fresh.narration);
            Assert.False(fresh.story1Unlocked);
            Assert.Equal(0, fresh.trivia3);

            SaveData data = new SaveData { trivia3 = 8, jigsawTime = 131, story2Unlocked = true, music = false };
            devices.SaveGame(data, "BOBCreation", gamertag);
            SaveData loaded = devices.LoadGame("BOBCreation", gamertag);
            Assert.Equal(8, loaded.trivia3);
            Assert.Equal(131, loaded.jigsawTime);
            Assert.True(loaded.story2Unlocked);
            Assert.False(loaded.music);

            Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BookOfBiblets", gamertag), true);
        }
    }
}
