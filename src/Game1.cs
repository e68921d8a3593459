/*
 * Runs the level editor and manages a fixed pool of particles. Update_Editor_Input reads keys and
 * the mouse to scroll the view, switch modes with F2, and set the editor's block, layer and cell
 * values. Update_Editor turns mouse clicks into writes on Map_Data or into baddie placement and
 * removal. The Draw_Editor methods show the block sheet, a preview under the cursor and the HUD.
 * All of these share the Editor_* fields and the pixel origin G_Map_Draw_Start_X/Y.
 * Create_Particles_Setup must run before any other particle method, because those index the pool
 * without checking for null slots.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Xml.Serialization;

namespace Blaster
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Constants

        /// <summary>
        /// This is the size of the particle pool. When every slot is in use, Find_Particle_Space
        /// falls back to slot 0 and overwrites it.
        /// </summary>
        const int PARTICLE_MAX_DATA = 1500;

        const int G_MAX_GAMELEVEL = 10;

        const int GAME_STATE_SPLASH_SCREEN = 5; /*loading*/
        const int GAME_STATE_PRESS_START = 10;
        const int GAME_STATE_MENU_MAIN = 20;
        const int GAME_STATE_MENU_CONTROLS = 30;
        const int GAME_STATE_MENU_CREDITS = 35;
        const int GAME_STATE_MENU_HIGHSCORES = 40;
        const int GAME_STATE_MENU_USERSETUP = 50;

        const int GAME_STATE_GAME_INIT_AFTER_MAINMENU = 90;
        const int GAME_STATE_GAME_INIT = 95;
        const int GAME_STATE_GAME_INTRO = 100;
        const int GAME_STATE_GAME_RUNNING = 110;
        const int GAME_STATE_GAME_PAUSED = 120;
        const int GAME_STATE_PAUSED_CONTROLS = 125;
        const int GAME_STATE_GAME_PLAYER_DIED = 130;
        const int GAME_STATE_GAME_OVER = 140;
        const int GAME_STATE_GAME_ENDOFLEVEL = 150;
        const int GAME_STATE_GAME_ENDOFLEVEL_BONUS = 160;
        const int GAME_STATE_GAME_OUTRO = 165;
        const int GAME_STATE_GAME_COMPLETED = 170;

        /// <summary>
        /// F2 cycles through the three editor states in the order 500, then 510, then 600, then
        /// back to 500.
        /// </summary>
        const int GAME_STATE_EDITOR = 500;
        const int GAME_STATE_EDITOR_SELECT_BLOCK = 510;
        const int GAME_STATE_EDITOR_BADDIES = 600;

        /// <summary>
        /// The map size is counted in cells of 64 pixels. Update_Editor ignores any cursor cell
        /// outside this range.
        /// </summary>
        const int MAP_WIDTH = 400;
        const int MAP_HEIGHT = 240;

        /// <summary>
        /// Update_Editor_Input scrolls the view when the mouse moves past these bounds.
        /// </summary>
        const int SCREEN_WIDTH_ACTUAL = 1280;
        const int SCREEN_HEIGHT_ACTUAL = 720;

        const float MAX_PLAYER_ANIM_WALK_FRAME = 16;

        const int BADDIE_MAX_DATA = 200;

        #endregion
        #region Declarations

        #region Particles

        /// <summary>
        /// The pool of particles. A slot counts as free while its Image is 0 or less.
        /// </summary>
        private Class_Particles[] Particle_Data;
        #endregion
        #region Misc

        private Audio GameAudio;
        #endregion
        #region Highscores

        public SaveGameData Player_SaveGameData;
        #endregion
        #region MiniThreads
        object stateobj;
        #endregion
        #region Map

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private Texture2D[] Textures;
        private Class_Baddies[] Baddie_Data;
        private long[] Baddie_Raw_Data;

        private Color[,] Block_ColorData;

        private SpriteFont TextFont_1;
        private SpriteFont TextFont_2;
        private SpriteFont TextFont_3;

        /// <summary>
        /// The map is indexed [x, y] in cells. Paste_A_Block packs one byte per layer into each
        /// value: layer 1 in bits 0–7, layer 0 in bits 8–15, layer 2 in bits 16–23 and layer 3 in
        /// bits 24–31.
        /// </summary>
        private long[,] Map_Data;
        /// <summary>
        /// Update_Editor copies the current mouse state here before it reads a new one. Every
        /// "pressed now, released before" test therefore compares two consecutive Update_Editor
        /// frames.
        /// </summary>
        private MouseState Mouse_Previous;
        private KeyboardState Keys_Previous;

        private GamePadState Gamepad_Current;
        private GamePadState Gamepad_Previous;
        #endregion
        #endregion

        #region Editor Methods

        private void Paste_Group_Blocks(int Mouse_Block_x, int Mouse_Block_y)
        {
            
            // The group holds sheet tiles from TL to BR, counted in 32-pixel sheet cells with 16
            // per row, so tile image = x + y*16. For example, with TL (2,1), BR (4,3) and the
            // mouse at cell (10,10), tile 18 lands at (8,8) and tile 52 lands at (10,10).
            // Editor_Block_Image is left at the BR tile after the loops. If BR lies left of or
            // above TL, no cell is written.
            for (int Group_y = (int)Editor_GrabCoords_TL.Y; Group_y <= (int)Editor_GrabCoords_BR.Y; Group_y++)
            {
                for (int Group_x = (int)Editor_GrabCoords_TL.X; Group_x <= (int)Editor_GrabCoords_BR.X; Group_x++)
                {
                    Editor_Block_Image = Group_x + (Group_y * 16);
                    // The group is anchored at its bottom-right tile. The clicked cell gets the BR
                    // tile and the rest spread up and to the left, so TL sits (BR - TL) cells
                    // above and left of the mouse. Near the map's top or left edge this gives
                    // negative indexes, which Paste_A_Block skips.
                    Paste_A_Block(Mouse_Block_x + Group_x - (int)Editor_GrabCoords_BR.X, Mouse_Block_y + Group_y - (int)Editor_GrabCoords_BR.Y);
                }
            }
            
        }

        /// <summary>
        /// The code checks only for negative indexes. Upper bounds hold because Update_Editor has
        /// already limited the cursor cell, and group pastes only reach up and left from that cell.
        /// </summary>
        private void Paste_A_Block(int Mouse_Block_x, int Mouse_Block_y)
        {
            if ((Mouse_Block_x < 0) | (Mouse_Block_y < 0)) return;
            long Map_Value = Map_Data[Mouse_Block_x, Mouse_Block_y];

            // Each layer first clears its own byte and then adds the image shifted into it. The
            // add is valid only because the image stays within 0..255. For example, cell
            // 0x00112233 on layer 0 with image 0x44 becomes 0x00110033 and then 0x00114433.
            if (Editor_Block_Layer == 0) { Map_Value = Map_Value & ~0x0000FF00L;  /*negative of 0000FF00*/ Map_Value = Map_Value + (Editor_Block_Image*256); }
            if (Editor_Block_Layer == 1) { Map_Value = Map_Value & ~0x000000FFL; /*negative of 000000FF*/ Map_Value = Map_Value + (Editor_Block_Image); }
            if (Editor_Block_Layer == 2) { Map_Value = Map_Value & ~0x00FF0000L; /*negative of 00FF0000*/ Map_Value = Map_Value + (Editor_Block_Image*256*256); }
            // Layer 3 keeps the low 24 bits and puts the image in bits 24–31. Any bits above bit
            // 31 are dropped as well.
            if (Editor_Block_Layer == 3) { Map_Value = Map_Value & 16777215; /*negative of FF000000*/ Map_Value = Map_Value + (Editor_Block_Image * 256 * 256 * 256); }


            Map_Data[Mouse_Block_x, Mouse_Block_y] = Map_Value;

            // Multiplying by 64 turns the cell index into the pixel position of its corner, which
            // is what the SetBlock calls take. Every paste also stamps the current Sx/Sy, Sw and
            // NG editor values onto the cell, overwriting whatever the cell held.
            SetBlock_SxSy(Mouse_Block_x * 64, Mouse_Block_y * 64, Editor_SxSyCoords);
            SetBlock_Sw(Mouse_Block_x * 64, Mouse_Block_y * 64, Editor_Sw_Value);
            SetBlock_NG(Mouse_Block_x * 64, Mouse_Block_y * 64, Editor_NG_Value);
        }


        private void Update_Editor()
        {


            // Leaving the block selector sets this countdown to 10. While it runs down, the mouse
            // state is not even refreshed, so the click that picked a block does not also paint
            // onto the map.
            if (Editor_Wait_Countdown > 0) { Editor_Wait_Countdown--; return; }

            Mouse_Previous = Mouse_Current;
            Mouse_Current = Mouse.GetState();

            // The cursor cell is the pixel origin plus the mouse pixel, divided by 64. For
            // example, an origin of 640 and a mouse X of 100 give 740 / 64 = cell 11.
            int Mouse_Block_x = ((G_Map_Draw_Start_X + Mouse_Current.X) / 64);
            int Mouse_Block_y = ((G_Map_Draw_Start_Y + Mouse_Current.Y) / 64);


            // The mouse can leave the window and report negative coordinates, or the view can
            // scroll past the map's far edge, and this stops editing outside the map.
            if (Mouse_Block_x < 0) return;
            if (Mouse_Block_y < 0) return;
            if (Mouse_Block_x >= MAP_WIDTH) return;
            if (Mouse_Block_y >= MAP_HEIGHT) return;

            if(Game_State == GAME_STATE_EDITOR)
            {
                // This check is not edge-triggered, so holding C clears the level again on every
                // frame.
                if (Keys_Current.IsKeyDown(Keys.C))//clear ALL data
                {
                    Clear_LevelData(0);//Level 0 has clear as default, we can load Level0 data
                }


                // Painting has no press-edge check, so holding the button paints on every frame
                // and dragging draws a stroke. Group mode applies only when
                // Editor_GrabCoords_Active is exactly 1.
                if (Mouse_Current.LeftButton == ButtonState.Pressed) 
                { 
                    if (Editor_GrabCoords_Active != 1) Paste_A_Block(Mouse_Block_x, Mouse_Block_y);
                    if (Editor_GrabCoords_Active == 1) Paste_Group_Blocks(Mouse_Block_x, Mouse_Block_y);
                }
            }

            if (Game_State == GAME_STATE_EDITOR_BADDIES)
            {
                // Baddie edits fire once per click. They use the exact pixel under the cursor, not
                // the snapped cell, even though the preview is drawn snapped to the grid.
                if (Mouse_Current.LeftButton == ButtonState.Pressed && Mouse_Previous.LeftButton == ButtonState.Released)
                {
                    Create_A_Baddie(Editor_Block_Image, new Vector2(G_Map_Draw_Start_X + Mouse_Current.X, G_Map_Draw_Start_Y + Mouse_Current.Y));
                }
                if (Mouse_Current.RightButton == ButtonState.Pressed && Mouse_Previous.RightButton == ButtonState.Released)
                {
                    Clear_A_Single_Baddie_Data(new Vector2(G_Map_Draw_Start_X + Mouse_Current.X, G_Map_Draw_Start_Y + Mouse_Current.Y));
                }

                if (Keys_Current.IsKeyDown(Keys.C))//clear ALL data
                {
                    Clear_ALL_Baddie_Data();
                }
            }

        }//void update
       
        /// <summary>
        /// The player position serves as the centre of the view. Pushing the mouse past a screen
        /// edge moves it by one cell (64 px) per frame, except while the block sheet is open.
        /// </summary>
        private void Update_Editor_Input()
        {
            if (Game_State != GAME_STATE_EDITOR_SELECT_BLOCK)
            {
                if (Mouse_Current.X < 0) Player_X -= 64;
                if (Mouse_Current.X > SCREEN_WIDTH_ACTUAL) Player_X += 64;
                if (Mouse_Current.Y < 0) Player_Y -= 64;
                if (Mouse_Current.Y > SCREEN_HEIGHT_ACTUAL) Player_Y += 64;
            }

           // The origin is the player position minus half the screen, truncated to whole cells,
           // multiplied back to pixels and clamped at 0. For example, Player_X 1000 gives (360 /
           // 64) = 5, so 320. Player_X 600 gives -40 / 64 = 0, which truncates toward zero, so 0.
           G_Map_Draw_Start_X = (int)(Player_X - (1280 / 2)) / 64;
           G_Map_Draw_Start_Y = (int)(Player_Y - (720 / 2)) / 64;
            G_Map_Draw_Start_X*=64;
            G_Map_Draw_Start_Y*=64;
            if (G_Map_Draw_Start_X < 0) G_Map_Draw_Start_X = 0;
            if (G_Map_Draw_Start_Y < 0) G_Map_Draw_Start_Y = 0;



            if (Game_State == GAME_STATE_EDITOR_SELECT_BLOCK)
            {
                // A plain click picks whatever Editor_Block_Image currently holds.
                // Draw_Editor_Mouse sets that value from the hovered sheet cell on each frame, so
                // the pick depends on the draw having run.
                if (Keys_Current.IsKeyUp(Keys.G) && Mouse_Current.LeftButton == ButtonState.Pressed)
                {
                    Game_State = GAME_STATE_EDITOR;
                    Editor_Wait_Countdown = 10;
                    return;
                }

                // With G held, two separate clicks record the group's corners, first TL and then
                // BR. The division leaves fractions that later (int) casts truncate, so a click at
                // (100,70) gives (3.125, 2.1875), which is sheet cell (3,2).
                if (Keys_Current.IsKeyDown(Keys.G) && Mouse_Current.LeftButton == ButtonState.Pressed && Mouse_Previous.LeftButton == ButtonState.Released)
                {
                    // Corners are taken only on the 512-pixel sheet, as the hovered pick is.
                    if (Mouse_Current.X >= 512 | Mouse_Current.Y >= 512) return;
                    if (Editor_GrabCoords_ClickCounter == 0)
                    {
                        Editor_GrabCoords_ClickCounter = 1;
                        Editor_GrabCoords_TL = new Vector2(Mouse_Current.X, Mouse_Current.Y) / 32;
                        Editor_Last_Command = "Group Block Mode Top Left:";
                        return;
                    }
                    if (Editor_GrabCoords_ClickCounter == 1)
                    {
                        Editor_GrabCoords_ClickCounter = 0;
                        Editor_GrabCoords_BR = new Vector2(Mouse_Current.X, Mouse_Current.Y) / 32;
                        Editor_Last_Command = "Group Block Mode Bottom Right:";
                        Game_State = GAME_STATE_EDITOR;
                        Editor_Wait_Countdown = 10;
                        Editor_GrabCoords_Active = 1;
                        return;
                    }
                    return;
                }

            }


            // The toggle flips between 0 and 1 on the press edge of G. It requires the mouse to be
            // released, so holding G to pick corners does not also flip group mode.
            if (Keys_Current.IsKeyDown(Keys.G) && Keys_Previous.IsKeyUp(Keys.G) && Mouse_Current.LeftButton == ButtonState.Released)
            {
                Editor_GrabCoords_Active = 1 - Editor_GrabCoords_Active;
                Editor_Last_Command = "Group Block Mode On/Off: " + Editor_GrabCoords_Active;
            }

            if (Keys_Current.IsKeyDown(Keys.F2) && Keys_Previous.IsKeyUp(Keys.F2))
            {
                // Each mode reads Editor_Block_Image differently, as a tile index or as a baddie
                // type. The value is reset to 1 on every mode switch.
                Editor_Block_Image = 1;

                if (Game_State == GAME_STATE_EDITOR) { Game_State = GAME_STATE_EDITOR_SELECT_BLOCK; Editor_Last_Command = "Block Selector"; }
                else if (Game_State == GAME_STATE_EDITOR_SELECT_BLOCK) { Game_State = GAME_STATE_EDITOR_BADDIES; Editor_Last_Command = "Baddie Editor"; }
                else if (Game_State == GAME_STATE_EDITOR_BADDIES) { Game_State = GAME_STATE_EDITOR; Editor_Last_Command = "Main Level Editor"; }
            }

            // Holding P rewrites the start point on every frame. There is no press-edge check.
            if (Keys_Current.IsKeyDown(Keys.P))
            {
                Editor_Set_Player_Startpoint();
            }


			if (Keys_Current.IsKeyDown(Keys.D1) && Keys_Previous.IsKeyUp(Keys.D1))
            {
                Editor_Set_SxSyCoords( ); 
            }

            if (Keys_Current.IsKeyDown(Keys.D2) && Keys_Previous.IsKeyUp(Keys.D2))
            {
                // Sw cycles through 0..7. NG, below, steps through 0, 2, 4, 6, 8, 10 and then
                // wraps to 0.
                Editor_Sw_Value++; if (Editor_Sw_Value > 7) Editor_Sw_Value = 0;
                Editor_Last_Command = "Editor Sw Value: " + Editor_Sw_Value;
            }
            if (Keys_Current.IsKeyDown(Keys.D3) && Keys_Previous.IsKeyUp(Keys.D3))
            {
                Editor_NG_Value+=2; if (Editor_NG_Value > 10) Editor_NG_Value = 0;
                Editor_Last_Command = "Editor NG Value: " + Editor_NG_Value;
            }
            if (Keys_Current.IsKeyDown(Keys.I) && Keys_Previous.IsKeyUp(Keys.I))
            {
                Editor_Get_SxSySwNG();
            }






            // The layer cycles through 0..3. The cursor preview draws layer 3 as a pickup instead
            // of a block.
            if (Keys_Current.IsKeyDown(Keys.B) && Keys_Previous.IsKeyUp(Keys.B))
            {
                Editor_Block_Layer++; if (Editor_Block_Layer > 3) Editor_Block_Layer = 0;
                Editor_Last_Command = "Active Layer: " + Editor_Block_Layer;
            }



            // Load and save are not edge-triggered, so they repeat on every frame while the key is
            // held. Level and baddie data share the same "Level" + number name.
            if (Keys_Current.IsKeyDown(Keys.L))
            {
                Editor_Last_Command = "Loaded Level Data Level " + Editor_LevelNumber + "";
                Load_LevelData("Level" + Editor_LevelNumber);
                Load_BaddieData("Level" + Editor_LevelNumber);
            }

            if (Keys_Current.IsKeyDown(Keys.S))
            {
                Editor_Last_Command = "Saved Level Data Level " + Editor_LevelNumber + "";
                Save_LevelData("Level" + Editor_LevelNumber);
                Save_BaddieData("Level" + Editor_LevelNumber);
            }




            // ScrollWheelValue is cumulative, so the frame-to-frame difference divided by 25 gives
            // the amount scrolled. Rolling the wheel so the value falls, for example from 240 to
            // 120, gives 4.8 and steps the image up. Because the "plus released" check is true
            // while no key is held, the wheel steps once on every frame that it moves.
            float mWheel = (Mouse_Previous.ScrollWheelValue - Mouse_Current.ScrollWheelValue) / 25f;
            bool sticky_key_bool = false;
            if (Keys_Current.IsKeyDown(Keys.OemPlus) || mWheel > 1)
            {
                sticky_key_bool = true;
                // The first press steps once. After the key has been held for more than 30 frames,
                // it steps every frame. The image wraps within 0..255 to fit one byte of the map cell.
                if (Keys_Previous.IsKeyUp(Keys.OemPlus) || Editor_Sticky_Key_Counter > 30)
                {
                    Editor_Block_Image++; if (Editor_Block_Image > 255) Editor_Block_Image = 0;
                }
            }
            if (Keys_Current.IsKeyDown(Keys.OemMinus) || mWheel < -1)
            {
                sticky_key_bool = true;
                if (Keys_Previous.IsKeyUp(Keys.OemMinus) || Editor_Sticky_Key_Counter > 30)
                {
                    Editor_Block_Image--; if (Editor_Block_Image < 0) Editor_Block_Image = 255;
                }
            }

            // The repeat counter runs only while plus, minus or the wheel is active. It returns to
            // 0 on the first frame when none of them is.
            if (!sticky_key_bool) Editor_Sticky_Key_Counter = 0; else Editor_Sticky_Key_Counter++;
        }//end void EditorInput

        private void Editor_Get_SxSySwNG()
        {
            // This passes pixel coordinates, rather than cell indexes, of the cell that painting
            // writes. The Get/Set calls take pixels, matching Paste_A_Block's *64.
            int Mouse_Block_x = (G_Map_Draw_Start_X + Mouse_Current.X);
            int Mouse_Block_y = (G_Map_Draw_Start_Y + Mouse_Current.Y);

            // The cell's values are copied into the editor fields, so later pastes stamp them onto
            // other cells.
            Editor_SxSyCoords = GetBlock_SxSy(Mouse_Block_x, Mouse_Block_y);
            Editor_Sw_Value = GetBlock_Sw(Mouse_Block_x, Mouse_Block_y);
            Editor_NG_Value = GetBlock_NG(Mouse_Block_x, Mouse_Block_y);

            Editor_Last_Command = "Get SxSySwNG: " + Editor_SxSyCoords + "," + Editor_Sw_Value + "," + Editor_NG_Value;
        }

        private void Editor_Set_SxSyCoords()
        {
            // Adding 32 rounds to the nearest cell corner rather than taking the cell under the
            // cursor. With an origin of 0, mouse X 100 gives 132 / 64 = 2, while painting would
            // use cell 1.
            int Mouse_Block_x = (G_Map_Draw_Start_X + (Mouse_Current.X + 32));
            int Mouse_Block_y = (G_Map_Draw_Start_Y + (Mouse_Current.Y + 32));
            Editor_SxSyCoords = new Vector2(Mouse_Block_x / 64, Mouse_Block_y / 64);
            Editor_Last_Command = "Set Block SxSy Value" + (Mouse_Block_x/64) + "," + (Mouse_Block_y / 64);
        }
        private void Editor_Set_Player_Startpoint()
        {
            // This is the same nearest-corner rounding as Editor_Set_SxSyCoords. The result
            // matches the combined form whenever the origin is a multiple of 64. The start cell is
            // stored as the Sx/Sy value of the cell at pixel (0,0).
            int Mouse_Block_x = (G_Map_Draw_Start_X/64) + ((Mouse_Current.X + 32)/64);
            int Mouse_Block_y = (G_Map_Draw_Start_Y/64) + ((Mouse_Current.Y + 32)/64);
            SetBlock_SxSy(0, 0, new Vector2(Mouse_Block_x , Mouse_Block_y));
            Editor_Last_Command = "Set start point " + (Mouse_Block_x) + "," + (Mouse_Block_y);
        }  

        #endregion

        #region Editor Drawing

        private void Draw_Editor()
        {
            // The sheet is drawn before the cursor so that the pointer and preview appear on top
            // of it.
            if (Game_State == GAME_STATE_EDITOR_SELECT_BLOCK) { Draw_Editor_Select_Block(); }
            Draw_Editor_Mouse();
        }

        private void Draw_Editor_Select_Block()
        {
            // Clearing the whole screen means the sheet replaces the map view for as long as the
            // selector is open.
            GraphicsDevice.Clear(Color.DarkViolet);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);
            if (Editor_Block_Layer != 3)
            {
                // The texture index is 40, plus 10 per layer and the graphics set. Layer 3
                // ignores the graphics set. The whole 1024x1024 sheet is drawn scaled to 512x512.
                spriteBatch.Draw(Textures[40 + G_GraphicsSet_InUse + (Editor_Block_Layer*10)], new Rectangle(0, 0, 512, 512), new Rectangle(0, 0, 1024, 1024), Color.White);
            }
            else spriteBatch.Draw(Textures[40  + (Editor_Block_Layer * 10)], new Rectangle(0, 0, 512, 512), new Rectangle(0, 0, 1024, 1024), Color.White);

            spriteBatch.End();
        }

        private void Draw_Editor_Mouse()
        {

            int Mouse_Block_x = ((G_Map_Draw_Start_X + Mouse_Current.X) / 64);
            int Mouse_Block_y = ((G_Map_Draw_Start_Y + Mouse_Current.Y) / 64);

            int Mouse_Screen_Block_x = (Mouse_Current.X / 64);
            int Mouse_Screen_Block_y = (Mouse_Current.Y / 64);

            int MapStart_Block_x = G_Map_Draw_Start_X / 64;
            int MapStart_Block_y = G_Map_Draw_Start_Y / 64;

            // These offsets shift the preview to the map's grid. When the origin is a multiple of
            // 64, as Update_Editor_Input makes it, both offsets are 0.
            int MapStart_G_Map_Draw_Start_X = G_Map_Draw_Start_X % 64;
            int MapStart_G_Map_Draw_Start_Y = G_Map_Draw_Start_Y % 64;


            if (Game_State == GAME_STATE_EDITOR)
            {

                if (Editor_Block_Layer <= 2) 
                {
                    if (Editor_GrabCoords_Active == 0)
                    {
                        Draw_A_Block(Editor_Block_Image, (Mouse_Screen_Block_x * 64) - MapStart_G_Map_Draw_Start_X, (Mouse_Screen_Block_y * 64) - MapStart_G_Map_Draw_Start_Y, Color.White, Editor_Block_Layer);
                    }
                    else
                    {
                        // The preview uses the same BR-anchored placement as Paste_Group_Blocks,
                        // so the outline shown is exactly the set of cells a click would write.
                        for (int Group_y = (int)Editor_GrabCoords_TL.Y; Group_y <= (int)Editor_GrabCoords_BR.Y; Group_y++)
                        {
                            for (int Group_x = (int)Editor_GrabCoords_TL.X; Group_x <= (int)Editor_GrabCoords_BR.X; Group_x++)
                            {
                                Draw_A_Block(Group_x + (Group_y * 16), ((Mouse_Screen_Block_x + Group_x - (int)Editor_GrabCoords_BR.X) * 64) - MapStart_G_Map_Draw_Start_X, ((Mouse_Screen_Block_y + Group_y - (int)Editor_GrabCoords_BR.Y) * 64) - MapStart_G_Map_Draw_Start_Y, Color.White, Editor_Block_Layer);
                            }
                        }
                    }
                }
                else
                {
                    Draw_A_PickUp(Editor_Block_Image, (Mouse_Screen_Block_x * 64) - MapStart_G_Map_Draw_Start_X, (Mouse_Screen_Block_y * 64) - MapStart_G_Map_Draw_Start_Y, Color.White, Editor_Block_Layer);
                }
                
                Print_Small(new Vector2(Mouse_Current.X, Mouse_Current.Y), "[" + Editor_Block_Image + "]" + Editor_Block_Layer, Color.White); //block

            }//editor mode


            if (Game_State == GAME_STATE_EDITOR_SELECT_BLOCK)
            {

                // The sheet is drawn at 512 px with 32-pixel cells, 16 per row. Mouse (100,70)
                // gives 2*16 + 3 = 35, and the largest possible value is 15*16 + 15 = 255. Because
                // the test uses > 0, a pointer at exactly pixel 0 picks nothing.
                if (Mouse_Current.X > 0 && Mouse_Current.X < 512 && Mouse_Current.Y > 0 && Mouse_Current.Y < 512)
                {
                    Editor_Block_Image = ((Mouse_Current.Y / 32) * 16) + (Mouse_Current.X / 32);
                    if(Editor_Block_Layer != 3) Draw_A_Block(Editor_Block_Image, 12 * 50, 8 * 41, Color.White, Editor_Block_Layer); //top right preview

                }
                Print(new Vector2(Mouse_Current.X, Mouse_Current.Y), "^", Color.White); //mouse pointer

            }
            
            if (Game_State == GAME_STATE_EDITOR_BADDIES)
            {
                // The baddie preview snaps to the grid, but placement in Update_Editor uses the
                // exact pixel.
                Draw_A_Baddie(Editor_Block_Image, (Mouse_Screen_Block_x * 64) - MapStart_G_Map_Draw_Start_X, (Mouse_Screen_Block_y * 64) - MapStart_G_Map_Draw_Start_Y, Color.White); //block
                Print(new Vector2(Mouse_Current.X, Mouse_Current.Y), "B" + Editor_Block_Image, Color.White); //mouse pointer

            }

        }//void

        private void Draw_Editor_HUD()
        {
            // The coordinates use the same +32 rounding as the start-point and Sx/Sy setters, so
            // the HUD shows the cell that P or 1 would store.
            int Mouse_Block_x = (G_Map_Draw_Start_X / 64) + ((Mouse_Current.X + 32) / 64);
            int Mouse_Block_y = (G_Map_Draw_Start_Y / 64) + ((Mouse_Current.Y + 32) / 64);
            Print_Small(new Vector2(490, 40), "Last Command: " + Editor_Last_Command, Color.AliceBlue);
            Print_Small(new Vector2(30, SCREEN_HEIGHT_ACTUAL - 80), "Level: " + Editor_LevelNumber + " / Editor: " + Game_State, Color.Red);
            Print_Small(new Vector2(880 , SCREEN_HEIGHT_ACTUAL - 80 ), "Enemy Count: " + G_Baddies_Count, Color.Red);
            
            Print_Small(new Vector2(80, 10), "xy:" + Mouse_Block_x + "," + Mouse_Block_y, Color.Red);
            Print_Small(new Vector2(80, 30), "Sw(" + Editor_Sw_Value + ") : NG(" + Editor_NG_Value + ")", Color.Red);
            Print_Small(new Vector2(80, 50), "Sx(" + Editor_SxSyCoords.X + ") : Sy(" + Editor_SxSyCoords.Y + ")", Color.Red);
        }

        #endregion

        #region Particles

        private void Create_Particles_Setup()
        {
            // Every slot gets an object up front, so the create methods can assign fields without
            // null checks.
            Particle_Data = new Class_Particles[PARTICLE_MAX_DATA];
            for (int Particle_I = 0; Particle_I < PARTICLE_MAX_DATA; Particle_I++)
            {
                Particle_Data[Particle_I] = new Class_Particles();
            }
        }
        private void Particles_Clear_All()
        {
            for (int Particle_I = 0; Particle_I < PARTICLE_MAX_DATA; Particle_I++)
            {
                // An Image of -1 marks the slot as free, and the coordinates move it off-screen.
                Particle_Data[Particle_I].Image = -1;
                Particle_Data[Particle_I].Coords = new Vector2(-1000, -1000);
            }
           
        }

        /// <summary>
        /// This is a linear scan that returns the first slot whose Image is 0 or less. When the
        /// pool is full it returns 0.
        /// </summary>
        private int Find_Particle_Space()
        {
            for (int Particle_I = 0; Particle_I < PARTICLE_MAX_DATA; Particle_I++)
            {
                if(Particle_Data[Particle_I].Image <= 0)
                {
                    return Particle_I;
                }
            }
            return 0;
        }

        private void Create_A_Particle_GunFlash(Vector2 Coords, int Flash_Direction, int Size)
        {
            Random Rand = new Random();

            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_GUN_FLASH_1;

            // Rand.Next(4) gives 0..3, so the base images are 113..116. Aiming up (negative angle)
            // adds 4 to give 117..120, and aiming down adds 8 to give 121..124. Each case also
            // shifts the flash to the muzzle.
            int ImageNum = 1 + Rand.Next(4);
            ImageNum += 112;

            if (Player_Gun_Angle < 0) { ImageNum += 4; Coords = Coords + new Vector2(0, -36); } //up
            if (Player_Gun_Angle > 0) { ImageNum += 8; Coords = Coords + new Vector2(-Flash_Direction * 4, +32); } //down

            Particle_Data[Px].Image = ImageNum;
            Particle_Data[Px].Coords = Coords;
            // The countdown of 2 keeps the flash very short. Its vertical velocity copies the
            // player's, so it moves with the jumping or falling player.
            Particle_Data[Px].CountDown = 2;
            Particle_Data[Px].DirectionX = Flash_Direction;
            Particle_Data[Px].Size = Size;
            Particle_Data[Px].Velocity = new Vector2(0, Player_Velocity.Y);
            Particle_Data[Px].AlphaValue = 1;

        }
        private void Create_A_Particle_GunSmoke_1(Vector2 Coords, int Flash_Direction)
        {
            int Px = Find_Particle_Space();
            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_GUN_SMOKE_1;
            int ImageNum = 1;
            Particle_Data[Px].Image = ImageNum;
            Particle_Data[Px].Coords = Coords;

            // The smoke starts with no velocity and has the longest countdown of these particles,
            // at 45.
            Particle_Data[Px].CountDown = 45;
            Particle_Data[Px].DirectionX = Flash_Direction;
            Particle_Data[Px].Size = 24;
            Particle_Data[Px].Velocity = new Vector2(0, 0);
            Particle_Data[Px].AlphaValue = 1;
        }

        private void Create_A_Particle_FlamerThrower_1(Vector2 Coords, int Flash_Direction)
        {
            int Px = Find_Particle_Space();
            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_FLAMETHROWER_FIRE_1;
            int ImageNum = 14;
            Particle_Data[Px].Image = ImageNum;
            Particle_Data[Px].Coords = Coords;

            // The direction comes from Player_Direction_X, so the flame travels 14 per step in the
            // way the player faces, at 0.8 alpha.
            Particle_Data[Px].CountDown = 25;
            Particle_Data[Px].DirectionX = Player_Direction_X;
            Particle_Data[Px].Size = 20;
            Particle_Data[Px].Velocity = new Vector2(Player_Direction_X * 14, 0);
            Particle_Data[Px].AlphaValue = 0.8f;
        }

        private void Create_A_Particle_JetPack_1()
        {
            int Px = Find_Particle_Space();
            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_JETPACK_1;
            int ImageNum = 14;
            Particle_Data[Px].Image = ImageNum;
            // The puff starts 24 px behind the player's facing side and 51 px above Player_Y,
            // offset backward by half the player's horizontal speed.
            Particle_Data[Px].Coords = new Vector2(Player_X + (Player_Direction_X * -24) - (Player_Velocity.X/2), Player_Y - 51);

            Particle_Data[Px].CountDown = 25;
            Particle_Data[Px].DirectionX = Player_Direction_X;
            Particle_Data[Px].Size = 22;
            // It drifts backward by 1 plus half the player's horizontal speed, with a vertical
            // component of 2.
            Particle_Data[Px].Velocity = new Vector2(-Player_Direction_X + (Player_Velocity.X/2), 2  );
            Particle_Data[Px].AlphaValue = 1;
        }

        #endregion
    }//class end
}//namespace end
