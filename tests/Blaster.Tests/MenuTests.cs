/*
 * Each test builds a fresh game on the shared game thread, runs one frame to reach the main menu
 * (state 20), then presses keys and reads Game1's private fields to follow the menu's choices and
 * the screens they open.
 */
using System.Reflection;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace Blaster.Tests
{
    public class MenuTests
    {
        [Fact]
        public void Start_LoadsAllContentAndChoosesAStorageDeviceAtTheMainMenu()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = new GameDriver();
                var textures = game.Get<Texture2D[]>("Textures");
                foreach (int slot in new[] { 1, 15, 50, 51, 70, 80, 100, 102, 104, 110, 140 })
                    Assert.NotNull(textures[slot]);
                Assert.Equal(1024, game.Get<Microsoft.Xna.Framework.Color[,]>("Block_ColorData").GetLength(0));
                Assert.NotNull(game.Get<SpriteFont>("TextFont_3"));

                // One frame after Initialize is enough to reach the menu and hold a device,
                // because the storage selector completes at once and calls back before returning.
                game.Frame();
                Assert.Equal(20, game.Get<int>("Game_State"));
                Assert.NotNull(game.Get<StorageDevice>("G_Storage_Selected_Device"));
            });
        }

        [Fact]
        public void MainMenu_SelectionWrapsMusicTogglesAndQuitExits()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = new GameDriver();
                game.Frame();
                // The selection starts on option 1, so Up wraps round to the last option, 5, and
                // Down wraps back to 1.
                game.Press(Keys.Up);
                Assert.Equal(5, game.Get<int>("G_Menu_SelectedOption"));
                game.Press(Keys.Down);
                Assert.Equal(1, game.Get<int>("G_Menu_SelectedOption"));

                object audio = game.Get<object>("GameAudio");
                FieldInfo music = audio.GetType().GetField("GameMusicOnOff");
                // Option 4 is set directly; each Space on it flips GameMusicOnOff, from 1 to 0 and
                // back to 1.
                game.Set("G_Menu_SelectedOption", 4);
                game.Press(Keys.Space);
                Assert.Equal(0, music.GetValue(audio));
                game.Press(Keys.Space);
                Assert.Equal(1, music.GetValue(audio));

                // Down moves from option 4 to 5, and Space there asks MonoGame to exit, which
                // shows only in Game._shouldExit because Run is never called here.
                game.Press(Keys.Down);
                game.Press(Keys.Space);
                Assert.True((bool)typeof(Microsoft.Xna.Framework.Game).GetField("_shouldExit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game.Game));
            });
        }

        [Fact]
        public void ControlsScreen_TogglesRumbleAndGoesBack()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = new GameDriver();
                game.Frame();
                // Down selects option 2, whose screen is state 30; Y there sets the rumble power
                // to zero and Space goes back to the menu.
                game.Press(Keys.Down);
                game.Press(Keys.Space);
                Assert.Equal(30, game.Get<int>("Game_State"));
                game.Press(Keys.Y);
                Assert.Equal(0f, game.Get<float>("G_Rumble_PowerOnOff"));
                game.Press(Keys.Space);
                Assert.Equal(20, game.Get<int>("Game_State"));
            });
        }

        [Fact]
        public void Credits_OpenAndGoBack()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = new GameDriver();
                game.Frame();
                // Option 3 opens state 35, and Space leaves it for the menu.
                game.Set("G_Menu_SelectedOption", 3);
                game.Press(Keys.Space);
                Assert.Equal(35, game.Get<int>("Game_State"));
                game.Press(Keys.Space);
                Assert.Equal(20, game.Get<int>("Game_State"));
            });
        }
    }
}
