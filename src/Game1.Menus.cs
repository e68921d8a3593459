/*
 * Menu code for the game: it draws single glyphs from a sprite-sheet font, reads keyboard and
 * gamepad input for the splash screen, main menu and user-setup screen, and draws the splash,
 * main-menu and controls screens. Each Update method copies the current input state into the
 * previous one before reading new state, and the Check_Input_Clicked helpers compare the two to
 * detect the frame a button goes down, so that order must be kept. The methods share Game_State,
 * Game_State_Previous, G_Menu_SelectedOption and the input fields, and G_Frame_Counter drives
 * every animation. Each draw step opens and closes its own spriteBatch, so no batch may already be
 * begun when these run.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Blaster
{
    /// <summary>
    /// This is the main entry type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Maps a one-character string to a cell of Textures[140] and draws it. Digits, capitals
        /// and punctuation use a 16-column grid of 64x128 cells, with Font_Type picking a 384-pixel
        /// band of rows. The lowercase a, b, x and y are 128x128 icons at fixed positions.
        /// </summary>
        private void Print_A_Letter(int ScrX, int ScrY, string Text, Color Text_Color, int Font_Type, float Text_Size)
        {
            int SourceX = 0;
            int SourceY = 0;
            // The default 65 lies outside every drawn range, so any character not matched below
            // draws nothing.
            int Glyph_Index = 65;

            // A space draws nothing and returns before any lookup.
            if (Text == " ") { return; }

            // Digits take cells 0-9 and A-Z take cells 10-35, filling the first three rows of the
            // 16-wide grid.
            if (Text == "0") Glyph_Index = 0;
            if (Text == "1") Glyph_Index = 1;
            if (Text == "2") Glyph_Index = 2;
            if (Text == "3") Glyph_Index = 3;
            if (Text == "4") Glyph_Index = 4;
            if (Text == "5") Glyph_Index = 5;
            if (Text == "6") Glyph_Index = 6;
            if (Text == "7") Glyph_Index = 7;
            if (Text == "8") Glyph_Index = 8;
            if (Text == "9") Glyph_Index = 9;
            if (Text == "A") Glyph_Index = 10;
            if (Text == "B") Glyph_Index = 11;
            if (Text == "C") Glyph_Index = 12;
            if (Text == "D") Glyph_Index = 13;
            if (Text == "E") Glyph_Index = 14;
            if (Text == "F") Glyph_Index = 15;
            if (Text == "G") Glyph_Index = 16;
            if (Text == "H") Glyph_Index = 17;
            if (Text == "I") Glyph_Index = 18;
            if (Text == "J") Glyph_Index = 19;
            if (Text == "K") Glyph_Index = 20;
            if (Text == "L") Glyph_Index = 21;
            if (Text == "M") Glyph_Index = 22;
            if (Text == "N") Glyph_Index = 23;
            if (Text == "O") Glyph_Index = 24;
            if (Text == "P") Glyph_Index = 25;
            if (Text == "Q") Glyph_Index = 26;
            if (Text == "R") Glyph_Index = 27;
            if (Text == "S") Glyph_Index = 28;
            if (Text == "T") Glyph_Index = 29;
            if (Text == "U") Glyph_Index = 30;
            if (Text == "V") Glyph_Index = 31;
            if (Text == "W") Glyph_Index = 32;
            if (Text == "X") Glyph_Index = 33;
            if (Text == "Y") Glyph_Index = 34;
            if (Text == "Z") Glyph_Index = 35;

            // Punctuation takes cells 84-89. For example "," at index 84 gives column 84%16=4 and
            // row 84/16=5.
            if (Text == ",") Glyph_Index = 84;
            if (Text == ":") Glyph_Index = 85;
            if (Text == "-") Glyph_Index = 86;
            if (Text == "/") Glyph_Index = 87;
            if (Text == "=") Glyph_Index = 88;
            if (Text == "+") Glyph_Index = 89;

            // When Font_Type is not 0, punctuation is moved to font 0 and shifted six cells. For
            // example "," goes from 84 to 90, which gives SourceX=(90%16)*64=640 and
            // SourceY=(90/16)*128=640, with no band offset.
            if (Glyph_Index >= 80 && Glyph_Index < 96 && Font_Type != 0)
            {
                Font_Type = 0;
                Glyph_Index += 6;
            }

            // Worked example: "A" is index 10 with Font_Type 1. That gives SourceX=(10%16)*64=640
            // and SourceY=0+384*1=384. At Text_Size 0.5 the glyph is drawn 32x64 on screen.
            if ((Glyph_Index >= 0 && Glyph_Index <= 36) || (Glyph_Index >= 80 && Glyph_Index < 96))
            {
                SourceX = (Glyph_Index % 16) * 64;
                SourceY = (Glyph_Index / 16) * 128;

                // Every glyph gets its own Begin/End pair. XNA throws if Begin is called while a
                // batch is already begun, so callers must not be inside another batch.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
                spriteBatch.Draw(Textures[140], new Rectangle(ScrX, ScrY, (int)(64 * Text_Size), (int)(128 * Text_Size)), new Rectangle(SourceX, SourceY + 384 * Font_Type, 64, 128), Text_Color);
                spriteBatch.End();
            }

            // These four indices are checked only after the grid block. Their values fall outside
            // the grid ranges, so the first draw is skipped for them.
            if (Text == "a") Glyph_Index = 97;
            if (Text == "b") Glyph_Index = 98;

            if (Text == "x") Glyph_Index = 120;
            if (Text == "y") Glyph_Index = 121;

            // Only the four indices assigned just above reach this block. Each maps to a 128x128
            // square in the row at y 256.
            if (Glyph_Index >= 97 && Glyph_Index <= 128)
            {
                if (Glyph_Index == 97) { SourceX = 256; SourceY = 256; }		//a
                else if (Glyph_Index == 120) { SourceX = 384; SourceY = 256; }		//x
                else if (Glyph_Index == 121) { SourceX = 512; SourceY = 256; }		//y
                else if (Glyph_Index == 98) { SourceX = 640; SourceY = 256; }		//b
                


                // Any tint other than black becomes white, so the icons keep their texture colours
                // unless drawn black.
                if (Text_Color != Color.Black) Text_Color = Color.White;

                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
                // Font_Type plays no part here. The icon is scaled square at 128*Text_Size on both
                // sides.
                spriteBatch.Draw(Textures[140], new Rectangle(ScrX, ScrY, (int)(128 * Text_Size), (int)(128 * Text_Size)), new Rectangle(SourceX, SourceY, 128, 128), Text_Color);
                spriteBatch.End();
            }
        }

        /// <summary>
        /// The splash-screen update waits for Start on any of the four pads. The first pad found
        /// pressing it becomes Player_Controller_Index, and the storage fields are reset to guest
        /// values before the game moves to the main menu.
        /// </summary>
        private void Update_GAME_STATE_SPLASH_SCREEN()
        {
            Keys_Current = Keyboard.GetState();

            // The pad state is read with the index as it stands, and the index is then set to One.
            // One therefore stays the default when no pad presses Start this frame.
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);
            Player_Controller_Index = PlayerIndex.One;

            // The loop steps through the PlayerIndex enum values from One to Four.
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; ++i)
            {
                // Each pad is polled directly, so Start on any connected pad counts, not only the
                // current one.
                GamePadState state = GamePad.GetState(i);
                if (state.Buttons.Start == ButtonState.Pressed)
                {
                    Player_Controller_Index = i;

                    Game_State = GAME_STATE_MENU_MAIN;
                    G_Storage_Selected_Device = null;
                    G_Storage_XBL_UserID_Flag_Guest = false;
                    G_StorageMode = -1;
                    G_Storage_XBL_UserID = "Guest";
                    return;
                }

                // This test-mode key check sits inside the loop and runs after pad One's Start
                // check. Pressing A returns on the first pass, so pads Two to Four are not polled
                // that frame. The storage fields are left unchanged.
                if (Keys_Current.IsKeyDown(Keys.A) && G_GAMETESTINGMODE == true)
                {
                    Player_Controller_Index = PlayerIndex.One;
                    Game_State = GAME_STATE_MENU_MAIN;
                    return;
                }
            }
        }

        /// <summary>
        /// The main-menu update moves G_Menu_SelectedOption through 1-5 with up and down and acts
        /// on it with A or Space.
        /// </summary>
        private void Update_GAME_STATE_MENU_MAIN()
        {
            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();

            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            // While the Xbox guide overlay is visible, input is ignored. The state shift above has
            // already happened, so a press made during the overlay is not seen as new afterwards.
            if (G_XBOX_MODE == true && Guide.IsVisible == true) return;


            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.A, Keys.Space))
            {
                GameAudio.Play(Audio.MENU_BACK);

                // Option 1 starts at level 1 and goes to the intro, or straight to init when a
                // saved game is found on the selected device.
                if (G_Menu_SelectedOption == 1)
                {
                    G_GameLevel = 1;

                    // Game_State_Previous is saved before Game_State is overwritten. The
                    // user-setup screen returns to this value when it exits.
                    Game_State_Previous = Game_State;
                    Game_State = GAME_STATE_GAME_INTRO;

                    //IF SELECTED "START GAME" - TRY TO LOAD THE GAME
                    if (Do_Check_If_A_LoadGame_Available(G_Storage_Selected_Device) == true)
                    {
                        Game_State = GAME_STATE_GAME_INIT_AFTER_MAINMENU;            //START GAME            
                    }
                }

                // Options 2 and 3 only switch state. Option 4 toggles music in place, and option 5
                // exits.
                if (G_Menu_SelectedOption == 2) { Game_State = GAME_STATE_MENU_CONTROLS; }
                if (G_Menu_SelectedOption == 3) { Game_State = GAME_STATE_MENU_CREDITS; }
                if (G_Menu_SelectedOption == 4) //MUSIC ON/OFF
                {
                    GameAudio.Music_SwapPaused();
                }
                if (G_Menu_SelectedOption == 5) { Exit(); }
            }


            // The non-short-circuit | evaluates all three checks. Up wraps the option from 1 to 0
            // and then to 5.
            if (Check_Input_Clicked_Keyboard(Keys.Up) | Check_Input_Clicked_Joypad(Buttons.DPadUp) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickUp))
            {
                G_Menu_SelectedOption--;
                if (G_Menu_SelectedOption < 1) G_Menu_SelectedOption = 5 ;

                //play a blip sound effect here for menu
                GameAudio.Play(Audio.MENU_UP);

                Rumble_Menu_Options();
            }

            // Down wraps the option from 5 to 6 and then back to 1.
            if (Check_Input_Clicked_Keyboard(Keys.Down) | Check_Input_Clicked_Joypad(Buttons.DPadDown) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickDown))
            {
                G_Menu_SelectedOption++;
                if (G_Menu_SelectedOption > 5) G_Menu_SelectedOption = 1;

                //play a blip sound effect here for menu
                GameAudio.Play(Audio.MENU_DOWN);

                Rumble_Menu_Options();
            }

            // The next call copies Current into Previous again before reading, so edge detection
            // next frame still compares against this frame's state.
            Keys_Previous = Keys_Current;
            Gamepad_Previous = Gamepad_Current;
        }
        /// <summary>
        /// "Clicked" is true only on the frame a button changes from up to down. The pad is tested
        /// first, and the keyboard is consulted only if the pad did not click.
        /// </summary>
        private bool Check_Input_Clicked_Joypad_or_Keyboard(Buttons CheckThisButton, Keys CheckThisKey)
        {
            if (Check_Input_Clicked_Joypad(CheckThisButton)) return true;
            else if (Check_Input_Clicked_Keyboard(CheckThisKey)) return true;
            return false;
        }

        private bool Check_Input_Clicked_Joypad(Buttons CheckThisButton)
        {
            // This needs the Previous fields to hold the prior frame's state. If Previous equals
            // Current, it never returns true.
            if (Gamepad_Current.IsButtonDown(CheckThisButton) & Gamepad_Previous.IsButtonUp(CheckThisButton)) return true;
            else return false;
        }
        private bool Check_Input_Clicked_Keyboard(Keys CheckThisKey)
        {
            if (Keys_Current.IsKeyDown(CheckThisKey) & Keys_Previous.IsKeyUp(CheckThisKey)) return true;
            else return false;
        }
        /// <summary>
        /// The "Pressed" variants look only at current state. They stay true on every frame the
        /// input is held and do not depend on Previous.
        /// </summary>
        private bool Check_Input_Pressed_Joypad_or_Keyboard(Buttons CheckThisButton, Keys CheckThisKey)
        {
            if (Check_Input_Pressed_Joypad(CheckThisButton)) return true;
            else if (Check_Input_Pressed_Keyboard(CheckThisKey)) return true;
            return false;
        }

        private bool Check_Input_Pressed_Joypad(Buttons CheckThisButton)
        {
            if (Gamepad_Current.IsButtonDown(CheckThisButton)) return true;
            else return false;
        }
        private bool Check_Input_Pressed_Keyboard(Keys CheckThisKey)
        {
            if (Keys_Current.IsKeyDown(CheckThisKey)) return true;
            else return false;
        }

        /// <summary>
        /// The user-setup update moves an item selection (1-6) with up and down and a weapon
        /// selection (1-6) with left and right. Both wrap at the ends, and any move clears
        /// G_UserSetup_SelectUpgrade. A click of A toggles that upgrade flag between 0 and 1.
        /// </summary>
        private void Update_GAME_STATE_MENU_USERSETUP()
        {
            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();
            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            //CHANGE SELECTED ITEM
            if (Check_Input_Clicked_Keyboard(Keys.Up) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickUp) | Check_Input_Clicked_Joypad(Buttons.DPadUp)) { G_UserSetup_SelectUpgrade = 0; G_UserSetup_SelectItem--; if (G_UserSetup_SelectItem < 1) G_UserSetup_SelectItem = 6; }
            if (Check_Input_Clicked_Keyboard(Keys.Down) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickDown) | Check_Input_Clicked_Joypad(Buttons.DPadDown)) { G_UserSetup_SelectUpgrade = 0; G_UserSetup_SelectItem++; if (G_UserSetup_SelectItem > 6) G_UserSetup_SelectItem = 1; }

            //CHANGE SELECTED WEAPON
            if (Check_Input_Clicked_Keyboard(Keys.Left) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickLeft) | Check_Input_Clicked_Joypad(Buttons.DPadLeft)) { G_UserSetup_SelectUpgrade = 0; G_UserSetup_SelectWeapon--; if (G_UserSetup_SelectWeapon < 1) G_UserSetup_SelectWeapon = 6; }
            if (Check_Input_Clicked_Keyboard(Keys.Right) | Check_Input_Clicked_Joypad(Buttons.LeftThumbstickRight) | Check_Input_Clicked_Joypad(Buttons.DPadRight)) { G_UserSetup_SelectUpgrade = 0; G_UserSetup_SelectWeapon++; if (G_UserSetup_SelectWeapon > 6) G_UserSetup_SelectWeapon = 1; }

            //EXIT THIS SCREEN
            if (Keys_Current.IsKeyDown(Keys.B) || Gamepad_Current.Triggers.Right > 0.5 || Gamepad_Current.Buttons.B == ButtonState.Pressed)
            {
                // The exit check tests whether B or the B button is held, or the right trigger is
                // past 0.5, rather than a click. Exit returns to whatever state the caller stored
                // in Game_State_Previous.
                Game_State = Game_State_Previous;
            }

            //BUY A WEAPON UPGRADE FUNCTION
            if (G_UserSetup_SelectUpgrade == 0) { if (Check_Input_Clicked_Keyboard(Keys.A) | Check_Input_Clicked_Joypad(Buttons.A)) { G_UserSetup_SelectUpgrade = 1; } }
            else if (G_UserSetup_SelectUpgrade != 0) { if (Check_Input_Clicked_Keyboard(Keys.A) | Check_Input_Clicked_Joypad(Buttons.A)) { G_UserSetup_SelectUpgrade = 0; } }
        }

        /// <summary>
        /// Draws a texture as a wave of 2-pixel-wide vertical strips, one per screen column, so
        /// neighbouring strips overlap. Each strip comes from the same source column, moves up or
        /// down by a sine term and stretches by a cosine term, and both move with G_Frame_Counter.
        /// </summary>
        private void Draw_Screen_FX1(int TextureToDraw, float Ripple_Scale)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
            Color LightColor = Color.White;
            int ScaleX = 640; int ScaleY = 0;

            for (int LoopX = 0; LoopX < SCREEN_WIDTH_ACTUAL; LoopX ++)
            {
                // LoopX/10 is integer division, so the phase changes once every 10 columns. At
                // Ripple_Scale 3 the amplitude is (int)48, and the top edge ScaleX-32 ranges from
                // -80 to 16.
                ScaleX = (int)((int)(16 * Ripple_Scale) * Math.Sin(MathHelper.ToRadians((LoopX / 10) + (G_Frame_Counter * 2))));
                // At Ripple_Scale 3 the height is 976-48+48*cos(...), which ranges from 928 to
                // 1024. The 720-pixel source column is stretched to fit that height.
                ScaleY = 976 - (int)(16 * Ripple_Scale) + (int)((int)(16 * Ripple_Scale) * Math.Cos(MathHelper.ToRadians((LoopX / 20) + (G_Frame_Counter * 2))));
                if (ScaleX > 1280) ScaleX = 1280;

                LightColor = Color.White; 
                spriteBatch.Draw(Textures[TextureToDraw], new Rectangle(LoopX, ScaleX -32, 2, ScaleY ), new Rectangle(LoopX, 0, 2 , 720 ), LightColor);
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Copies the top-left 1280x720 of the texture onto a 1280x720 area at the screen origin.
        /// </summary>
        private void Draw_TextureToScreen(int TextureToDraw)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);

            Color LightColor = Color.White;

            spriteBatch.Draw(Textures[TextureToDraw], new Rectangle(0,0,1280,720), new Rectangle(0,0,1280,720), LightColor);
            spriteBatch.End();
        }

        /// <summary>
        /// The splash-screen draw pulses the clear colour and slides the words "PRESS" and "START"
        /// into place as G_Splash_Screen_Counter rises.
        /// </summary>
        private void Draw_GAME_STATE_SPLASH_SCREEN()
        {
            // Counter/2 is integer degrees. At counter 180, sin(90) gives Light=30+3=33, so the
            // clear colour is (16,16,66).
            int Light = (int)(30 * Math.Sin(MathHelper.ToRadians(G_Splash_Screen_Counter / 2)));
            Light += 3;

            // The counter grows by 2 per draw and stops once it reaches 179 or more. That is 180
            // when it counts up from an even value.
            if (G_Splash_Screen_Counter < 179) G_Splash_Screen_Counter +=2;

            GraphicsDevice.Clear(new Color(Light / 2, Light / 2, Light * 2));
            
            int MapX = (int)(10 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 5)));

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
            spriteBatch.End();

            // Player_X drifts by up to ±10 per frame and is clamped to the range 0-12800.
            Player_X += MapX;
            if (Player_X < 0) Player_X = 0;
            if (Player_X > 12800) Player_X = (12800);       //MAX HORIZONTAL

            Draw_Screen_FX1(106,3.0f);

            Print_Text(400, 620, "ON AN XBOX LIVE SIGNED IN CONTROLLER", Color.Aqua, 0.2F, 1, 1);

            // The (G_Frame_Counter/5)%6 test is 0 for 5 frames out of every 30, so the text
            // flashes font 1 briefly.
            int Temp_Texture = 0; if ((G_Frame_Counter / 5) % 6 == 0) Temp_Texture = 1;
            // At counter 180, "START" rises from y 1360 to 1360-900=460, and "PRESS" falls from
            // -1320 to -1320+1800=480.
            Print_Text(660, 1360 - G_Splash_Screen_Counter * 5, "START", Color.White, 0.7f, Temp_Texture, 1);
            Print_Text(380, -1320 + G_Splash_Screen_Counter * 10, "PRESS", Color.White, 0.7f, Temp_Texture, 1);
        }

        /// <summary>
        /// The main-menu draw shows the background, two moving sprites, a pulsing logo and the five
        /// options, with the selected option coloured differently.
        /// </summary>
        private void Draw_GAME_STATE_MENU_MAIN()
        {
            int Light = (int)(3 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 2)));
            Light += 3;
            GraphicsDevice.Clear(new Color(Light, Light, Light * 2));	//dark grey

            int MapX = (int)(10 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 5)));
            float MapSizer = 1f + ((float)(Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 4)) * 0.04));

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
            spriteBatch.End();

            Player_X += MapX;
            if (Player_X < 0) Player_X = 0;
            if (Player_X > 12800) Player_X = (12800);       //MAX HORIZONTAL


            Draw_Background();

            float MapY = 0;

            // MapY steps by 4 from 0 to 3996 and wraps every 1000 frames. The sprite moves right
            // at full rate and down at one eighth of it.
            MapY = (G_Frame_Counter * 4) % 4000;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
            spriteBatch.Draw(Textures[110], new Rectangle((int)(-500 + MapY), 100 + (int)MapY / 8, 512, 256), new Rectangle(512, 768, 512, 256), Color.White);
            spriteBatch.End();

            float Wobble = (float)(Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 2)) * 48);
            // The second sprite rises from y 1400 by 2 pixels per frame, wrapping every 1000
            // frames. It sways sideways by up to ±48.
            MapY = (G_Frame_Counter * 2) % 2000;

            // A 16-frame animation that advances every 2 frames, read from a 4x4 grid of 256-pixel
            // cells. For example, Frame 6 gives SourceX 512 and SourceY 256, and the cell is drawn
            // at twice that size.
            int Frame = (G_Frame_Counter / 2) %  16;
            int SourceX, SourceY;
            SourceX = 256; SourceY = 256;

            SourceX = (Frame % 4) * SourceX;
            SourceY = (Frame / 4) * SourceY;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
            spriteBatch.Draw(Textures[93], new Rectangle(900 + (int)Wobble, 1400 - (int)MapY, 512, 512), new Rectangle(SourceX, SourceY, 256, 256), Color.White);
            spriteBatch.End();

            //PRINT MAIN
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
            // The logo scale pulses between 1.4*0.96=1.344 and 1.4*1.04=1.456, so its 600-pixel
            // width draws as about 806 to 874 pixels.
            MapSizer *= 1.4f;
            spriteBatch.Draw(Textures[140], new Rectangle(200, 30, (int)(600 * MapSizer), (int)(230 * MapSizer)), new Rectangle(0, 790, 600, 230), Color.White);
            spriteBatch.End();

            // MapY2 ranges from 0 to 10, so each option's size grows by at most 10/700, about
            // 0.014.
            int MapY2 = (int)(5 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 10)));
            MapY2 += 5;

            string OnOff = "ON"; if (GameAudio.GameMusicOnOff == 0) OnOff = "OFF"; 
            Color Chosen = Color.YellowGreen;
            Color Other = Color.WhiteSmoke;
            // The selected option is drawn in WhiteSmoke and the others in YellowGreen. Option 1
            // uses <=, so any value below 1 also highlights "START GAME".
            Color Color1 = Chosen; if (G_Menu_SelectedOption <= 1) Color1 = Other;
            Color Color2 = Chosen; if (G_Menu_SelectedOption == 2) Color2 = Other;
            Color Color3 = Chosen; if (G_Menu_SelectedOption == 3) Color3 = Other;
            Color Color4 = Chosen; if (G_Menu_SelectedOption == 4) Color4 = Other;
            Color Color5 = Chosen; if (G_Menu_SelectedOption == 5) Color5 = Other;


            Print_Text(300, 350, "START GAME", Color1, 0.45f + ((float)MapY2/700) , 1, 0);
            Print_Text(330, 430, "CONTROLS", Color2, 0.30f + ((float)MapY2 / 700), 1, 0);
            Print_Text(360, 490, "CREDITS", Color3, 0.30f + ((float)MapY2 / 700), 1, 0);
            Print_Text(390, 550, "MUSIC " + OnOff, Color4, 0.30f + ((float)MapY2 / 700), 1, 0);
            Print_Text(420, 610, "QUIT GAME", Color5, 0.23f + ((float)MapY2 / 700), 1, 0);
        }

        /// <summary>
        /// The controls screen draws Textures[102] at full screen and then a flashing line showing
        /// the rumble setting.
        /// </summary>
        private void Draw_GAME_STATE_MENU_CONTROLS()
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);

            spriteBatch.Draw(Textures[102], new Rectangle(0, 0, 1280, 720), Color.White);

            spriteBatch.End();

            // Any non-zero G_Rumble_PowerOnOff shows ON.
            string OnOff = "OFF"; if (G_Rumble_PowerOnOff != 0) OnOff = "ON";
            int Temp_Texture = 0; if ((G_Frame_Counter / 5) % 6 == 0) Temp_Texture = 1;
            Print_Text(420, 600, "y  RUMBLE:" + OnOff, Color.White, 0.5f, Temp_Texture, 1);
        }
    }
}
