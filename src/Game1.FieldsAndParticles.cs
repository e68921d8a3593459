/*
 * Holds the game's shared state as fields of the partial Game1 class and runs a fixed-size
 * particle pool stored in Particle_Data. Update_Particles walks every slot once per call. It ages
 * each live particle, moves it by its velocity and applies per-type motion, fading and collision
 * tests, which free a slot by setting its Image to 0. Draw_Particles renders every slot whose
 * Image is positive in a single sprite batch, turning world coordinates into screen coordinates
 * through G_Map_Draw_Start_X/Y. The constructor sets up the graphics device manager and window
 * size, and Initialize builds storage, audio, map, baddie and particle data before calling the
 * base initialization.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO.Compression;
using System.Xml.Serialization;

namespace Blaster
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private int Editor_Block_Layer = 1;
        private int Editor_Block_Image = 1;
        private int Editor_Sticky_Key_Counter = 0;
        private Vector2 Editor_SxSyCoords = new Vector2(0f, 0f);
        private int Editor_Sw_Value = 1;
        private int Editor_NG_Value = 0;
        private int Editor_GrabCoords_Active = 0;
        private int Editor_GrabCoords_ClickCounter = 0;
        private Vector2 Editor_GrabCoords_TL = new Vector2(0f, 0f);
        private Vector2 Editor_GrabCoords_BR = new Vector2(0f, 0f);
        private string Editor_Last_Command = "Welcome to the editor!";
        /// <summary>
        /// Recomputed from zero by each Update_Particles call. It counts slots still live after
        /// that frame's aging, including ones a collision frees later in the same pass.
        /// </summary>
        private int G_Particle_Count = 0;
        private bool G_XBOX_MODE = false;
        private bool G_GAMETESTINGMODE = false;
        private int G_Frame_Counter = 0;
        /// <summary>
        /// Shared generator. Update_Particles also builds its own local Random on each call and
        /// uses this one only for the baddie-hit image flicker.
        /// </summary>
        private System.Random G_Random = new System.Random();
        private float G_Gravity_Value = 2f;
        private int G_Menu_SelectedOption = 1;
        private int G_GameLevel = 1;
        private int G_GraphicsSet_InUse = 0;
        private int G_BOSS_ActiveBossCounter = 0;
        /// <summary>
        /// Starts on the splash screen. Initialize switches it to the main menu whenever
        /// G_XBOX_MODE is false, so only Xbox mode keeps the splash state at startup.
        /// </summary>
        private int Game_State = GAME_STATE_SPLASH_SCREEN;
        private int Game_State_Previous = GAME_STATE_SPLASH_SCREEN;
        private int GameStarting_Countdown = 0;
        /// <summary>
        /// World-space offset of the visible map area. Draw_Particles subtracts it from particle
        /// coordinates to get screen positions, and the orb target adds it to a fixed screen point.
        /// </summary>
        private int G_Map_Draw_Start_X = 0;
        private int G_Map_Draw_Start_Y = 0;
        private PlayerIndex Player_Controller_Index = PlayerIndex.One;
        private Vector2 Player_Velocity = new Vector2(0f, 0f);
        private Vector2 Player_Accel = new Vector2(0f, 0f);
        private Vector2 Player_DeAccel = new Vector2(0f, 0f);
        private int Player_Total_XP = 0;
        private float Player_Jump_Counter = 0f;
        private int Player_Score = 0;
        private int Player_Score_Gained = 0;
        private float Player_Health = 100f;
        private float Player_Shield = 0f;
        private int Player_Lives = 6;
        private int Player_Death_Anim = -1;
        private int Player_EndOfLevel_Anim = -1;
        private int Player_OnGround = 0;
        private int Player_UsingJetpack = 0;
        private float Player_Fuel = 0f;
        private float Player_Fuel_Decrease = 0.002f;
        private float Player_X = 640f;
        private float Player_Y = 360f;
        private float Player_Respawn_X = 0f;
        private float Player_Respawn_Y = 0f;
        private int Player_Direction_X = 1;
        private float Player_Previous_X = 640f;
        private float Player_Previous_Y = 360f;
        private float Player_Anim_Walk_Frame = 0f;
        private float Player_Anim_Walk_Speed = 0.75f;
        private float Player_Gun_Angle = 0f;
        private int Player_Weapon_Primary = 1;
        private float Player_Weapon_Heat = 0f;
        private int Player_Weapon_BulletType = 1;
        private float Player_Weapon_Ammo_Rifle = 100f;
        private MouseState Mouse_Current = new MouseState();
        private KeyboardState Keys_Current = new KeyboardState();
        private int G_GameCheat_Counter = 0;
        private int G_Endoflevl_Bonus_Flag = 0;
        private int Editor_Wait_Countdown = 0;
        private float G_Rumble_PowerOnOff = 1f;
        private int G_Rumble_FrameCountDown = 0;
        private float G_Rumble_Low_Freq_Value = 0f;
        private float G_Rumble_High_Freq_Value = 0f;
        private int Editor_LevelNumber = 0;
        private int G_IntroAnim_Counter = 0;
        private string G_IntroAnim_Text = "";
        private float HeartMonitorFrame = 0f;
        private float HeartBeatFrame = 0f;
        private int G_Player_OnGround_Timer = 0;
        public string G_Storage_XBL_UserID = "Guest";
        private bool G_Storage_XBL_UserID_Flag_Guest = false;
        private int G_StorageMode = -1;
        private string G_Storage_Text = "";
        private StorageDevice G_Storage_Selected_Device = null;
        private int G_Baddies_Count = 0;
        private int BOSS_RobotTracks_Flag = 0;
        private int BOSS_RobotTracks_RobotID = 0;
        private int BOSS_EyeCreature_Flag = 0;
        private int BOSS_EyeCreature_EyeID_1 = 0;
        private int BOSS_EyeCreature_EyeID_2 = 0;
        private int BOSS_EyeCreature_EyeID_3 = 0;
        private int BOSS_EyeCreature_EyeID_4 = 0;
        private int BOSS_EyeCreature_EyeID_5 = 0;
        private int BOSS_EyeCreature_EyeID_6 = 0;
        private int BOSS_MouthBoss_StatusFlag = 0;
        private int BOSS_MouthBoss_Counter = 0;
        private int BOSS_BigFlyBoss_StatusFlag = 0;
        private int BOSS_BigFlyBoss_Counter = 0;
        private int G_Total_Pickups_Crystals_StartAmount = 0;
        private int G_Total_Pickups_DNA_StartAmount = 0;
        private int G_Total_Pickups_Crystals = 0;
        private int G_Total_Pickups_DNA = 0;
        private int G_Splash_Screen_Counter = 0;
        private float G_GameComplete_ScrollingText_Ypos = 0f;
        /// <summary>
        /// Ordered lines of the game-complete text. The empty strings are kept as entries with no
        /// text.
        /// </summary>
        private string[] G_GameComplete_Text = new string[]
    {
        "GAME COMPLETE", "", "", "PROGRAMMING + AUDIO", "ALEX EXAMPLE", "", "", "GRAPHICS + MUSIC", "SAM EXAMPLE", "",
        "", "", "", "WWW-STUDIO-EXAMPLE", "", "", "", "THANKS TO THE WIVES", "PAT + ROBIN", "",
        "MANY THANKS TO", "VOICE ARTISTS:", "KIM,", "LEE,", "DANA,", "JORDAN", "", "", "THANKS FOR PLAYING",
        "B L A S T E R", "", "", "", "WHY NOT TRY OUR", "OTHER GAMES ON", "", "XBOX INDIE GAMES", "ADVENTURES OF SID",
        "RETRO ONE - PART 1,2,3", "", "", "", "", "", ""
    };
        private int G_UserSetup_SelectItem = 1;
        private int G_UserSetup_SelectWeapon = 1;
        private int G_UserSetup_SelectUpgrade = 0;
        /// <summary>
        /// Advances every particle slot by one frame. Only slots with a non-zero Image and a
        /// positive CountDown are touched. CountDown drops by one, and a slot that reaches 0 is
        /// freed at once without moving. Otherwise the particle moves by its current Velocity and
        /// then gets type-specific changes. Velocity changes made here take effect on the next
        /// call, because the move happens first.
        /// </summary>
        private void Update_Particles()
        {
            // The jitter terms below divide the int from Next(-100, 100), which ranges from -100
            // to 99. Where the divisor is an integer this is integer division: /45 gives -2 to 2,
            // /25 gives -4 to 3 and /30 gives -3 to 3 whole pixels.
            Random random = new Random();
            G_Particle_Count = 0;
            for (int index = 0; index < PARTICLE_MAX_DATA; ++index)
            {
                if (Particle_Data[index].Image != 0 && Particle_Data[index].CountDown > 0)
                {
                    --Particle_Data[index].CountDown;
                    // Expiry frees the slot by zeroing Image, which both this loop and
                    // Draw_Particles treat as empty.
                    if (Particle_Data[index].CountDown <= 0)
                    {
                        Particle_Data[index].Image = 0;
                    }
                    else
                    {
                        ++G_Particle_Count;
                        // Every live type is moved here first. The blocks below add extra offsets
                        // on top of this move or change the velocity for later frames.
                        Particle_Data[index].Coords = Particle_Data[index].Coords + Particle_Data[index].Velocity;
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_GUN_SMOKE_1)
                        {
                            // Smoke drifts against DirectionX by 0.65 px plus jitter, rises 1.7 px
                            // per frame and grows 2.2 % per frame. Alpha falls 10 % per frame, to
                            // about 0.35 of its start after 10 frames.
                            Particle_Data[index].Coords.X = Particle_Data[index].Coords.X - (Particle_Data[index].DirectionX * 0.65f + random.Next(-100, 100) / 45);
                            Particle_Data[index].Coords.Y = Particle_Data[index].Coords.Y - 1.7f;
                            Particle_Data[index].Size *= 1.022f;
                            if (Particle_Data[index].Size < 1.0f)
                                Particle_Data[index].Size = 1f;
                            Particle_Data[index].AlphaValue *= 0.9f;
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_JETPACK_1)
                        {
                            // In its last 19 frames the jetpack puff switches to image 1. From
                            // then on it gains 0.4 upward speed per frame and shrinks, where
                            // before it grew 6.5 % per frame.
                            if (Particle_Data[index].CountDown < 20)
                                Particle_Data[index].Image = 1;
                            Particle_Data[index].Coords.X = Particle_Data[index].Coords.X - (Particle_Data[index].DirectionX * 0.6f + random.Next(-100, 100) / 25);
                            if (Particle_Data[index].Image == 1)
                            {
                                Particle_Data[index].Velocity.Y = Particle_Data[index].Velocity.Y - 0.4f;
                                Particle_Data[index].Size *= 0.98808f;
                            }
                            else
                                Particle_Data[index].Size *= 1.065f;
                            if (Particle_Data[index].Size < 1.0f)
                                Particle_Data[index].Size = 1f;
                            Particle_Data[index].AlphaValue *= 0.9f;
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_FLAMETHROWER_FIRE_1)
                        {
                            // Flame jitters vertically by -2 to about +2 px per frame, using float
                            // division here, and sinks 0.07 px. It grows 11 % per frame up to a
                            // cap of 96.
                            Particle_Data[index].Coords.Y = Particle_Data[index].Coords.Y + random.Next(-100, 100) / 50f;
                            Particle_Data[index].Coords.Y = Particle_Data[index].Coords.Y + 0.07f;
                            Particle_Data[index].Size *= 1.11f;
                            if (Particle_Data[index].Size > 96.0f)
                                Particle_Data[index].Size = 96f;
                            Particle_Data[index].AlphaValue *= 0.95f;
                            // At exactly CountDown 9 the flame receives one random vertical
                            // velocity kick, which bends its path for the rest of its life.
                            if (Particle_Data[index].CountDown == 9)
                                Particle_Data[index].Velocity.Y = Particle_Data[index].Velocity.Y + random.Next(-100, 100) / 50f;
                            if (Particle_Data[index].CountDown < 5)
                            {
                                Particle_Data[index].Image = 1;
                            }
                            // Flame is removed on touching map or a baddie. Both tests run, so a
                            // hit on either ends it.
                            if (Check_Map_Collision(Particle_Data[index].Coords) != 0)
                            {
                                Particle_Data[index].Image = 0;
                            }
                            if (Check_Baddie_Collision(Particle_Data[index].Coords, 64f, 4f) != -1)
                            {
                                Particle_Data[index].Image = 0;
                            }
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_BADDIE_HIT_1)
                        {
                            // Image is re-rolled every frame to 3 or 4, because Next(0, 2) returns
                            // 0 or 1, so the hit flash flickers between the two cells.
                            Particle_Data[index].Image = 3 + G_Random.Next(0, 2);
                            Particle_Data[index].Coords.X = Particle_Data[index].Coords.X - (Particle_Data[index].DirectionX * 0.65f + random.Next(-100, 100) / 45);
                            Particle_Data[index].Coords.Y = Particle_Data[index].Coords.Y - 0f;
                            Particle_Data[index].Size *= 1.062f;
                            if (Particle_Data[index].Size < 1.0f)
                                Particle_Data[index].Size = 1f;
                            Particle_Data[index].AlphaValue *= 0.9f;
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_BULLET_1)
                        {
                            // Player bullet is removed on a baddie test result other than -1 or on
                            // a non-zero map collision result.
                            if (Check_Baddie_Collision(Particle_Data[index].Coords, 64f, 10f) != -1)
                            {
                                Particle_Data[index].Image = 0;
                            }
                            if (Check_Map_Collision(Particle_Data[index].Coords) != 0)
                            {
                                Particle_Data[index].Image = 0;
                            }
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_BULLET_BADDIE_1)
                        {
                            // Baddie bullet is removed on a player test result other than -1 or on
                            // a non-zero map collision result.
                            if (Check_Player_Collision(Particle_Data[index].Coords, 60f, 5f) != -1)
                            {
                                Particle_Data[index].Image = 0;
                            }
                            if (Check_Map_Collision(Particle_Data[index].Coords) != 0)
                            {
                                Particle_Data[index].Image = 0;
                            }
                        }
                        // The saw is removed only by a baddie hit, and no map test is made for it.
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_CRCULAR_SAW_1 && Check_Baddie_Collision(Particle_Data[index].Coords, 64f, 30f) != -1)
                        {
                            Particle_Data[index].Image = 0;
                        }
                        // Parts gain 0.3 downward speed per frame, so they fall faster each frame.
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_BADDIE_PARTS_1)
                            Particle_Data[index].Velocity.Y = Particle_Data[index].Velocity.Y + 0.3f;
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_FIRE_1)
                        {
                            // Fire falls twice over: 1.75 px is added to Y directly and Y velocity
                            // grows 0.6 per frame. After 10 frames that velocity has risen by 6.
                            // It switches to image 1 when CountDown drops below 40.
                            if (Particle_Data[index].CountDown < 40)
                                Particle_Data[index].Image = 1;
                            Particle_Data[index].Coords.X = Particle_Data[index].Coords.X - random.Next(-100, 100) / 30;
                            Particle_Data[index].Coords.Y = Particle_Data[index].Coords.Y + 1.75f;
                            Particle_Data[index].Velocity.Y = Particle_Data[index].Velocity.Y + 0.6f;
                            Particle_Data[index].Size *= 0.99808f;
                            if (Particle_Data[index].Size < 1.0f)
                                Particle_Data[index].Size = 1f;
                            Particle_Data[index].AlphaValue *= 0.9f;
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_FIRE_2)
                        {
                            // Same motion, size and fade rules as the previous fire type.
                            if (Particle_Data[index].CountDown < 40)
                                Particle_Data[index].Image = 1;
                            Particle_Data[index].Coords.X = Particle_Data[index].Coords.X - random.Next(-100, 100) / 30;
                            Particle_Data[index].Coords.Y = Particle_Data[index].Coords.Y + 1.75f;
                            Particle_Data[index].Velocity.Y = Particle_Data[index].Velocity.Y + 0.6f;
                            Particle_Data[index].Size *= 0.99808f;
                            if (Particle_Data[index].Size < 1.0f)
                                Particle_Data[index].Size = 1f;
                            Particle_Data[index].AlphaValue *= 0.9f;
                            if (Particle_Data[index].AlphaValue > 0.5f && Check_Baddie_Collision(Particle_Data[index].Coords, 64f, 10f) != -1)
                            {
                            }
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_FIRE_3)
                        {
                            // Before switching to image 1 at CountDown below 40, this fire falls
                            // faster and grows about 9.6 % per frame. After the switch it brakes X
                            // by 5 % per frame, gains 0.4 upward speed per frame and shrinks.
                            if (Particle_Data[index].CountDown < 40)
                                Particle_Data[index].Image = 1;
                            Particle_Data[index].Coords.X = Particle_Data[index].Coords.X - random.Next(-100, 100) / 30;
                            Particle_Data[index].Coords.Y = Particle_Data[index].Coords.Y + 1.75f;
                            if (Particle_Data[index].Image != 1)
                            {
                                Particle_Data[index].Velocity.Y = Particle_Data[index].Velocity.Y + 0.6f;
                                Particle_Data[index].Size *= 1.095808f;
                            }
                            else
                            {
                                Particle_Data[index].Velocity.X = Particle_Data[index].Velocity.X * 0.95f;
                                Particle_Data[index].Velocity.Y = Particle_Data[index].Velocity.Y - 0.4f;
                                Particle_Data[index].Size *= 0.98808f;
                            }
                            if (Particle_Data[index].Size < 1.0f)
                                Particle_Data[index].Size = 1f;
                            Particle_Data[index].AlphaValue *= 0.9f;
                            // Only the image-1 phase is removed on touching the player.
                            if (Particle_Data[index].Image == 1 && Check_Player_Collision(Particle_Data[index].Coords, 48f, 1f) != -1)
                            {
                                Particle_Data[index].Image = 0;
                            }
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_FIRE_BUNSEN)
                        {
                            // Bunsen flame shrinks 3.6 % per frame but never below 18, so a
                            // size-36 flame reaches the floor after about 19 frames.
                            if (Particle_Data[index].CountDown < 5)
                                Particle_Data[index].Image = 1;
                            Particle_Data[index].Size *= 0.964f;
                            if (Particle_Data[index].Size < 18.0f)
                                Particle_Data[index].Size = 18f;
                            Particle_Data[index].AlphaValue *= 0.95f;
                            if (Particle_Data[index].Size > 36.0f && Check_Player_Collision(Particle_Data[index].Coords, 48f, 20f) != -1)
                            {
                            }
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_BULLET_2)
                        {
                            // Grenade shell falls with 0.3 gravity per frame and leaves a trail
                            // particle at its position every frame it is alive.
                            Particle_Data[index].Velocity.Y = Particle_Data[index].Velocity.Y + 0.3f;
                            Create_A_Particle_GrenadeLauncher_Bullet_Trail(Particle_Data[index].Coords);
                            // On hitting the map the shell is freed and a fireball is spawned at
                            // the impact point.
                            if (Check_Map_Collision(Particle_Data[index].Coords) != 0)
                            {
                                Particle_Data[index].Image = 0;
                                Create_A_Particle_FireBall_2(Particle_Data[index].Coords);
                            }
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_ORB_1)
                        {
                            // The orb homes on the fixed screen point (170, 635), turned into
                            // world space by adding the map draw offset. Each frame its velocity
                            // is 3 % of the remaining gap, so from 200 px away it next moves 6 px,
                            // and the approach slows as it closes in.
                            Vector2 Difference = new Vector2(170 + G_Map_Draw_Start_X, 635 + G_Map_Draw_Start_Y) - Particle_Data[index].Coords;
                            Particle_Data[index].Velocity = Difference * 0.03f;
                            Particle_Data[index].Size *= 0.985f;
                            if (Particle_Data[index].Size < 1.0f)
                                Particle_Data[index].Size = 1f;
                            // Orb fades only in its last 29 frames.
                            if (Particle_Data[index].CountDown < 30)
                            {
                                Particle_Data[index].AlphaValue *= 0.95f;
                            }
                        }
                        // Types 2000 to 2999 rise with an upward speed tied to remaining life. At
                        // CountDown 100 the speed is 1.0 and the particle grows 2 % per frame. At
                        // CountDown 70 and below the speed drops to CountDown/200, which is 0.35
                        // at 70.
                        if (Particle_Data[index].TypeOfParticle >= 2000 && Particle_Data[index].TypeOfParticle <= 2999)
                        {
                            if (Particle_Data[index].CountDown <= 70)
                            {
                                Particle_Data[index].Velocity.Y = -Particle_Data[index].CountDown / 200f;
                            }
                            else
                            {
                                Particle_Data[index].Velocity.Y = -Particle_Data[index].CountDown / 100f;
                                Particle_Data[index].Size *= 1.02f;
                            }
                            Particle_Data[index].AlphaValue *= 0.96f;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws every slot with a positive Image in one deferred, alpha-blended sprite batch. By
        /// default it takes 64x64 cells from texture 15, with cells laid out 16 per row. Some types
        /// override the texture, cell and rotation.
        /// </summary>
        private void Draw_Particles()
        {
            int TextureID = 0;
            int Cell = 0;
            float rotation = 0f;
            SpriteEffects effects = SpriteEffects.None;
            int Screen_X = 0;
            int Screen_Y = 0;
            int sourceX = 0;
            int sourceY = 0;
            int sourceWidth = 0;
            int sourceHeight = 0;
            int width = 0;
            int height = 0;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
            for (int index = 0; index < PARTICLE_MAX_DATA; ++index)
            {
                if (Particle_Data[index].Image > 0)
                {
                    // Particles with DirectionX of 0 or less are mirrored horizontally.
                    if (Particle_Data[index].DirectionX > 0)
                        effects = SpriteEffects.None;
                    else
                        effects = SpriteEffects.FlipHorizontally;
                    TextureID = 15;
                    // Image is 1-based, so Image 20 is cell 19, read from sourceX 19 % 16 * 64 =
                    // 192 and sourceY 19 / 16 * 64 = 64.
                    Cell = Particle_Data[index].Image - 1;
                    rotation = 0f;
                    sourceX = Cell % 16 * 64;
                    sourceY = Cell / 16 * 64;
                    sourceWidth = 64;
                    sourceHeight = 64;
                    // Size is the on-screen edge length of a square, truncated to int.
                    width = (int)Particle_Data[index].Size;
                    height = width;
                    if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_BADDIE_PARTS_1)
                    {
                        // Parts use cell 170 of texture 70, at source (640, 640). They spin by
                        // CountDown/4 radians, so the angle changes a quarter radian per frame.
                        TextureID = 70;
                        Cell = 170;
                        rotation = Particle_Data[index].CountDown / 4f;
                        sourceX = Cell % 16 * 64;
                        sourceY = Cell / 16 * 64;
                    }
                    if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_ORB_1)
                    {
                        TextureID = 15;
                        Cell = 20;
                        rotation = Particle_Data[index].CountDown / 4f;
                        // Type 140 uses the fixed cell at (128, 0) on texture 15. The Cell value
                        // set here is not used again.
                        sourceX = 128;
                        sourceY = 0;
                        sourceWidth = 64;
                        sourceHeight = 64;
                    }
                    // These types draw from texture 104 with explicit source rectangles. The
                    // default is 84x46 at (730, 325), and the checks below replace the position or
                    // width per type.
                    if (Particle_Data[index].TypeOfParticle >= 2000 && Particle_Data[index].TypeOfParticle <= 2999)
                    {
                        TextureID = 104;
                        Cell = 0;
                        rotation = 0f;
                        sourceX = 730;
                        sourceY = 325;
                        sourceWidth = 84;
                        sourceHeight = 46;
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_20XP)
                        {
                            sourceX = 255;
                            sourceY = 325;
                            sourceWidth = 60;
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_50XP)
                        {
                            sourceX = 393;
                            sourceY = 325;
                            sourceWidth = 56;
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_100XP)
                        {
                            sourceX = 530;
                            sourceY = 325;
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_200XP)
                        {
                            sourceX = 725;
                            sourceY = 325;
                        }
                        if (Particle_Data[index].TypeOfParticle == Class_Particles.PARTICLE_400XP)
                        {
                            sourceX = 28;
                            sourceY = 396;
                        }
                        // These rectangles are drawn at 75 % of source size, so a 60x46 cell
                        // becomes 45x34.
                        width = (int)(sourceWidth * 0.75f);
                        height = (int)(sourceHeight * 0.75f);
                    }
                    // Multiplying White by AlphaValue scales all four channels, matching the
                    // premultiplied AlphaBlend state.
                    Color color = Color.White * Particle_Data[index].AlphaValue;
                    // World-to-screen conversion, the same offset the orb uses as its target.
                    Screen_X = (int)Particle_Data[index].Coords.X - G_Map_Draw_Start_X;
                    Screen_Y = (int)Particle_Data[index].Coords.Y - G_Map_Draw_Start_Y;
                    // The origin (32, 32) is measured in source-rectangle pixels, which is the
                    // centre of a 64x64 cell. Positions and rotation therefore pivot on that
                    // point.
                    spriteBatch.Draw(Textures[TextureID], new Rectangle(Screen_X, Screen_Y, width, height), new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight), color, rotation, new Vector2(32f, 32f), effects, 0.0f);
                }
            }
            // Must pair with the Begin above before any other batch begins.
            spriteBatch.End();
        }
        /// <summary>
        /// Runs once before the first frame. Outside Xbox mode it skips the splash screen, then
        /// builds audio, the map grid, baddies and the particle pool.
        /// </summary>
        protected override void Initialize()
        {
            if (!G_XBOX_MODE)
            {
                Game_State = GAME_STATE_MENU_MAIN;
            }
            // Storage is set up first, before audio and level data are created.
            Initialize_Storage();
            GameAudio = new Audio();
            GameAudio.Init();
            // Allocates the map grid as MAP_WIDTH by MAP_HEIGHT 64-bit cells.
            Map_Data = new long[MAP_WIDTH, MAP_HEIGHT];
            Create_Baddies();
            Create_Particles_Setup();
            // The GraphicsDevice exists by now because the GraphicsDeviceManager was created in
            // the constructor.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Allocates 150 empty texture slots. Draw_Particles indexes slots 15, 70 and 104, so
            // those must hold loaded textures before particles are drawn.
            Textures = new Texture2D[150];
            // Called last because the base Initialize calls LoadContent, which needs the objects
            // built above to already exist.
            base.Initialize();
        }
        /// <summary>
        /// Creates the GraphicsDeviceManager in the constructor so the device exists before
        /// Initialize. It sets the back buffer to SCREEN_WIDTH_ACTUAL by SCREEN_HEIGHT_ACTUAL,
        /// windowed, and points content loading at the Content folder.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = SCREEN_WIDTH_ACTUAL;
            graphics.PreferredBackBufferHeight = SCREEN_HEIGHT_ACTUAL;
            graphics.IsFullScreen = false;
            // Applies the size and windowed settings made above.
            graphics.ApplyChanges();
        }
    }
}
