/*
 * Wraps XACT audio, defines small data types for particles, baddies and saved games, and draws the
 * credits, end-of-level bonus, game-completed and user-setup screens. The Audio class owns one
 * engine, sound bank and wave bank. Init loads them and starts the looping cues, and Update then
 * applies the jetpack flag and services the engine. The screen methods are part of Game1 and share
 * G_Frame_Counter to drive sine pulses and bobbing prompts. Several of them also nudge and clamp
 * Player_X before drawing the background, and they rely on Print_Text, Print and Textures from the
 * rest of Game1.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Blaster
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // ************************ Audio

        private class Audio
        {
            // Player / Movement SFX - all relative to self, so no need for pan / vol.

            public const int PLAYER_FOOTSTEPS = 10;
            /// <summary>
            /// Each sound code is a fixed integer that Play compares exactly, so a new sound needs
            /// a constant here and a matching branch in Play.
            /// </summary>
            public const int PLAYER_DEATH = 20;
            public const int PLAYER_JEPPACK = 30;

            // Menu

            public const int MENU_UP = 110;
            /// <summary>
            /// Menu codes sit in the 100s, weapons in the 200s and game events in the 400s, each
            /// stepping by ten. A code with no branch in Play plays nothing.
            /// </summary>
            public const int MENU_DOWN = 120;
            public const int MENU_SELECT = 130;
            public const int MENU_BACK = 140;

            // Weapons

            public const int WEAPON_RIFLE = 210;

            // Game SFX

            public const int GAME_BEGIN = 400;
            public const int GAME_GAMEOVER = 410;
            public const int GAME_SWITCH_1 = 420;
            public const int GAME_SWITCH_2 = 430;
            public const int GAME_BEAM = 440;
            public const int GAME_COLLECT_1 = 450;
            // Baddies
            public const int BADDIE_DEATH_1 = 460;

            /// <summary>
            /// The music switch is 1 for on and 0 for off. Init and Music_SetTrack read it after
            /// starting a cue, and Music_SwapPaused flips it with 1 - x, which only alternates
            /// while it stays at 0 or 1.
            /// </summary>
            public int GameMusicOnOff = 1;

            // *** Cues

            private Microsoft.Xna.Framework.Audio.Cue GameMusic_CueID;
            /// <summary>
            /// Music and jetpack are held as Cue objects so they can be paused, resumed or stopped
            /// later, while one-shot effects in Play go through PlayCue and are not kept.
            /// </summary>
            private Microsoft.Xna.Framework.Audio.Cue G_Audio_Jetpack_CueID;

            // *** Sounds

            Microsoft.Xna.Framework.Audio.AudioEngine Audio_Engine;
            /// <summary>
            /// The sound bank and wave bank are both built against Audio_Engine, so the engine must
            /// exist first, as Init's order ensures.
            /// </summary>
            Microsoft.Xna.Framework.Audio.SoundBank Audio_SoundBank;
            Microsoft.Xna.Framework.Audio.WaveBank Audio_WaveBank;

            /// <summary>
            /// Update reads this each call and pauses or resumes the jetpack cue to match, so
            /// callers set the flag rather than touching the cue.
            /// </summary>
            public bool G_JetPack_Shouldbe_OnOff = false;

            /// <summary>
            /// Needs the three XACT files under Content\Audio, and throws from the constructors if
            /// any is missing. After it runs, both cues exist, so the later methods can use them
            /// without null checks.
            /// </summary>
            public void Init()
            {
                Audio_Engine = new Microsoft.Xna.Framework.Audio.AudioEngine("Content\\Audio\\Xact_Project.xgs");
                Audio_SoundBank = new Microsoft.Xna.Framework.Audio.SoundBank(Audio_Engine, "Content\\Audio\\Sound Bank.xsb");
                Audio_WaveBank = new Microsoft.Xna.Framework.Audio.WaveBank(Audio_Engine, "Content\\Audio\\Wave Bank.xwb");


                // ** BGM
                GameMusic_CueID = Audio_SoundBank.GetCue("Blaster_1_mono");
                // The music cue is started and then paused when the switch is off, so a later
                // Resume can continue it.
                GameMusic_CueID.Play();
                if (GameMusicOnOff == 0) GameMusic_CueID.Pause();

                // ** JetPack
                G_Audio_Jetpack_CueID = Audio_SoundBank.GetCue("Jetpack_1");
                // Play followed at once by Pause leaves the jetpack cue paused, which is the state
                // JetPack_PlayPause checks before calling Resume.
                G_Audio_Jetpack_CueID.Play();
                G_Audio_Jetpack_CueID.Pause();

                // Calling Update here applies the current jetpack flag and gives the engine its
                // first update straight away.
                Update();
            }

            public void Update()
            {
                // Is play sound
                JetPack_PlayPause(G_JetPack_Shouldbe_OnOff);

                // The XACT engine must be updated regularly for cues to keep playing and for
                // finished ones to be released, so this belongs in the per-frame loop.
                Audio_Engine.Update();
            }

            public void Play(int PlayID)
            {
                // The checks are separate ifs, not else-ifs, but because the codes are distinct at
                // most one branch matches. For example, 450 plays "Collect_1".
                if (PlayID == MENU_BACK) Audio_SoundBank.PlayCue("Menu_Backward");
                if (PlayID == MENU_UP) Audio_SoundBank.PlayCue("Menu_Backward");
                if (PlayID == MENU_DOWN) Audio_SoundBank.PlayCue("Menu_Forward");
                if (PlayID == PLAYER_FOOTSTEPS) Audio_SoundBank.PlayCue("Footsteps");
                if (PlayID == WEAPON_RIFLE) Audio_SoundBank.PlayCue("Rifle_Shoot");
                if (PlayID == GAME_BEGIN) Audio_SoundBank.PlayCue("Begin");
                if (PlayID == GAME_GAMEOVER) Audio_SoundBank.PlayCue("GameOver");
                if (PlayID == GAME_COLLECT_1) Audio_SoundBank.PlayCue("Collect_1");
                if (PlayID == GAME_SWITCH_1) Audio_SoundBank.PlayCue("Switch_1");
                if (PlayID == GAME_SWITCH_2) Audio_SoundBank.PlayCue("Switch_2");
                if (PlayID == PLAYER_DEATH) Audio_SoundBank.PlayCue("Die_1");
                if (PlayID == BADDIE_DEATH_1) Audio_SoundBank.PlayCue("Die_3");
            }

            public void Music_SwapPaused()
            {
                // With 1 the result is 0 (off), and with 0 it is 1 (on). Music_PlayPause then
                // applies the new value to the current cue.
                GameMusicOnOff = 1 - GameMusicOnOff;
                Music_PlayPause();
            }

            public void Music_SetTrack(int MusicTrack)
            {
                // Swap Track
                if (MusicTrack < 1) MusicTrack = 1;
                // Out-of-range tracks are clamped, so 0 or a negative value plays track 1, and 7
                // plays track 4.
                if (MusicTrack > 4) MusicTrack = 4;

                // The old cue is stopped immediately, so no fade-out overlaps the new track.
                if (GameMusic_CueID != null)
                    GameMusic_CueID.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.Immediate);

                // GetCue returns a fresh cue each time, so the field is replaced and the previous,
                // stopped cue is no longer referenced here.
                if (MusicTrack == 1) GameMusic_CueID = Audio_SoundBank.GetCue("Blaster_1_mono");
                if (MusicTrack == 2) GameMusic_CueID = Audio_SoundBank.GetCue("Blaster_2_mono");
                if (MusicTrack == 3) GameMusic_CueID = Audio_SoundBank.GetCue("Blaster_4_mono");
                if (MusicTrack == 4) GameMusic_CueID = Audio_SoundBank.GetCue("Blaster_1_mono");

                GameMusic_CueID.Play();
                // A new track still starts paused when music is switched off, matching Init.
                if (GameMusicOnOff == 0) GameMusic_CueID.Pause();

            }

            public void Music_PlayPause()
            {
                // Only the values 0 and 1 act; any other value leaves the cue as it is.
                if (GameMusicOnOff == 0) GameMusic_CueID.Pause();
                if (GameMusicOnOff == 1) GameMusic_CueID.Resume();
            }

            public void JetPack_PlayPause(bool Play_TrueFalse)
            {
                // It pauses or resumes only when the state differs, so calling it every frame from
                // Update with the same flag makes no repeated calls.
                if (Play_TrueFalse == false)
                {
                    if (G_Audio_Jetpack_CueID.IsPaused == false)
                    {
                        G_Audio_Jetpack_CueID.Pause();
                    }
                }
                
                if (Play_TrueFalse == true)
                {
                    if (G_Audio_Jetpack_CueID.IsPaused == true)
                    {
                        G_Audio_Jetpack_CueID.Resume();
                    }
                }
            }

        }

        //==================================  Particle Engine

        private class Class_Particles
        {
            // Effects

            public const int PARTICLE_GUN_FLASH_1 = 10;
            /// <summary>
            /// Effect codes step by ten, with the two bullet codes at 60 and 61 sharing one range.
            /// </summary>
            public const int PARTICLE_GUN_FLASH_2 = 20;
            public const int PARTICLE_GUN_SMOKE_1 = 30;
            public const int PARTICLE_GUN_SMOKE_2 = 40;
            public const int PARTICLE_JETPACK_1 = 50;
            public const int PARTICLE_BULLET_1 = 60;
            public const int PARTICLE_BULLET_2 = 61;
            public const int PARTICLE_BULLET_BADDIE_1 = 70;
            public const int PARTICLE_BADDIE_HIT_1 = 80;
            public const int PARTICLE_CRCULAR_SAW_1 = 90;
            public const int PARTICLE_FLAMETHROWER_FIRE_1 = 95;
            public const int PARTICLE_FIRE_1 = 100;
            public const int PARTICLE_FIRE_2 = 110;
            public const int PARTICLE_FIRE_3 = 120;
            public const int PARTICLE_FIRE_BUNSEN = 130;
            public const int PARTICLE_ORB_1 = 140;

            // ** XP Pickups
            public const int PARTICLE_20XP = 2020;
            /// <summary>
            /// XP pickup codes are 2000 plus the XP amount, for example 2050 for 50 XP.
            /// </summary>
            public const int PARTICLE_50XP = 2050;
            public const int PARTICLE_100XP = 2100;
            public const int PARTICLE_200XP = 2200;
            public const int PARTICLE_400XP = 2400;

            public const int PARTICLE_BADDIE_PARTS_1 = 1000;

            /// <summary>
            /// Each particle carries its own state with defaults: a single facing sign, a 64-pixel
            /// size, zero velocity and full alpha.
            /// </summary>
            public int TypeOfParticle = 0;
            public int Image = 0;
            public Vector2 Coords = new Vector2(0, 0);
            public int CountDown = 0;
            public int DirectionX = 1;
            public float Size = 64;
            public Vector2 Velocity = new Vector2(0, 0);
            public float AlphaValue = 1;

        }

        // ==================================== Baddie Data

        private class Class_Baddies
        {
            public int Image = 0;
            public Vector2 Coords = new Vector2(0, 0);
            /// <summary>
            /// A baddie starts facing -1, with walk frame 0 and health 100.
            /// </summary>
            public int Face_Direction = -1;
            public float Frame_Walk_Anim = 0;
            public float Health = 100;
        }

        // *************** MAP DATA (and TOOLBOX Baddies too)

        private class MapData
        {
        }

        // *************** EDITOR

        private class Editor
        {
        }

        //============================ UI Code - buttons and lists

        private class UI
        {
        }
        //=============================================== Save / Load Game Serializer

        public struct SaveGameData
        {
            /// <summary>
            /// A plain value type whose public fields are all copied on assignment; the player
            /// fields hold score, health, shield, lives, fuel, position, respawn point and facing.
            /// </summary>
            public string PlayerName;
            public Vector2 AvatarPosition;
            public int Level;
            public int Score;

            public int Player_Score;
            public float Player_Health;
            public float Player_Shield;
            public int Player_Lives;
            public float Player_Fuel;
            public float Player_X;
            public float Player_Y;
            public float Player_Respawn_X;
            public float Player_Respawn_Y;
            public int Player_Direction_X;
        }

        private void Draw_GAME_STATE_MENU_CREDITS()
        {
            // 3·sin truncates to -3..3 and the added 3 gives 0..6. At frame 180 the angle is 90°,
            // so the background clears to (6, 6, 12), a very dark blue.
            int Temp_Colour_Normal = (int)((double)3.0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 2)));
            Temp_Colour_Normal = Temp_Colour_Normal + 3;
            GraphicsDevice.Clear(new Color(Temp_Colour_Normal, Temp_Colour_Normal, Temp_Colour_Normal * 2));

            int Sin_Value_Medium = (int)(10 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 5)));

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.End();

            // Player_X swings by up to ±10 each frame and is clamped to 0..12800 (400 × 32) before
            // Draw_Background is called.
            Player_X = Player_X + Sin_Value_Medium;
            if (Player_X < 0) Player_X = 0;
            if (Player_X > (400 * 32)) Player_X = (400 * 32);
            Draw_Background();

            Print_Text(100, 120, "N O V A W O R K S", Color.LawnGreen, .8f, 1, 1);

            int Flash_Text_Small = (int)((double)5.0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 10)));
            Flash_Text_Small = Flash_Text_Small + 5;
            // Because the offset ends at zero, the name lines draw at a fixed scale of .4f and the
            // role lines at .3f.
            Flash_Text_Small = 0;
            Color Flash_Color1 = Color.GreenYellow;
            Color Flash_Color2 = Flash_Color1 * .75f;


            Print_Text(440, 300, "PROGRAMMING AND SOUND", Flash_Color2, .3f, 1, 0);
            Print_Text(400, 360, "- ALEX MORGAN -", Flash_Color1, .4f + Flash_Text_Small / 700f, 1, 1);
            Print_Text(450, 490, "GRAPHICS AND MUSIC", Flash_Color2, .3f, 1, 0);
            Print_Text(400, 550, "- JORDAN REED -", Flash_Color1, .4f + Flash_Text_Small / 700f, 1, 1);

            // Continue

            int Temp_Continue_X = (int)((double)0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 2)));
            // The horizontal factor is 0, so the prompt only bobs vertically, by up to 20 pixels
            // around y = 538.
            int Temp_Continue_Y = (int)((double)20 * Math.Cos(MathHelper.ToRadians(G_Frame_Counter * 2)));
            Print_Text(1072 + Temp_Continue_X, 538 + Temp_Continue_Y, "a", Color.White, .85f, 0, 0);
        }
        /// <summary>
        /// Picks sheet 108 or 109 by the flag and draws one 256×256 frame centred on the screen.
        /// </summary>
        private void Draw_Sun_Anim(bool AliveorDead)
        {
            int TextureIndexID = 108; // Still Alive

            if (AliveorDead == false)
                TextureIndexID = 109; // Dead

            int Img_W_H = 256;
            int Pos_X = SCREEN_WIDTH_ACTUAL / 2 - Img_W_H / 2;
            int Pos_Y = SCREEN_HEIGHT_ACTUAL / 2 - Img_W_H / 2;
            // Each frame is held for 8 ticks and 16 frames loop over a 4×4 grid. At tick 88 the
            // frame is 11, so the column is 3 and the row is 2, giving source (768, 512).
            int AnimFrame = (G_Frame_Counter / 8) % 16;
            int Pos_Img_X = (AnimFrame % 4) * 256;
            int Pos_Img_Y = (AnimFrame / 4) * 256;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(Textures[TextureIndexID], new Rectangle(
            Pos_X,
            Pos_Y,
            Img_W_H, Img_W_H),
            new Rectangle(
            Pos_Img_X,
            Pos_Img_Y,
            256, 256), Color.White);

            spriteBatch.End();
        }
        private void Draw_Sun_Still_Alive_Screen()
        {

            // The texture 20 pass is drawn first, the sun in the middle, and the texture 107 pass
            // last, so the later draws cover the earlier ones.
            Draw_Screen_FX1(20, 0.0f);
            Draw_Sun_Anim(true);
            Draw_Screen_FX1(107, 0.0f);

        }


        private void Draw_GAME_STATE_GAME_ENDOFLEVEL_BONUS()
        {
            int Temp_Colour_Normal = (int)((double)3.0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 2)));
            Temp_Colour_Normal = Temp_Colour_Normal + 3;
            GraphicsDevice.Clear(new Color(Temp_Colour_Normal, Temp_Colour_Normal, Temp_Colour_Normal * 2));

            int Sin_Value_Medium = (int)(10 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 5)));

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.End();

            Player_X = Player_X + Sin_Value_Medium;
            if (Player_X < 0) Player_X = 0;
            if (Player_X > (400 * 32)) Player_X = (400 * 32);
            Draw_Background();
            // Same pulsing clear and Player_X sway as the credits screen, with map layers 0 and 1
            // drawn over the background.
            Draw_Map_Layer_0and1(1);

            Print_Text(180, 120, "LEVEL " + G_GameLevel + " COMPLETED", Color.GreenYellow, .8f, 1, 1);

            int Flash_Text_Small = (int)((double)5.0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 10)));
            Flash_Text_Small = Flash_Text_Small + 5;
            Flash_Text_Small = 0;
            Color Flash_Color1 = Color.GreenYellow;
            Color Flash_Color2 = Flash_Color1 * .75f;

            Print_Text(450, 310, "CRYSTALS- 20 PER LIFE", Flash_Color2, .2f, 1, 0);
            Print_Text(450, 350, " " + G_Total_Pickups_Crystals + " / " + G_Total_Pickups_Crystals_StartAmount, Flash_Color1, .3f + Flash_Text_Small / 700f, 1, 1);
            Print_Text(450, 410, "DNA- 4 PER LIFE", Flash_Color2, .2f, 1, 0);
            Print_Text(450, 450, " " + G_Total_Pickups_DNA + " / " + G_Total_Pickups_DNA_StartAmount, Flash_Color1, .3f + Flash_Text_Small / 700f, 1, 1);
            Print_Text(450, 510, "BONUS LIVES", Flash_Color2, .2f, 1, 0);
            // Integer division drops remainders. With 45 crystals and 9 DNA the bonus is 45/20 +
            // 9/4 = 2 + 2 = 4. The value is only displayed here; Player_Lives is printed as it
            // stands.
            Print_Text(450, 550, "+ " + (G_Total_Pickups_Crystals / 20 + G_Total_Pickups_DNA / 4), Flash_Color1, .3f + Flash_Text_Small / 700f, 1, 1);
            Print_Text(450, 620, "TOTAL LIVES: " + Player_Lives, Flash_Color1, .4f + Flash_Text_Small / 700f, 1, 1);

            // Continue

            int Temp_Continue_X = (int)((double)0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 2)));
            int Temp_Continue_Y = (int)((double)20 * Math.Cos(MathHelper.ToRadians(G_Frame_Counter * 2)));
            Print_Text(1072 + Temp_Continue_X, 538 + Temp_Continue_Y, "a", Color.White, .85f, 0, 0);
        }

        void Draw_GAME_STATE_GAME_COMPLETED()
        {
            int Temp_Colour_Normal = (int)((double)3.0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 2)));
            Temp_Colour_Normal = Temp_Colour_Normal + 3;
            GraphicsDevice.Clear(new Color(Temp_Colour_Normal, Temp_Colour_Normal, Temp_Colour_Normal * 2));

            int Sin_Value_Medium = (int)(10 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 5)));

           
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.End();

            Player_X = Player_X + Sin_Value_Medium;
            if (Player_X < 0) Player_X = 0;
            if (Player_X > (400 * 32)) Player_X = (400 * 32);

            // The texture 107 backdrop is drawn before the scrolling text, so the text appears on
            // top.
            Draw_TextureToScreen(107);

            for (int i = 0; i < G_GameComplete_Text.Length; i++)
            {
                // Line i starts i * 150 pixels below the bottom edge, and
                // the whole block moves up as the scroll position falls. A null entry prints as an
                // empty line instead of being passed on as null.
                Print_Text(140, SCREEN_HEIGHT_ACTUAL + (i * 150) + (int)G_GameComplete_ScrollingText_Ypos, G_GameComplete_Text[i] ?? "", Color.GreenYellow, .6f, 1, 1);

            };

            // The scroll moves up one pixel per draw and stops once it reaches -5950. Line i sits
            // at SCREEN_HEIGHT_ACTUAL + 150·i - 5950 at the end.
            if ((G_GameComplete_ScrollingText_Ypos > -5950)) G_GameComplete_ScrollingText_Ypos = G_GameComplete_ScrollingText_Ypos - 1;

            
            int Flash_Text_Small = (int)((double)5.0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 10)));
            Flash_Text_Small = Flash_Text_Small + 5;
            Flash_Text_Small = 0;
            Color Flash_Color1 = Color.GreenYellow;
            Color Flash_Color2 = Flash_Color1 * .75f;

            // Continue

            int Temp_Continue_X = (int)((double)0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 2)));
            int Temp_Continue_Y = (int)((double)20 * Math.Cos(MathHelper.ToRadians(G_Frame_Counter * 2)));
            // The same bobbing prompt as the other screens, but it prints "b" instead of "a".
            Print_Text(1072 + Temp_Continue_X, 538 + Temp_Continue_Y, "b", Color.White, .85f, 0, 0);
        }
        private void Draw_GAME_STATE_MENU_USERSETUP()
        {
            // Currently this only forwards to the weapon-selection view.
            Draw_GAME_STATE_MENU_USERSETUP_SelectWeapon();
        }

        void Draw_GAME_STATE_MENU_USERSETUP_SelectWeapon()
        {
            // Six menu rows are laid out 73 pixels apart from y = 149 on the right-hand side.
            int Text_Lines = 6;
            Color[] Text_colors = new Color[Text_Lines];

            GraphicsDevice.Clear(Color.SlateGray);
            
            
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(Textures[103], new Rectangle(0,0,SCREEN_WIDTH_ACTUAL,SCREEN_HEIGHT_ACTUAL ), Color.White);
            //  Draws GUI for selecting weapon.
            spriteBatch.Draw(Textures[104], new Rectangle(122, 240, 512, 196), new Rectangle((G_UserSetup_SelectWeapon-1) % 2 *512, 450+(((G_UserSetup_SelectWeapon-1)/2*(196))), 512, 196), Color.White); // selected weapon

            for (int i = 0; i < Text_Lines; i++)
            {
                Text_colors[i] = Color.White;

                // G_UserSetup_SelectItem is 1-based here, so item 1 highlights row 0. Highlight
                // boxes are drawn before the labels so the labels appear over them.
                if (i + 1 == G_UserSetup_SelectItem)
                {
                    spriteBatch.Draw(Textures[104], new Rectangle(787, 149 + i * 73, 275, 42), new Rectangle(0, 0, 10, 10), Color.White);
                    spriteBatch.Draw(Textures[104], new Rectangle(787 + 309, 149 + i * 73, 133 , 40), new Rectangle(0, 0, 10, 10), Color.White); // Upgrade
                }

                // Labels come from four 256-pixel columns with rows 56 pixels apart. Row 5 reads
                // from (256, 260).
                spriteBatch.Draw(Textures[104], new Rectangle(787, 149 + i * 73, 275,  42), new Rectangle((i%4)*256, 204 + (i/4)*56,250,44 ), Color.White);
                spriteBatch.Draw(Textures[104], new Rectangle(787 + 302, 149 + i * 73, 60, 22), new Rectangle(0, 330, 120, 44), Color.White);
            }

            spriteBatch.End();


            Print(300, 580, "XP:" + Player_Total_XP, Color.Red);
            // While upgrade mode is 1, the selected item's label tile is redrawn enlarged to
            // 550×84 over the weapon panel in its own sprite batch.
            if (G_UserSetup_SelectUpgrade == 1)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(Textures[104], new Rectangle(145, 240  , 550, 84), new Rectangle((G_UserSetup_SelectItem - 1) % 4 * 256, 204 + (((G_UserSetup_SelectItem - 1) / 4 * (56))), 250, 44), Color.White); // Weapon upgrade GUI
                spriteBatch.End();

                Print(155, 400, "Press X to Confirm", Color.Blue);

            }

        }

        void Draw_GAME_STATE_MENU_USERSETUP_WeaponUpgrade()
        {

            int Text_Lines = 15;
            Color[] Text_colors = new Color[Text_Lines];

            for (int i = 0; i < Text_Lines; i++)
            {


                Text_colors[i] = Color.DarkRed;

                // Unlike the selection screen, this compares i directly, treating
                // G_UserSetup_SelectItem as zero-based. Only entries 1 to 5 are printed, so item 0
                // highlights no visible line.
                if (i == G_UserSetup_SelectItem)
                {
                    Text_colors[i] = Color.Blue;
                }
            }


            GraphicsDevice.Clear(Color.SlateGray);

            
            Print(340 + 100, 50, "User Interface Screen", Color.Red);

            Print(100, 300, "200xp: +25% Fire", Text_colors[1]);
            Print(100, 340, "500xp: +25% Ammo", Text_colors[2]);
            Print(100, 380, "1000xp: +50% Fire", Text_colors[3]);
            Print(100, 420, "1000xp: +50% Fire", Text_colors[4]);
            Print(100, 460, "2000xp: +50% Fire", Text_colors[5]);
            Print(580 , 250, "(A) Upgrade This Weapon?", Color.GreenYellow);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            // Copies a 475×200 region from the same texture 103 used as the full-screen backdrop
            // on the selection screen and draws it at (600, 340).
            spriteBatch.Draw(Textures[103], new Rectangle(600, 340, 475, 200), new Rectangle(340, 20, 475, 200), Color.White); // Weapon upgrade GUI
            spriteBatch.End();
            
            Print(580, 550, "(RT) To Continue", Color.Red);

        }
    }
}
