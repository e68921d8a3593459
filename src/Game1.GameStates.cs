/*
 * Loads every texture and font into fixed slots of the shared Textures array, then runs the game
 * each frame by switching on Game_State and calling one update routine per state. Most state
 * routines read the keyboard and gamepad into the Current/Previous pairs that the
 * Check_Input_Clicked helpers compare, and move Game_State on when they see a press. The usual
 * path is main menu, then INIT_AFTER_MAINMENU (continue or new game), then INTRO, then GAME_INIT
 * (load the level and reset the player), then RUNNING. Pause, death, game over, end-of-level and
 * bonus states lead back into GAME_INIT for the next level, or into OUTRO and COMPLETED once level
 * 10 is passed. After the switch, editor states, audio, rumble and storage are updated each frame.
 */
#region Using Statements
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Blaster
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Slot numbers group textures by kind, and stage-specific sheets sit at a base index plus
        /// G_GraphicsSet_InUse (0 or 1). For example, 50 is the stage 1 Layer_1 sheet and 51 is the
        /// stage 2 one. Other code reads these fixed indices, so moving a slot means changing every
        /// reader.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            Textures[1] = Content.Load<Texture2D>("..\\Content\\Textures\\Player\\Robot_Legs_Sheet_1");
            Textures[2] = Content.Load<Texture2D>("..\\Content\\Textures\\Player\\Robot_Torso_Sheet_1");
            Textures[3] = Content.Load<Texture2D>("..\\Content\\Textures\\Player\\Weapon_Sheet_1");
            Textures[4] = Content.Load<Texture2D>("..\\Content\\Textures\\Player\\Player_Death_Sheet");

            Textures[15] = Content.Load<Texture2D>("..\\Content\\Textures\\Particle_Sheet_1");

            Textures[20] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_1\\Backdrop_Layer_0");
            Textures[21] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_2\\Backdrop_Layer_0");

            Textures[30] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_1\\Backdrop_Layer_1");
            Textures[31] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_2\\Backdrop_Layer_1");

            Textures[40] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_1\\Layer_0");
            Textures[41] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_2\\Layer_0");

            Textures[50] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_1\\Layer_1");
            Textures[51] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_2\\Layer_1");

            Textures[60] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_1\\Layer_2");
            Textures[61] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_2\\Layer_2");

            Textures[70] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\pickups");

            Textures[73] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_1\\Animated_Blocks");
            Textures[74] = Content.Load<Texture2D>("..\\Content\\Textures\\Levels\\Stage_2\\Animated_Blocks");

            Textures[80] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Enemy_Robot_Sheet_1");
            Textures[81] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Robot_Enemy_2_Sheet");
            Textures[82] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Enemy_Alien_Sheet_1");
            Textures[83] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Alien_Enemy_Sheet_2");
            Textures[84] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Robot_Spider_Sheet");

            Textures[85] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Enemy_Alien_Sheet_2");

            Textures[90] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Alien_Boss_1");
            Textures[91] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Robot_Boss_3");
            Textures[92] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Mouth_Boss_Sheet");
            Textures[93] = Content.Load<Texture2D>("..\\Content\\Textures\\Enemy\\Flying_Alien_Boss");

            Textures[100] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Hud_Texture_Sheet");
            Textures[102] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Controller_Screen");
            Textures[104] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Menu_Spritesheet");

            Textures[106] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\brivevo_logo");
            Textures[107] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Complete_Screen");

            Textures[110] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Intro\\Ship_Flying_Storyboard");
            Textures[111] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Intro\\Storyboard_Gfx");
            Textures[112] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Intro\\Storyboard_Gfx_2");
            Textures[113] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Intro\\Ship_Crashing_Storyboard_1");
            Textures[114] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Intro\\Ship_Crashing_Storyboard_2");
            Textures[115] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Intro\\Ship_Leaving_Orbit_Storyboard_1");
            Textures[116] = Content.Load<Texture2D>("..\\Content\\Textures\\UI\\Intro\\Ship_Leaving_Orbit_Storyboard_2");

            Textures[140] = Content.Load<Texture2D>("..\\Content\\Fonts\\Letters_Spritesheet");

            // Must come after the Layer_1 sheets are loaded into slots 50 and 51. GAME_INIT
            // rebuilds this grid whenever the graphics set changes.
            Block_ColorData = TextureTo2DArray(Textures[50 + G_GraphicsSet_InUse]);

            TextFont_1 = Content.Load<SpriteFont>("..\\Content\\Fonts\\SmallText1");
            TextFont_2 = Content.Load<SpriteFont>("..\\Content\\Fonts\\BigText1");
            TextFont_3 = Content.Load<SpriteFont>("..\\Content\\Fonts\\VERYBigText1");

        }

        protected override void UnloadContent() { }

        /// <summary>
        /// Called by XNA once per frame. A state routine that changes Game_State takes effect on
        /// the next frame, because only one case of the switch runs per call.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {

            // In testing mode, Back on the controller quits before any state gets the frame.
            if (G_GAMETESTINGMODE == true)
            {
                if (GamePad.GetState(Player_Controller_Index).Buttons.Back == ButtonState.Pressed) { Exit(); }
            }

            // Frame counter shared by every state; the end-of-level bonus uses it modulo 30 for
            // pacing.
            G_Frame_Counter++;

            switch (Game_State)
            {
                //************* INTRO SPLASH ************************
                case GAME_STATE_SPLASH_SCREEN: Update_GAME_STATE_SPLASH_SCREEN(); break;
                //***************************************************

                //************* MAIN MENU ***************************
                case GAME_STATE_MENU_MAIN: Update_GAME_STATE_MENU_MAIN(); break;
                case GAME_STATE_MENU_CONTROLS: Update_GAME_STATE_MENU_CONTROLS(); break;
                case GAME_STATE_MENU_CREDITS: Update_GAME_STATE_MENU_CREDITS(); break;
                case GAME_STATE_MENU_USERSETUP: Update_GAME_STATE_MENU_USERSETUP(); break;
                case GAME_STATE_GAME_INIT_AFTER_MAINMENU: Update_GAME_STATE_GAME_INIT_AFTER_MAINMENU(); break;
                case GAME_STATE_GAME_INIT: Update_GAME_STATE_GAME_INIT(); break;
                case GAME_STATE_GAME_INTRO: Update_GAME_STATE_GAME_INTRO(); break;
                //***************************************************
                //************* PLAYING THE GAME ********************
                case GAME_STATE_GAME_RUNNING: Update_Game_Running(); break;
                case GAME_STATE_GAME_PAUSED: Update_GAME_STATE_GAME_PAUSED(); break;
                case GAME_STATE_PAUSED_CONTROLS: Update_GAME_STATE_PAUSED_CONTROLS(); break;
                case GAME_STATE_GAME_PLAYER_DIED: Update_GAME_STATE_GAME_PLAYER_DIED(); break;
                case GAME_STATE_GAME_OVER: Update_GAME_STATE_GAME_OVER(); break;
                case GAME_STATE_GAME_ENDOFLEVEL: Update_GAME_STATE_GAME_ENDOFLEVEL(); break;
                case GAME_STATE_GAME_ENDOFLEVEL_BONUS: Update_GAME_STATE_GAME_ENDOFLEVEL_BONUS(); break;
                case GAME_STATE_GAME_OUTRO: Update_GAME_STATE_GAME_OUTRO(); break;
                case GAME_STATE_GAME_COMPLETED: Update_GAME_STATE_GAME_COMPLETED(); break;
                //**************************************************
            }

            //*********** EDITOR ***************************
            if (Game_State >= GAME_STATE_EDITOR)
            {
                // States at or above GAME_STATE_EDITOR are handled by this comparison instead of a
                // switch case. Inputs are read before the player and the editor update, so both
                // see this frame's input.
                Update_Inputs();
                Update_Player();
                Update_Editor();
            }

            //Update Sound - needs doing every frame
            GameAudio.Update();

            //Update controller rumble
            Update_Rumble();

            //Update storage - this allows the high scores to be saved
            if (Game_State != GAME_STATE_SPLASH_SCREEN) Update_Storage();

            // Lets the XNA base class update any registered game components.
            base.Update(gameTime);

        }

        //** GAME STATES **
        public void Update_GAME_STATE_GAME_INIT_AFTER_MAINMENU()
        {

            // Two-option menu: option 1 continues from save data, option 2 starts a new game.
            // Previous takes Current before the new read, so a click is seen only on the frame a
            // key or button goes down.
            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            if (Check_Input_Clicked_Keyboard(Keys.Up) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickUp) | Check_Input_Clicked_Joypad(Buttons.DPadUp))
            {
                G_Menu_SelectedOption--;
                // Wraps upward movement: moving up from 1 lands on 2.
                if (G_Menu_SelectedOption < 1) G_Menu_SelectedOption = 2;
                GameAudio.Play(Audio.MENU_UP);
            }

            if (Check_Input_Clicked_Keyboard(Keys.Down) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickDown) | Check_Input_Clicked_Joypad(Buttons.DPadDown))
            {
                G_Menu_SelectedOption++;
                // Wraps downward movement: moving down from 2 lands on 1.
                if (G_Menu_SelectedOption > 2) G_Menu_SelectedOption = 1;
                GameAudio.Play(Audio.MENU_DOWN);
            }

            // Option 1 is confirmed with A, but option 2 needs X. Both routes pass through INTRO,
            // which hands over to GAME_INIT, and GAME_INIT loads whatever G_GameLevel then holds.
            if (G_Menu_SelectedOption == 1 && Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.A))
            {
                Storage_Load_SaveGameData();
                Game_State = GAME_STATE_GAME_INTRO;
            }

            if (G_Menu_SelectedOption == 2 && Check_Input_Clicked_Joypad_or_Keyboard(Buttons.X, Keys.X))
            {
                // A new game resets only the level and the lives here. Score and weapons are set
                // later by GAME_INIT or the level-end states.
                G_GameLevel = 1;
                Player_Lives = 6;
                Game_State = GAME_STATE_GAME_INTRO;
            }

        }

        /// <summary>
        /// Runs for a single frame: it builds the level named after G_GameLevel, resets the player,
        /// then switches to RUNNING. For example, level 3 loads "Level3" for both the blocks and
        /// the baddies.
        /// </summary>
        public void Update_GAME_STATE_GAME_INIT()
        {

            Load_LevelData("Level" + G_GameLevel);
            Load_BaddieData("Level" + G_GameLevel);

            // Pickups are counted after the level data is loaded, so the totals match the new
            // level.
            Level_Count_Total_Pickups();

            Particles_Clear_All();

            //First, populat vector with the block xy of x=0 y=0
            Vector2 TempSxSy = GetBlock_SxSy(0, 0);

            // Blocks are 64 pixels square. For example, a start block at (5,2) gives Player_X =
            // 5*64+32 = 352 and Player_Y = 128.
            Player_X = (int)TempSxSy.X * 64 + 32;  //The 64 then 32 are so the center of the player is in the middle of the block
            Player_Y = (int)TempSxSy.Y * 64;

            // The respawn point starts at the level start. The death, game-over and completed
            // states put the player back here.
            Player_Respawn_X = Player_X;
            Player_Respawn_Y = Player_Y;

            Player_Health = 100;
            Player_Weapon_Ammo_Rifle = 0;
            Player_Weapon_Primary = 1;
            Player_Weapon_BulletType = 1;

            // -1 marks no death or end-of-level animation running; the death state writes the same
            // value on respawn.
            Player_Death_Anim = -1;
            Player_EndOfLevel_Anim = -1;
            // Update_Game_Running counts this down once per frame. Enemies, particles and input
            // stay frozen for the 119 frames it takes to reach 0.
            GameStarting_Countdown = 119;

            G_BOSS_ActiveBossCounter = 0;

            G_Menu_SelectedOption = 1;

            //Update the current set
            G_GraphicsSet_InUse = 0;
            // Levels 1 to 5 use graphics set 0 and levels 6 and up use set 1, the same split the
            // bonus state applies with > 5.
            if (G_GameLevel >= 6) G_GraphicsSet_InUse = 1;

            //Update the texture data for the blocks
            Block_ColorData = TextureTo2DArray(Textures[50 + G_GraphicsSet_InUse]);

            //Update music
            GameAudio.Music_SetTrack(1 + (G_GameLevel % 4));

            //Save gameplay data
            Storage_Save_SaveGameData();

            // Save data is written before play begins, so each level start is stored.
            Game_State = GAME_STATE_GAME_RUNNING;

        }

        /// <summary>
        /// Either A or B skips the intro. G_IntroAnim_Counter is not advanced in this method, so
        /// the 7560 limit ends the intro only when code elsewhere raises it.
        /// </summary>
        public void Update_GAME_STATE_GAME_INTRO()
        {

            Keys_Previous = Keys_Current;
            Gamepad_Previous = Gamepad_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            //Pressing buttons skips the intro
            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.A) | Check_Input_Clicked_Joypad(Buttons.B) | G_IntroAnim_Counter > 7560)
            {
                // Resetting the counter lets the outro, which shares it, start from 0.
                G_IntroAnim_Counter = 0;
                Game_State = GAME_STATE_GAME_INIT;
            }

        }

        /// <summary>
        /// Mirrors the intro with the same shared counter and limit, but ends in the completed
        /// screen instead of a new level.
        /// </summary>
        public void Update_GAME_STATE_GAME_OUTRO()
        {

            Keys_Previous = Keys_Current;
            Gamepad_Previous = Gamepad_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            //Pressing buttons skips the outro
            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.A) | Check_Input_Clicked_Joypad(Buttons.B) | G_IntroAnim_Counter > 7560)
            {
                G_IntroAnim_Counter = 0;
                Game_State = GAME_STATE_GAME_COMPLETED;
            }

        }

        /// <summary>
        /// Update_Player runs even during the start countdown, but input, baddies and particles
        /// wait until the countdown reaches 0.
        /// </summary>
        public void Update_Game_Running()
        {

            if (GameStarting_Countdown <= 0) Update_Inputs();
            Update_Player();
            if (GameStarting_Countdown <= 0)
            {
                Update_Baddies();
                Update_Particles();
            }
            // The countdown keeps going below 0 during play, so the start sound plays exactly
            // once, on the frame the value lands on 0.
            GameStarting_Countdown--;
            if (GameStarting_Countdown == 0) GameAudio.Play(Audio.GAME_BEGIN);

        }

        /// <summary>
        /// Four-option pause menu that wraps between 1 and 4.
        /// </summary>
        public void Update_GAME_STATE_GAME_PAUSED()
        {

            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            //Skip to next level - for testing
            if (G_GAMETESTINGMODE == true)
            {
                // Uses held state rather than a click, so holding L or the left trigger skips on
                // the first frame it is seen.
                if (Keys_Current.IsKeyDown(Keys.L) || Gamepad_Current.IsButtonDown(Buttons.LeftTrigger))
                    Game_State = GAME_STATE_GAME_ENDOFLEVEL_BONUS;
            }

            //Cheat code
            if (Gamepad_Current.Buttons.Y == ButtonState.Pressed && Gamepad_Current.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                // The cheat needs Y and the left shoulder held together for 121 straight frames.
                // Releasing either one resets the counter at 315.
                G_GameCheat_Counter++;
                if (G_GameCheat_Counter > 120)
                {
                    G_GameCheat_Counter = 0;
                    Game_State = GAME_STATE_GAME_ENDOFLEVEL_BONUS;
                }
            }
            else
            {
                G_GameCheat_Counter = 0;
            }

            //Menu Selection
            if (Check_Input_Clicked_Keyboard(Keys.Up) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickUp) | Check_Input_Clicked_Joypad(Buttons.DPadUp))
            {
                if (G_Menu_SelectedOption > 1) G_Menu_SelectedOption--;
                else G_Menu_SelectedOption = 4;
                GameAudio.Play(Audio.MENU_UP);
            }

            if (Check_Input_Clicked_Keyboard(Keys.Down) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickDown) | Check_Input_Clicked_Joypad(Buttons.DPadDown))
            {
                if (G_Menu_SelectedOption < 4) G_Menu_SelectedOption++;
                else G_Menu_SelectedOption = 1;
                GameAudio.Play(Audio.MENU_DOWN);
            }

            if (G_Menu_SelectedOption == 1 && Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.A))
            {
                Game_State = GAME_STATE_GAME_RUNNING;
            }

            // Option 2 toggles music pause and leaves the game paused.
            if (G_Menu_SelectedOption == 2 && Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.A))
            {
                GameAudio.Music_SwapPaused();
            }

            if (G_Menu_SelectedOption == 3 && Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.A))
            {
                Game_State = GAME_STATE_PAUSED_CONTROLS;
            }

            // Quitting to the main menu needs X rather than A. It also clears the eye-creature
            // boss flag and resets the menu cursor to option 1.
            if (G_Menu_SelectedOption == 4 && Check_Input_Clicked_Joypad_or_Keyboard(Buttons.X, Keys.X))
            {
                BOSS_EyeCreature_Flag = 0;
                G_Menu_SelectedOption = 1;
                Game_State = GAME_STATE_MENU_MAIN;
            }

        }

        /// <summary>
        /// Unlike the other states, the previous-input copy is taken at the end of the method.
        /// Previous still holds last frame's reading when the checks run, so clicks are detected
        /// the same way.
        /// </summary>
        public void Update_GAME_STATE_MENU_CONTROLS()
        {

            Keys_Current = Keyboard.GetState();
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.Space) | Check_Input_Clicked_Joypad(Buttons.B))
            {
                Game_State = GAME_STATE_MENU_MAIN;
            }

            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.Y, Keys.Y))
            {
                // Flips the rumble setting between 0 and 1.
                G_Rumble_PowerOnOff = 1 - G_Rumble_PowerOnOff;
            }

            Keys_Previous = Keys_Current;
            Gamepad_Previous = Gamepad_Current;

        }

        /// <summary>
        /// Controls screen reached from pause. A or B returns to the pause menu, and Y toggles
        /// rumble the same way as on the main-menu controls screen.
        /// </summary>
        public void Update_GAME_STATE_PAUSED_CONTROLS()
        {

            Keys_Previous = Keys_Current;
            Gamepad_Previous = Gamepad_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.A) | Check_Input_Clicked_Joypad(Buttons.B))
            {
                Game_State = GAME_STATE_GAME_PAUSED;
            }

            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.Y, Keys.Y))
            {
                G_Rumble_PowerOnOff = 1 - G_Rumble_PowerOnOff;
            }
        }

        /// <summary>
        /// Credits screen: A, Space or B returns to the main menu, with the previous-input copy
        /// again taken after the check.
        /// </summary>
        public void Update_GAME_STATE_MENU_CREDITS()
        {

            Keys_Current = Keyboard.GetState();
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.Space) | Check_Input_Clicked_Joypad(Buttons.B))
            {
                Game_State = GAME_STATE_MENU_MAIN;
            }

            Keys_Previous = Keys_Current;
            Gamepad_Previous = Gamepad_Current;

        }

        /// <summary>
        /// Waits for A or Space, then respawns at the stored respawn point with full health and one
        /// life fewer.
        /// </summary>
        public void Update_GAME_STATE_GAME_PLAYER_DIED()
        {

            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.Space))
            {

                //Reset stuff
                Player_X = Player_Respawn_X;
                Player_Y = Player_Respawn_Y;
                Player_Death_Anim = -1;
                Player_Health = 100;
                Player_Lives--;

                //If a boss is active and the rifle is empty, refill the rifle
                if (G_BOSS_ActiveBossCounter != 0 & Player_Weapon_Ammo_Rifle == 0)
                {
                    Player_Weapon_BulletType = 1;
                    Player_Weapon_Ammo_Rifle = 100;
                }

                //Determine if player has run out of lives
                if (Player_Lives <= 0)
                {
                    //Play retro arcade game over sound
                    GameAudio.Play(Audio.GAME_GAMEOVER);
                    // Lives are clamped to 0 so the game-over screen never shows a negative count.
                    Game_State = GAME_STATE_GAME_OVER;
                    Player_Lives = 0;
                }
                else Game_State = GAME_STATE_GAME_RUNNING;

            }

        }

        /// <summary>
        /// The gamepad B must be clicked, but keyboard B counts whenever it is held down.
        /// </summary>
        public void Update_GAME_STATE_GAME_OVER()
        {

            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            if (Check_Input_Clicked_Joypad(Buttons.B) | Keys_Current.IsKeyDown(Keys.B))
            {

                Player_X = Player_Respawn_X;
                Player_Y = Player_Respawn_Y;
                Player_Death_Anim = -1;
                Player_Health = 100;
                // Restores 6 lives and the player position but keeps G_GameLevel. The level is
                // reset only when a new game is chosen.
                Player_Lives = 6;
                Game_State = GAME_STATE_MENU_MAIN;

            }

        }

        /// <summary>
        /// Same reset as game over, plus the scroll position of the completion text, so the next
        /// completion starts its scroll from the top.
        /// </summary>
        public void Update_GAME_STATE_GAME_COMPLETED()
        {

            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            if (Check_Input_Clicked_Joypad(Buttons.B) | Keys_Current.IsKeyDown(Keys.B))
            {
                G_GameComplete_ScrollingText_Ypos = 0;
                Player_X = Player_Respawn_X;
                Player_Y = Player_Respawn_Y;
                Player_Death_Anim = -1;
                Player_Health = 100;
                Player_Lives = 6;
                Game_State = GAME_STATE_MENU_MAIN;
            }

        }

        /// <summary>
        /// A or Space adds the level's gained score into Player_Score. It then sets the bonus flag
        /// to 0 so the bonus state sets itself up on its first frame.
        /// </summary>
        public void Update_GAME_STATE_GAME_ENDOFLEVEL()
        {

            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.Space))
            {

                Player_Score = Player_Score + Player_Score_Gained;
                Player_Score_Gained = 0;

                G_Endoflevl_Bonus_Flag = 0;
                Game_State = GAME_STATE_GAME_ENDOFLEVEL_BONUS;
            }

        }

        public void Update_GAME_STATE_GAME_ENDOFLEVEL_BONUS()
        {

            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            // Runs once on entry, then the flag moves to 2. Extra lives use integer division: 45
            // crystals and 9 DNA give 45/20 + 9/4 = 2 + 2 = 4 lives.
            if (G_Endoflevl_Bonus_Flag == 0)
            {

                Player_Score = 0;
                Player_Score_Gained = 0;

                G_Endoflevl_Bonus_Flag = 2;   //Skip bonus. There were problems with controls while player was dying and being reset after. Caused conflicts :(

                Player_Lives = Player_Lives + G_Total_Pickups_Crystals / 20;
                Player_Lives = Player_Lives + G_Total_Pickups_DNA / 4;
            }

            if (G_Endoflevl_Bonus_Flag == 1 & G_Frame_Counter % 30 == 0)
            {
                Player_Score_Gained++;
                if (Player_Score_Gained >= 10)
                {
                    Player_Score_Gained = 0;
                    Player_Lives++;
                }
                if (G_Total_Pickups_Crystals >= G_Total_Pickups_Crystals_StartAmount)
                {
                    Player_Score_Gained = 0;
                    G_Endoflevl_Bonus_Flag = 2;
                }
            }

            // A moves to the next level. Health and score are cleared first so nothing carries
            // into GAME_INIT.
            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.A))
            {

                //Correcting so not to interfere with next level
                Player_Health = 100;
                Player_Score = 0;
                Player_Score_Gained = 0;

                //Move to next level
                G_GameLevel++;

                G_GraphicsSet_InUse = 0;
                if (G_GameLevel > 5) G_GraphicsSet_InUse = 1;

                G_Endoflevl_Bonus_Flag = 0;

                // Set before the completion check, so only levels up to 10 go to GAME_INIT.
                // Passing level 10 wraps the level to 1 and plays the outro instead.
                Game_State = GAME_STATE_GAME_INIT;

                //Completed game
                if (G_GameLevel > 10)
                {
                    G_GameLevel = 1;
                    Game_State = GAME_STATE_GAME_OUTRO;
                }
            }

        }

        //FUNCTIONS
        private Color[,] TextureTo2DArray(Texture2D texture)
        {
            // GetData fills the pixels row by row, so pixel (x,y) is at index x + y*Width. For
            // example, on a 256-wide texture, (3,2) is at 515.
            Color[] colors1D = new Color[texture.Width * texture.Height];
            texture.GetData(colors1D);

            // The result is indexed [x, y], column first, which is the reverse of the row-major
            // source order.
            Color[,] Color2Darray = new Color[texture.Width, texture.Height];
            for (int x = 0; x < texture.Width; x++)
                for (int y = 0; y < texture.Height; y++)
                    Color2Darray[x, y] = colors1D[x + y * texture.Width];

            return Color2Darray;
        }

        private void Create_Map()
        {

            // Loads the level and baddie data named TestLevel2 through the same loaders GAME_INIT
            // uses, without the player reset that follows there.
            Load_LevelData("TestLevel2");
            Load_BaddieData("TestLevel2");

        }

    }
}
