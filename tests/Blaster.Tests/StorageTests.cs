/*
 * Checks saving through the storage replacement: the saves are real files under the driver's
 * folder, because GameDriver points XDG_DATA_HOME, and with it local application data on Linux,
 * there.
 */
using System;
using System.IO;
using Xunit;

namespace Blaster.Tests
{
    public class StorageTests
    {
        [Fact]
        public void SaveGame_RoundTripsThroughARealFileInTheContainer()
        {
            GameDriver.OnGameThread(() =>
            {
                // Initialize is skipped, so the container is chosen by calling
                // Select_StorageContainer directly; loading must restore the saved level and lives
                // over the changed values.
                var game = new GameDriver(initialize: false);
                game.Call("Select_StorageContainer");
                game.Set("G_GameLevel", 7);
                game.Set("Player_Lives", 3);
                game.Call("Storage_Save_SaveGameData");
                Assert.True(File.Exists(game.SaveFile));

                game.Set("G_GameLevel", 1);
                game.Set("Player_Lives", 6);
                game.Call("Storage_Load_SaveGameData");
                Assert.Equal(7, game.Get<int>("G_GameLevel"));
                Assert.Equal(3, game.Get<int>("Player_Lives"));
            });
        }

        [Fact]
        public void ConsoleMode_SignsAGamerInChoosesADeviceAndSavesInItsContainer()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = new GameDriver();
                // In console mode the first frame goes to state 5; set to 20, the next frame signs
                // in through the Guide replacement, whose gamertag is the login name, and the save
                // file is named after that login.
                game.Set("G_XBOX_MODE", true);
                game.Frame();
                Assert.Equal(5, game.Get<int>("Game_State"));

                game.Set("Game_State", 20);
                game.Frame();
                Assert.Equal(20, game.Get<int>("Game_State"));
                Assert.Equal(Environment.UserName, game.Get<string>("G_Storage_XBL_UserID"));
                game.Call("Storage_Save_SaveGameData");
                Assert.True(File.Exists(Path.Combine(game.Folder, "Blaster", "Blaster_savegame_" + Environment.UserName + ".sav")));
            });
        }
    }
}
