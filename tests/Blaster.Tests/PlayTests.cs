/*
 * Plays Level1 through GameDriver by holding keys, running frames and setting Game1's private
 * fields, then checks movement, pickups, weapons, baddies, death, level ends, pause, saving and
 * the level editor. The constants name the Game_State values the tests wait for. Map_Data cells
 * are 64-bit values read a byte at a time: the low byte and the fourth byte (bits 24–31) are
 * checked separately. Positions use 64-pixel tiles, so column c starts at c * 64 and its centre is
 * c * 64 + 32.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Blaster.Tests
{
    public class PlayTests
    {
        private const int Running = 110, Paused = 120, Died = 130, GameOver = 140, Bonus = 160, Outro = 165, Completed = 170, Menu = 20;
        /// <summary>
        /// 30 * 64 + 32 = 1952, the centre of column 30; putting the player there is how the tests
        /// reach the bonus screen.
        /// </summary>
        private const float ExitX = 30 * 64 + 32;

        /// <summary>A new game on Level1, past the frozen start countdown.</summary>
        private static GameDriver Playing()
        {
            var game = new GameDriver();
            game.StartNewGame();
            // StartNewGame leaves the level frozen at its start countdown, and 120 more frames run
            // past it before the test acts.
            game.Frame(120);
            return game;
        }

        /// <summary>
        /// Reads cell (x, y) of the map; callers mask out the byte they check.
        /// </summary>
        private static long Cell(GameDriver game, int x, int y) => game.Get<long[,]>("Map_Data")[x, y];

        [Fact]
        public void NewGame_LoadsLevel1AndPutsThePlayerOnItsStartPointAndSaves()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = new GameDriver();
                game.StartNewGame();
                Assert.Equal(Running, game.Get<int>("Game_State"));
                Assert.Equal(224, Cell(game, 30, 9) & 255);
                // Start X is 3 * 64 + 32 = 224, the centre of column 3, and Y is 10 * 64 = 640;
                // starting a game also writes the save file.
                Assert.Equal(3 * 64 + 32, game.Get<float>("Player_X"));
                Assert.Equal(10 * 64, game.Get<float>("Player_Y"));
                Assert.True(File.Exists(game.SaveFile));
            });
        }

        [Fact]
        public void Play_PlayerStandsOnTheFloorAndStopsAtTheWall()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                // After the warm-up frames the player is still at the start Y of 640; 60 frames of
                // Left reach the wall, leaving X between 64 and 104 with Y unchanged.
                Assert.Equal(640f, game.Get<float>("Player_Y"));
                game.Hold(Keys.Left);
                game.Frame(60);
                Assert.InRange(game.Get<float>("Player_X"), 64f, 64f + 40f);
                Assert.Equal(640f, game.Get<float>("Player_Y"));
            });
        }

        [Fact]
        public void Play_WalkingOverPickupsTakesAndCountsThem()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                game.Call("SetBlock_NG", 6 * 64, 9 * 64, 6);
                game.Hold(Keys.Right);
                // Walking right until X passes 13 * 64 = 832 should take the pickups at columns 6,
                // 8, 10 and 12, counting fuel, rifle ammo, one crystal and one DNA and zeroing
                // each cell's fourth byte; the 6 written by SetBlock_NG at column 6 is still
                // returned afterwards, so it is kept apart from that byte.
                game.FrameUntil(() => game.Get<float>("Player_X") > 13 * 64);
                Assert.Equal(1f, game.Get<float>("Player_Fuel"));
                Assert.Equal(50f, game.Get<float>("Player_Weapon_Ammo_Rifle"));
                Assert.Equal(1, game.Get<int>("G_Total_Pickups_Crystals"));
                Assert.Equal(1, game.Get<int>("G_Total_Pickups_DNA"));
                foreach (int x in new[] { 6, 8, 10, 12 })
                    Assert.Equal(0, (Cell(game, x, 9) >> 24) & 255);
                Assert.Equal(6, game.Call("GetBlock_NG", 6 * 64, 9 * 64));
            });
        }

        [Fact]
        public void Play_BFlipsASwitchAndSpaceFiresABullet()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                // The player stands in column 3 of row 9, and B there turns the low byte 244 into
                // 245.
                game.Get<long[,]>("Map_Data")[3, 9] = 244;
                game.Press(Keys.B);
                Assert.Equal(245, Cell(game, 3, 9) & 255);

                // Ten rounds cover the 8 frames of held Space; a fired round shows up as a live
                // particle of type 60.
                game.Set("Player_Weapon_Ammo_Rifle", 10f);
                game.Hold(Keys.Space);
                game.Frame(8);
                Assert.True(game.Get<float>("Player_Weapon_Ammo_Rifle") < 10f);
                Assert.Contains(game.Get<Array>("Particle_Data").Cast<object>(),
                    p => GameDriver.Of<int>(p, "TypeOfParticle") == 60 && GameDriver.Of<int>(p, "Image") > 0);

                // With Player_Weapon_Primary set to 3 and heat reset to zero, the next 60 frames
                // of held Space must build heat.
                game.Set("Player_Weapon_Primary", 3);
                game.Set("Player_Weapon_Heat", 0f);
                game.Frame(60);
                Assert.True(game.Get<float>("Player_Weapon_Heat") > 0f);
            });
        }

        [Fact]
        public void Baddies_FromTheLevelFileMoveHurtThePlayerAndDieFromShotsIntoXP()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                // Baddie slot 0 holds the first baddie from Level1's file, with image 1; after the
                // warm-up its X must differ from 1184, the centre of column 18.
                object robot = game.Get<Array>("Baddie_Data").GetValue(0);
                Assert.Equal(1, GameDriver.Of<int>(robot, "Image"));
                Assert.NotEqual(18 * 64 + 32, GameDriver.Of<Vector2>(robot, "Coords").X);

                // From 300 pixels left of the robot, the test runs up to 600 frames until the
                // player's health falls below 95.
                game.Set("Player_X", GameDriver.Of<Vector2>(robot, "Coords").X - 300);
                game.Set("Player_Weapon_Ammo_Rifle", 100f);
                game.FrameUntil(() => game.Get<float>("Player_Health") < 95f);
                Assert.True(game.Get<float>("Player_Health") < 95f);

                game.Set("Player_Health", 100f);
                game.Set("Player_X", GameDriver.Of<Vector2>(robot, "Coords").X - 300);
                // With its health cut to 30, held Space with 100 rounds should kill it, which sets
                // its image to 0 and leaves a live particle of type 2000 or more.
                GameDriver.SetOf(robot, "Health", 30f);
                game.Hold(Keys.Space);
                game.FrameUntil(() => GameDriver.Of<int>(robot, "Image") == 0);
                Assert.Equal(0, GameDriver.Of<int>(robot, "Image"));
                Assert.Contains(game.Get<Array>("Particle_Data").Cast<object>(), p =>
                    GameDriver.Of<int>(p, "TypeOfParticle") >= 2000 && GameDriver.Of<int>(p, "Image") > 0);
                game.Frame();
            });
        }

        [Fact]
        public void Death_SpaceRespawnsAndSpendsALifeAndTheLastLifeEndsTheGame()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                // Zero health leads to state 130; Space respawns the player at Player_Respawn_X
                // with five lives left, so a new game starts with six.
                game.Set("Player_Health", 0f);
                game.FrameUntil(() => game.Get<int>("Game_State") == Died);
                game.Press(Keys.Space);
                Assert.Equal(Running, game.Get<int>("Game_State"));
                Assert.Equal(5, game.Get<int>("Player_Lives"));
                Assert.Equal(game.Get<float>("Player_Respawn_X"), game.Get<float>("Player_X"));

                // With one life left the same death ends in state 140, and B returns to the menu.
                game.Set("Player_Lives", 1);
                game.Set("Player_Health", 0f);
                game.FrameUntil(() => game.Get<int>("Game_State") == Died);
                game.Press(Keys.Space);
                Assert.Equal(GameOver, game.Get<int>("Game_State"));
                game.Press(Keys.B);
                Assert.Equal(Menu, game.Get<int>("Game_State"));
            });
        }

        [Fact]
        public void LevelEnd_ExitGivesTheBonusAndTheNextLevelAndAfterLevel10TheOutro()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                // Reaching the exit with 20 crystals and 4 DNA must raise six lives to eight; the
                // extra frame checks that the bonus screen waits for A, which starts level 2.
                game.Set("G_Total_Pickups_Crystals", 20);
                game.Set("G_Total_Pickups_DNA", 4);
                game.Set("Player_X", ExitX);
                game.FrameUntil(() => game.Get<int>("Game_State") == Bonus);
                game.Frame();
                Assert.Equal(Bonus, game.Get<int>("Game_State"));
                Assert.Equal(8, game.Get<int>("Player_Lives"));
                game.Press(Keys.A);
                Assert.Equal(Running, game.Get<int>("Game_State"));
                Assert.Equal(2, game.Get<int>("G_GameLevel"));

                // G_GameLevel is set to 10 while level 2's map is loaded, and 120 frames pass its
                // countdown; ExitX still reaches the exit, and after level 10 A, A and B lead
                // through the outro (165) and the completed screen (170) to the menu.
                game.Set("G_GameLevel", 10);
                game.Frame(120);
                game.Set("Player_X", ExitX);
                game.FrameUntil(() => game.Get<int>("Game_State") == Bonus);
                game.Press(Keys.A);
                Assert.Equal(Outro, game.Get<int>("Game_State"));
                game.Press(Keys.A);
                Assert.Equal(Completed, game.Get<int>("Game_State"));
                game.Press(Keys.B);
                Assert.Equal(Menu, game.Get<int>("Game_State"));
            });
        }

        [Fact]
        public void Pause_AResumesAndXOnQuitGoesToTheMenu()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                // P pauses and A resumes; after Up moves the pause selection, A no longer resumes,
                // and X from there goes to the menu.
                game.Press(Keys.P);
                Assert.Equal(Paused, game.Get<int>("Game_State"));
                game.Press(Keys.A);
                Assert.Equal(Running, game.Get<int>("Game_State"));

                game.Press(Keys.P);
                game.Press(Keys.Up);
                game.Press(Keys.A);
                Assert.Equal(Paused, game.Get<int>("Game_State"));
                game.Press(Keys.X);
                Assert.Equal(Menu, game.Get<int>("Game_State"));
            });
        }

        [Fact]
        public void SaveAndContinue_StartGameFindsTheSaveAndContinueRestoresItsLevel()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                // Finishing level 1 leaves level 2 in the save, and the test then sets the menu
                // state directly.
                game.Set("Player_X", ExitX);
                game.FrameUntil(() => game.Get<int>("Game_State") == Bonus);
                game.Press(Keys.A);
                game.Set("Game_State", Menu);

                // Space on START GAME with a save present opens state 90; G_GameLevel is reset to
                // 1, so only loading the save can bring back level 2, which two presses of A do.
                game.Press(Keys.Space);
                Assert.Equal(90, game.Get<int>("Game_State"));
                game.Set("G_GameLevel", 1);
                game.Press(Keys.A);
                game.Press(Keys.A);
                Assert.Equal(Running, game.Get<int>("Game_State"));
                Assert.Equal(2, game.Get<int>("G_GameLevel"));

                game.Set("Game_State", Menu);
                // Choosing the other option with Down, then X and A, starts again at level 1.
                game.Press(Keys.Space);
                game.Press(Keys.Down);
                game.Press(Keys.X);
                game.Press(Keys.A);
                Assert.Equal(1, game.Get<int>("G_GameLevel"));
            });
        }

        [Fact]
        public void Editor_SWritesTheLevelFilesThatLReadsBackWithAll200Baddies()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                // F1 switches to the editor, state 500, and at the end of the test back to play.
                game.Press(Keys.F1);
                Assert.Equal(500, game.Get<int>("Game_State"));
                game.Press(Keys.OemCloseBrackets);
                // Paste_A_Block writes image 5 into the low byte of cell (10, 5) and keeps the 7
                // already in its fourth byte.
                game.Set("Editor_Block_Image", 5);
                game.Get<long[,]>("Map_Data")[10, 5] = 7L << 24;
                game.Call("Paste_A_Block", 10, 5);
                Assert.Equal(7, (Cell(game, 10, 5) >> 24) & 255);
                Array baddies = game.Get<Array>("Baddie_Data");
                // Slot 199 is the last of the 200 baddie slots, so giving it values checks that S
                // writes every slot.
                object last = baddies.GetValue(199);
                GameDriver.SetOf(last, "Image", 4);
                GameDriver.SetOf(last, "Coords", new Vector2(900, 640));
                game.Press(Keys.S);

                string map = Path.Combine(game.Folder, "Content", "LevelData", "Level1.map");
                using (var reader = new BinaryReader(File.OpenRead(map)))
                {
                    // Level1.map holds one little-endian Int64 per cell in rows of 399, so cell
                    // (10, 5) starts at (5 * 399 + 10) * 8 = 16040 bytes; the .bad file holds 8
                    // bytes for each of 200 baddies, 1600 in all.
                    reader.BaseStream.Position = (5 * 399 + 10) * 8;
                    Assert.Equal(5, reader.ReadInt64() & 255);
                }
                Assert.Equal(200 * 8, new FileInfo(Path.ChangeExtension(map, ".bad")).Length);

                // The cell, the baddie list and Baddie_Raw_Data are all cleared first, so the
                // values checked after L can only come from the files.
                game.Get<long[,]>("Map_Data")[10, 5] = 0;
                game.Call("Clear_ALL_Baddie_Data");
                Array.Clear(game.Get<long[]>("Baddie_Raw_Data"));
                game.Press(Keys.L);
                Assert.Equal(5, Cell(game, 10, 5) & 255);
                object restored = game.Get<Array>("Baddie_Data").GetValue(199);
                Assert.Equal(4, GameDriver.Of<int>(restored, "Image"));
                Assert.Equal(new Vector2(900, 640), GameDriver.Of<Vector2>(restored, "Coords"));

                // Grabbing the block from (0, 0) to (1, 1) and pasting it at (0, 0) must leave 17
                // in that cell's low byte.
                game.Set("Editor_GrabCoords_TL", Vector2.Zero);
                game.Set("Editor_GrabCoords_BR", Vector2.One);
                game.Call("Paste_Group_Blocks", 0, 0);
                Assert.Equal(17, Cell(game, 0, 0) & 255);

                // Level3.map is replaced by a folder of the same name so that opening it fails;
                // the editor must report this in Editor_Last_Command and not throw.
                game.Set("Editor_LevelNumber", 3);
                string level3 = Path.Combine(game.Folder, "Content", "LevelData", "Level3.map");
                File.Delete(level3);
                Directory.CreateDirectory(level3);
                game.Press(Keys.L);
                Assert.StartsWith("Load failed", game.Get<string>("Editor_Last_Command"));

                game.Press(Keys.F1);
                Assert.Equal(Running, game.Get<int>("Game_State"));
            });
        }

        [Fact]
        public void EyeCreatureBoss_StopsAtAWallIsPinnedWhileAnEyeLivesAndDiesOnceAllAreGone()
        {
            GameDriver.OnGameThread(() =>
            {
                var game = Playing();
                // Create_A_Baddie with type 20 returns the boss's slot, and its update is then
                // called directly, outside any frame; moved to (150, 600), the boss keeps X at
                // 150.
                int boss = (int)game.Call("Create_A_Baddie", 20, new Vector2(1500, 200));
                object creature = game.Get<Array>("Baddie_Data").GetValue(boss);
                game.Call("Update_Baddies_BOSS_Alien_EyeCreature", boss);
                GameDriver.SetOf(creature, "Coords", new Vector2(150, 600));
                game.Call("Update_Baddies_BOSS_Alien_EyeCreature", boss);
                Assert.Equal(150f, GameDriver.Of<Vector2>(creature, "Coords").X);

                // Below zero health while any of its eyes lives, the update puts the health back
                // to 300.
                GameDriver.SetOf(creature, "Health", -1f);
                game.Call("Update_Baddies_BOSS_Alien_EyeCreature", boss);
                Assert.Equal(300f, GameDriver.Of<float>(creature, "Health"));

                // Once all six eyes, found through the slots in BOSS_EyeCreature_EyeID_1 to _6,
                // have zero health, the next update kills the boss, clearing its image and the
                // active boss counter.
                for (int eye = 1; eye <= 6; eye++)
                    GameDriver.SetOf(game.Get<Array>("Baddie_Data").GetValue(game.Get<int>("BOSS_EyeCreature_EyeID_" + eye)), "Health", 0f);
                GameDriver.SetOf(creature, "Health", -1f);
                game.Call("Update_Baddies_BOSS_Alien_EyeCreature", boss);
                Assert.Equal(0, GameDriver.Of<int>(creature, "Image"));
                Assert.Equal(0, game.Get<int>("G_BOSS_ActiveBossCounter"));
            });
        }
    }
}
