/*
 * Does tile-level work for the game. It turns electric beams on and off by writing beam tiles into
 * map layer 2, and draws static, animated and pickup tiles from 64-pixel sprite sheets. It loads
 * and saves the whole map as a flat binary file, draws text, runs the Xbox sign-in and
 * storage-device flow behind save games, and keeps the baddie slot table. Map_Data is shared by
 * the level file routines, and G_StorageMode links Update_Storage to the asynchronous device
 * selector: -1 is idle, 0 means a selector is pending, and the save and load routines set it back
 * to -1. Each draw helper opens and closes its own SpriteBatch, so none may be called inside
 * another Begin/End pair.
 */
namespace Blaster
{
    using System;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using Microsoft.Xna.Framework.Storage;
    using System.IO;
    using System.Xml.Serialization;



    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Walks downward from the tile below the switch block, drawing or erasing up to 10 beam
        /// tiles. The probe is the tile's horizontal centre (x*64+32) at its top edge, in pixel
        /// coordinates.
        /// </summary>
        private void Block_CreateRemove_Electric_DOWN(int Block_Location_x, int Block_Location_y, int Block_Sw_Value)
        {
            int Temp_Answer = 0;

            // A value of 7 makes the beam blink: it is on for 17 of every 30 steps of
            // G_Frame_Counter/5, and the x*3 term shifts the phase per column. For example, at
            // frame 50 with x=2, (10+6)%30 is 16, so the beam is on; at frame 100, (20+6)%30 is
            // 26, so it is off.
            if (Block_Sw_Value == 7)
            {
                if( ((G_Frame_Counter/5) + Block_Location_x * 3)%30 < 17) Block_Sw_Value = 1;
                else Block_Sw_Value = 0;
            }

            for (int ii = 0; ii < 10; ii++)
            {
                // The beam stops at the first tile whose layer-1 value is non-zero, so walls cut
                // it short and tiles beyond them are left untouched.
                Temp_Answer = Check_Map_Value_Layer_1((Block_Location_x * 64) + 32, ((Block_Location_y + 1 + ii) * 64));
                if (Temp_Answer != 0) return;

                // 240 is written as the vertical beam tile and 0 clears it, so the same
                // walk both draws and erases the beam.
                if (Block_Sw_Value != 0) Set_A_Block(Block_Location_x, Block_Location_y + 1 + ii, 2, 240);
                else Set_A_Block(Block_Location_x, Block_Location_y + 1 + ii, 2, 0);
            }
        }

        /// <summary>
        /// Mirror of the downward beam: it walks rows y-1, y-2 … up to 10 tiles, probing each
        /// tile's top edge at the column centre.
        /// </summary>
        private void Block_CreateRemove_Electric_UP(int Block_Location_x, int Block_Location_y, int Block_Sw_Value)
        {
            int Temp_Answer = 0;

            // Same blink rule as the other beam directions, so beams on the same column with value
            // 7 pulse in step.
            if (Block_Sw_Value == 7)
            {
                if (((G_Frame_Counter / 5) + Block_Location_x * 3) % 30 < 17) Block_Sw_Value = 1;
                else Block_Sw_Value = 0;
            }

            for (int ii = 0; ii < 10; ii++)
            {
                Temp_Answer = Check_Map_Value_Layer_1((Block_Location_x * 64) + 32, ((Block_Location_y - 1 - ii) * 64));
                if (Temp_Answer != 0) return;

                if (Block_Sw_Value != 0) Set_A_Block(Block_Location_x, Block_Location_y - 1 - ii, 2, 240);
                else Set_A_Block(Block_Location_x, Block_Location_y - 1 - ii, 2, 0);
            }
        }

        /// <summary>
        /// Horizontal beams probe the left edge of each tile and its vertical centre (+32). They
        /// write 241 rather than 240, so the vertical and horizontal beam values
        /// stay distinct.
        /// </summary>
        private void Block_CreateRemove_Electric_RIGHT(int Block_Location_x, int Block_Location_y, int Block_Sw_Value)
        {
            // Scratch holder for the layer-1 probe result; any non-zero value ends the walk.
            int Temp_Answer = 0;

            // Blink rule shared by all four directions; the phase depends only on the column, so
            // blocks in one column stay in step.
            if (Block_Sw_Value == 7)
            {
                if (((G_Frame_Counter / 5) + Block_Location_x * 3) % 30 < 17) Block_Sw_Value = 1;
                else Block_Sw_Value = 0;
            }

            // Up to 10 tiles to the right of the switch block are filled, fewer if a solid layer-1
            // tile comes first.
            for (int ii = 0; ii < 10; ii++) 
            { 
                Temp_Answer = Check_Map_Value_Layer_1((Block_Location_x + 1 + ii) * 64, (Block_Location_y * 64)+32);
                if (Temp_Answer != 0) return;

                if (Block_Sw_Value != 0) Set_A_Block(Block_Location_x + 1 + ii, Block_Location_y, 2, 241);
                else Set_A_Block(Block_Location_x + 1 + ii, Block_Location_y, 2, 0);
            }
        }

        /// <summary>
        /// Leftward counterpart of the right beam: it probes the left edge of each tile at its
        /// vertical centre and writes 241 or 0.
        /// </summary>
        private void Block_CreateRemove_Electric_LEFT(int Block_Location_x, int Block_Location_y, int Block_Sw_Value)
        {
            int Temp_Answer = 0;

            if (Block_Sw_Value == 7)
            {
                if (((G_Frame_Counter / 5) + Block_Location_x * 3) % 30 < 17) Block_Sw_Value = 1;
                else Block_Sw_Value = 0;
            }

            for (int ii = 0; ii < 10; ii++)
            { 
                // Columns are visited from x-1 outward, so the nearest blocking tile ends the
                // beam.
                Temp_Answer = Check_Map_Value_Layer_1((Block_Location_x - 1 - ii) * 64, (Block_Location_y * 64) + 32);
                if (Temp_Answer != 0) return;

                if (Block_Sw_Value != 0) Set_A_Block(Block_Location_x - 1 - ii, Block_Location_y, 2, 241);
                else Set_A_Block(Block_Location_x - 1 - ii, Block_Location_y, 2, 0);
            }
        }

        /// <summary>
        /// Draws one 64x64 tile from a sheet laid out 16 tiles wide. Image 35, for example, gives
        /// column 3 and row 2, which is source rectangle (192,128).
        /// </summary>
        private void Draw_A_Block(int Image, int Screen_X, int Screen_Y, Color Block_Color, int LayerSetToUse)
        {
            int Display_Set_X = Image % 16;
            int Display_Set_Y = Image / 16;

            // Each call begins and ends its own batch, so it must not be called while another
            // SpriteBatch Begin is open.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            // The texture slot is found from base slot 40 plus the active graphics set, with
            // each layer set 10 slots further on. The choice of graphics set and layer therefore
            // depends on that spacing in Textures.
            spriteBatch.Draw(Textures[(40 + G_GraphicsSet_InUse) + LayerSetToUse * 10], new Rectangle(Screen_X, Screen_Y, 64, 64), new Rectangle(Display_Set_X * 64, Display_Set_Y * 64, 64, 64), Block_Color);

            spriteBatch.End();

        }

        private void Draw_Animated_Block(int Image, int Screen_X, int Screen_Y, Color Block_Color, int Bx, int By) { Draw_Animated_Block(Image, Screen_X, Screen_Y, Block_Color, Bx, By, 0); }

        /// <summary>
        /// Picks the animation frame from the base Image value and the frame counter, and for some
        /// bases from the player's position, then draws from the sheet at Textures[73 +
        /// G_GraphicsSet_InUse]. The short overload passes a switch value of 0.
        /// </summary>
        private void Draw_Animated_Block(int Image, int Screen_X, int Screen_Y, Color Block_Color, int Bx, int By, int Block_Sw_Value)
        {
            int Display_Set_X = 0;
            int Display_Set_Y = 0;

            int Eye_Animator_X = 0;
            int Eye_Animator_Y = 0;
            int Eye_Animator_R = 0;




            // Bases below 96 cycle through 16 frames at one frame per 6 game frames. Adding By
            // offsets the phase row by row, so blocks in different rows do not animate in unison.
            if (Image < 96)
            {
                Image = Image + ((G_Frame_Counter / 6 + By) %16);
            }
            else if (Image == 96)
            {
                // Horizontal offset of the player from the block centre, in 32-pixel steps,
                // clamped to -8..7. A player 100 px to the right gives 3, so Image becomes
                // 96+11=107, and the full range of frames is 96..111.
                Eye_Animator_X = (int)((Player_X - (Bx*64) - 32) / 32);
                if (Eye_Animator_X < -8) Eye_Animator_X = -8;
                if (Eye_Animator_X > 7) Eye_Animator_X = 7;

                Image = Image + ((8 + Eye_Animator_X) % 16);
            }
            else if (Image == 112)
            {
                Eye_Animator_X = (int)((Player_X - (Bx * 64) - 32) / 32);
                // Squared distance to the player in 32-pixel units. Above 64, which is more than 8
                // units or 256 px, it plays frames 120..127 slowly (every 16 frames); nearer, it
                // plays 112..119 four times faster.
                Eye_Animator_Y = (int)((Player_Y - (By * 64) - 32) / 32);
                Eye_Animator_R = (int)(Eye_Animator_X * Eye_Animator_X) + (int)(Eye_Animator_Y * Eye_Animator_Y);

                if (Eye_Animator_R > 64) Image = Image + 8 + ((G_Frame_Counter / 16 + By) % 8);
                else Image = Image + ((G_Frame_Counter / 4 + By) % 8);
            }

            // The sheet cell is worked out here for the ordinary cases. The 128..131 and 242
            // branches below replace it with their own layout.
            Display_Set_X = Image % 16;
            Display_Set_Y = Image / 16;

            // Values 128..131 are the four quarters of a 2x2-tile animation: 16 frames laid out 8
            // across in 2x2 blocks starting at row 8. At frame 50, frame 10 gives (4,10) for 128
            // and (5,11) for 131. Image is reassigned to 0..15 here, so the later checks cannot
            // also match.
            if (Image == 128)
            {
                Image = (G_Frame_Counter / 5) % 16;
                Display_Set_X = (Image % 8) * 2;
                Display_Set_Y = 8 + (Image / 8) * 2;
            }
            if (Image == 129)
            {
                Image = (G_Frame_Counter / 5) % 16;
                Display_Set_X = (Image % 8) * 2 + 1;
                Display_Set_Y = 8 + (Image / 8) * 2;
            }
            if (Image == 130)
            {
                Image = (G_Frame_Counter / 5) % 16;
                Display_Set_X = (Image % 8) * 2;
                Display_Set_Y = 8 + (Image / 8) * 2 + 1;
            }
            if (Image == 131)
            {
                Image = (G_Frame_Counter / 5) % 16;
                Display_Set_X = (Image % 8) * 2 + 1;
                Display_Set_Y = 8 + (Image / 8) * 2 + 1;
            }

            // The switch value picks between two loops on row 12: frames 0..3 every 10 game frames
            // when non-zero, or frames 4..15 every 6 game frames when zero.
            if (Image == 242)
            {
                if (Block_Sw_Value != 0)
                {
                    Image = (G_Frame_Counter / 10) % 4;
                }
                else Image = (G_Frame_Counter / 6) % 12 + 4;

                Display_Set_X = Image % 16;
                Display_Set_Y = 12;
            }


            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            spriteBatch.Draw(Textures[(73 + G_GraphicsSet_InUse)], new Rectangle(Screen_X, Screen_Y, 64, 64), new Rectangle(Display_Set_X * 64, Display_Set_Y * 64, 64, 64), Block_Color);

            spriteBatch.End();
        }

        /// <summary>
        /// Pickups whose base is 1 or one of the listed row starts animate across their 16-frame
        /// row; any other value draws as a fixed frame from Textures[70].
        /// </summary>
        private void Draw_A_PickUp(int Image, int Screen_X, int Screen_Y, Color Block_Color, int LayerSetToUse)
        {
            // Base 1 is replaced by frames 0..15 of row 0, cycling faster (every 6 frames) than
            // the other rows (every 8).
            if (Image == 1) Image = (G_Frame_Counter / 6) % 16;
            if (Image == 16) Image = Image + (G_Frame_Counter / 8) % 16;
            if (Image == 32) Image = Image + (G_Frame_Counter / 8) % 16;
            if (Image == 48) Image = Image + (G_Frame_Counter / 8) % 16;
            if (Image == 64) Image = Image + (G_Frame_Counter / 8) % 16;
            if (Image == 96) Image = Image + (G_Frame_Counter / 8) % 16;
            if (Image == 112) Image = Image + (G_Frame_Counter / 8) % 16;
            if (Image == 128) Image = Image + (G_Frame_Counter / 8) % 16;

            // Makes the pickup bob: 4*sin(frame*6°) spans -4..4, and the -4 shift gives a 0..-8 px
            // lift with a period of 60 frames. The int cast truncates toward zero, so the motion
            // moves in whole pixels.
            Screen_Y = Screen_Y - 4 +(int)((4) * Math.Sin((MathHelper.ToRadians((G_Frame_Counter *6)))));

            int Display_Set_X = Image % 16;
            int Display_Set_Y = Image / 16;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            spriteBatch.Draw(Textures[70], new Rectangle(Screen_X, Screen_Y, 64, 64), new Rectangle(Display_Set_X * 64, Display_Set_Y * 64, 64, 64), Block_Color);

            spriteBatch.End();
        }






        /// <summary>
        /// Fills columns 0..398 and rows 0..238 of Map_Data with ClearValue and always returns
        /// true.
        /// </summary>
        public bool Clear_LevelData(long ClearValue)
        {
            int Map_X, Map_Y;
            

            for (Map_Y = 0; Map_Y < 239; Map_Y++)
            {
                for (Map_X = 0; Map_X < 399; Map_X++)
                {
                    Map_Data[Map_X, Map_Y] = ClearValue;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the level from a relative path as 239×399 = 95,361 Int64 values, 762,888 bytes,
        /// row by row with x varying fastest. This is the same order Save_LevelData writes.
        /// </summary>
        public bool Load_LevelData(string LevelName)
        {
            string Data_File_Name = "Content/LevelData/" + LevelName + ".map";
            FileStream Data_File_Stream;
            BinaryReader Data_File_Reader;

            long Map_Raw_Value = 0;
            int Map_X = 0, Map_Y = 0;

            // Any failure, such as a missing file or a short read, returns false and is shown as
            // the editor's last command. Map_Data may then already hold part of the new level
            // mixed with old data.
            try
            {
                Data_File_Stream = new FileStream(Data_File_Name, FileMode.Open, FileAccess.Read);
                Data_File_Reader = new BinaryReader(Data_File_Stream);

                using (Data_File_Reader) 
                {
                    for (Map_Y = 0; Map_Y < 239; Map_Y++)
                    {
                        for (Map_X = 0; Map_X < 399; Map_X++)
                        {
                            // BinaryReader reads each value as 8 little-endian bytes; a file that
                            // is too short throws EndOfStreamException, which is caught below.
                            Map_Raw_Value = Data_File_Reader.ReadInt64();
                            Map_Data[Map_X, Map_Y] = Map_Raw_Value;
                        }
                    }

                    Data_File_Reader.Close();
                }

                Data_File_Stream.Close();
            }
            catch (Exception Err_Msg)
            {
                Editor_Last_Command = "Load failed: " + Err_Msg.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes Map_Data in the row-major Int64 layout that Load_LevelData expects, so a file
        /// saved here can be read back unchanged.
        /// </summary>
        public void Save_LevelData(string LevelName)
        {
            string Data_File_Name = "Content/LevelData/" + LevelName + ".map";
            FileStream Data_File_Stream;
            BinaryWriter Data_File_Writer;

            int Map_Value_Values = 0;
            long Map_Raw_Value = 0;
            int Map_X = 0, Map_Y = 0;

            // Errors are caught and shown as the editor's last command.
            try
            {
                // FileMode.Create replaces any existing file of the same name, so the whole level
                // is rewritten on each save.
                Data_File_Stream = new FileStream(Data_File_Name, FileMode.Create);
                Data_File_Writer = new BinaryWriter(Data_File_Stream);

                using (Data_File_Writer)
                {

                    for (Map_Y = 0; Map_Y < 239; Map_Y++)
                    {
                        for (Map_X = 0; Map_X < 399; Map_X++)
                        {
                            Map_Raw_Value = Map_Data[Map_X, Map_Y];
                            Data_File_Writer.Write(Map_Raw_Value);
                            Map_Value_Values++;
                        }
                    }
                    Data_File_Writer.Close();
                }
                Data_File_Stream.Close();
            }
            catch (Exception Err_Msg)
            {
                Editor_Last_Command = "Save failed: " + Err_Msg.Message;
            }
        }



        /// <summary>
        /// Convenience overload that wraps integer screen coordinates in a Vector2.
        /// </summary>
        private void Print(int Scr_X, int Scr_Y, string Text, Color Text_Color) { Print(new Vector2(Scr_X, Scr_Y), Text, Text_Color); }

        private void Print(Vector2 Scr_XY, string Text, Color Text_Color)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            spriteBatch.DrawString(TextFont_3, Text, Scr_XY, Text_Color);

            spriteBatch.End();
        }

        /// <summary>
        /// Draws the text twice with TextFont_1: first in black, offset by one pixel down and
        /// right, then in the chosen colour on top. The order gives a drop shadow; swapping the two
        /// calls would hide the coloured text.
        /// </summary>
        private void Print_Small(Vector2 Scr_XY, string Text, Color Text_Color)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            spriteBatch.DrawString(TextFont_1, Text, (Scr_XY + new Vector2(1, 1)), Color.Black);
            spriteBatch.DrawString(TextFont_1, Text, Scr_XY, Text_Color);

            spriteBatch.End();
        }

        /// <summary>
        /// The GamerServicesComponent must be registered for Gamer.SignedInGamers and Guide, used
        /// in Update_Storage, to work.
        /// </summary>
        private void Initialize_Storage() 
        { 
            Components.Add(new GamerServicesComponent(this));

            Player_SaveGameData = new SaveGameData();

        }

        




        /// <summary>
        /// Per-frame storage and sign-in upkeep. It keeps the gamertag current, pauses the game
        /// when the pad disconnects or the Guide opens, offers load/save hotkeys in testing mode,
        /// and reopens the device selector when no usable device is held.
        /// </summary>
        private void Update_Storage()
        {
            if (G_XBOX_MODE)
            {
                // On Xbox, a signed-in profile for the player's controller supplies the gamertag
                // that later names the save file.
                SignedInGamer Player_Gamertag_Details = Gamer.SignedInGamers[Player_Controller_Index];

                if (Player_Gamertag_Details != null)
                {
                    G_Storage_XBL_UserID_Flag_Guest = false;

                    G_Storage_XBL_UserID = Player_Gamertag_Details.Gamertag;

                    // A pad disconnect pauses a running game, but only outside testing mode.
                    if (  G_GAMETESTINGMODE == false && Game_State == GAME_STATE_GAME_RUNNING &&
                          GamePad.GetState(Player_Controller_Index).IsConnected == false)
                    {
                        Game_State = GAME_STATE_GAME_PAUSED;
                    }
                }
                else
                {
                    // With nobody signed in, the game returns to the splash screen and uses the
                    // name "Guest". The sign-in UI is requested with one pane, and only when the
                    // Guide is not already open.
                    Game_State = GAME_STATE_SPLASH_SCREEN;
                    G_Storage_XBL_UserID = "Guest";

                    if (Guide.IsVisible == false) Guide.ShowSignIn(1, false);
                }
                
            }

            if (G_GAMETESTINGMODE)
            {
                // Testing hotkeys: Left Shoulder or PageUp loads, Right Shoulder or PageDown
                // saves, both using the currently selected device.
                if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.LeftShoulder, Keys.PageUp))
                {
                    Storage_Load_SaveGameData();
                }

                if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.RightShoulder, Keys.PageDown))
                {
                    Storage_Save_SaveGameData();
                }
            }
            else if(Guide.IsVisible && Game_State == GAME_STATE_GAME_RUNNING)
            {
                Game_State = GAME_STATE_GAME_PAUSED;
            }

           

            // A selector is opened only from the idle state -1 while the Guide is hidden. Setting
            // the mode to 0 first stops a new selector opening every frame until GetStorageDevice
            // sets -1 again.
            if (G_StorageMode == -1)
            {
                if (!Guide.IsVisible)
                {
                    // A null device, for example after the player cancels the selector, leads
                    // straight back to a new selector on a later frame.
                    if (G_Storage_Selected_Device == null)
                    {
                        G_StorageMode = 0;
                        Select_StorageContainer();

                        return;
                    }

                    if (G_Storage_Selected_Device != null && !G_Storage_Selected_Device.IsConnected)
                    {
                        G_StorageMode = 0;
                        Select_StorageContainer();
                    }
                }
            }
        }




        /// <summary>
        /// Shows the last storage status text, such as SAVING or NO SAVEGAME, in small shadowed
        /// type near the bottom left.
        /// </summary>
        private void Draw_StorageData()
        {
            Print_Small(new Vector2(20, 690), G_Storage_Text, Color.White);
        }

        void Storage_Load_SaveGameData()
        {
            // Mode 1 lasts only until DoLoadGame, which sets the mode back to -1 on entry.
            G_StorageMode = 1;
            DoLoadGame(G_Storage_Selected_Device);
        }

        void Storage_Save_SaveGameData()
        {
            // Mode 2 is likewise reset to -1 at once by DoSaveGame.
            G_StorageMode = 2;
            DoSaveGame(G_Storage_Selected_Device);
        }


        /// <summary>
        /// Forgets the current device and opens the asynchronous selector; the result arrives in
        /// GetStorageDevice.
        /// </summary>
        void Select_StorageContainer()
        {
            if (!Guide.IsVisible)
            {
                G_Storage_Selected_Device = null;
                stateobj = "Select Storage Device";

                // The state string passed as stateobj is handed back on the IAsyncResult but is
                // not read by GetStorageDevice.
                StorageDevice.BeginShowSelector(Player_Controller_Index, GetStorageDevice, stateobj);
            }
        }

        void GetStorageDevice(IAsyncResult result)
        {
            // EndShowSelector returns the chosen device, or null if none was chosen. Setting the
            // mode to -1 lets Update_Storage check the result and reopen the selector if needed.
            G_Storage_Selected_Device = StorageDevice.EndShowSelector(result);
            G_StorageMode = -1;
        }


        /// <summary>
        /// Copies the player's progress into a new SaveGameData and writes it as XML to a file
        /// named after the gamertag. A null device returns without writing.
        /// </summary>
        public void DoSaveGame(StorageDevice device)
        {
            G_StorageMode = -1;

            if (device == null)
                return;

            G_Storage_Text = "SAVING";

            // Create the data to save.
            SaveGameData data = new SaveGameData();

            // A null gamertag is stored as an empty name, but the file name below uses
            // G_Storage_XBL_UserID directly.
            data.PlayerName = G_Storage_XBL_UserID ?? "";
            data.Level = G_GameLevel;
            data.Player_Direction_X = Player_Direction_X;
            data.Player_Fuel = Player_Fuel;
            data.Player_Health = Player_Health;
            data.Player_Lives = Player_Lives;
            data.Player_Respawn_X = Player_Respawn_X;
            data.Player_Respawn_Y = Player_Respawn_Y;
            data.Player_Score = Player_Score;
            data.Player_Shield = Player_Shield;
            data.Player_X = Player_X;
            data.Player_Y = Player_Y;

            // Open a storage container.
            IAsyncResult result = device.BeginOpenContainer("Blaster", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();
            
            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            string filename = "Blaster_savegame_" + G_Storage_XBL_UserID + ".sav";

            // An existing save is deleted before CreateFile, so each gamertag keeps exactly one
            // save file.
            if (container.FileExists(filename))
                container.DeleteFile(filename);

            // Create the file.
            Stream stream = container.CreateFile(filename);

            // Convert the object to XML data and put it in the stream.
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            serializer.Serialize(stream, data);

            // Close the file.
            stream.Close();

            // Dispose the container, to commit changes.
            container.Dispose();

            G_StorageMode = -1;
        }

        /// <summary>
        /// Reads the gamertag's save file and writes its fields straight into the live player
        /// state. A missing file returns quietly, leaving the status text at LOADING.
        /// </summary>
        public void DoLoadGame(StorageDevice device)
        {
            G_StorageMode = -1;

            if (device == null)
                return;

            G_Storage_Text = "LOADING";

            // Open a storage container.
            IAsyncResult result = device.BeginOpenContainer("Blaster", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            string filename = "Blaster_savegame_" + G_Storage_XBL_UserID + ".sav";

            // Check to see whether the save exists.
            if (!container.FileExists(filename))
            {
                // If not, dispose of the container and return.
                container.Dispose();
                return;
            }

            // Open the file.
            Stream stream = container.OpenFile(filename, FileMode.Open);

            // Read the data from the file.
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            // Deserialization throws if the file is not a valid SaveGameData document; nothing
            // here catches it.
            SaveGameData data = (SaveGameData)serializer.Deserialize(stream);
            
            // Close the file.
            stream.Close();

            // Dispose the container.
            container.Dispose();

            //Now apply the loaded data into the game.
            Player_SaveGameData.PlayerName = data.PlayerName;
            G_GameLevel = data.Level;
            Player_Direction_X = data.Player_Direction_X;
            Player_Fuel = data.Player_Fuel;
            Player_Health = data.Player_Health;
            Player_Lives = data.Player_Lives;
            Player_Respawn_X = data.Player_Respawn_X;
            Player_Respawn_Y = data.Player_Respawn_Y;
            Player_Score = data.Player_Score;
            Player_Shield = data.Player_Shield;
            Player_X = data.Player_X;
            Player_Y = data.Player_Y;

            G_StorageMode = -1;
        }




        /// <summary>
        /// Reports whether the current gamertag has a save file, setting the status text to NO
        /// SAVEGAME or FOUND SAVEGAME.
        /// </summary>
        public bool Do_Check_If_A_LoadGame_Available(StorageDevice device)
        {
            G_StorageMode = -1;
            G_Storage_Text = "LOOKING FOR SAVED GAMES";

            // The guard checks the selected device, but the container is then opened on the device
            // parameter, so callers pass G_Storage_Selected_Device.
            if (G_Storage_Selected_Device == null || !G_Storage_Selected_Device.IsConnected) return false;

            // Open a storage container.
            IAsyncResult result = device.BeginOpenContainer("Blaster", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = device.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            string filename = "Blaster_savegame_" + G_Storage_XBL_UserID + ".sav";

            // Check to see whether the save exists.
            if (!container.FileExists(filename))
            {
                // If not, dispose of the container and return.
                container.Dispose();
                G_Storage_Text = "NO SAVEGAME";

                return false;
            }

            container.Dispose();
            G_Storage_Text = "FOUND SAVEGAME";

            return true;
        }

        /// <summary>
        /// Opens the container synchronously and removes the current gamertag's save file if one
        /// exists; disposing the container commits the delete.
        /// </summary>
        public void DoDelete(StorageDevice device)
        {
            IAsyncResult result = device.BeginOpenContainer("Blaster", null, null);
            result.AsyncWaitHandle.WaitOne();
            StorageContainer container = device.EndOpenContainer(result);
            result.AsyncWaitHandle.Close();

            string filename = "Blaster_savegame_" + G_Storage_XBL_UserID + ".sav";

            if (container.FileExists(filename))
            {
                container.DeleteFile(filename);
            }
            container.Dispose();
        }














        /// <summary>
        /// A slot whose Image is 0 is free; the first one found is returned.
        /// </summary>
        private int Find_Baddie_Space()
        {
            for (int ii = 0; ii < BADDIE_MAX_DATA; ii++)
            {
                if (Baddie_Data[ii].Image == 0)
                {
                    return ii;
                }
            }

            // When every slot is taken, 0 is returned, so Create_A_Baddie then overwrites the
            // baddie in slot 0.
            return 0;
        }

        private void Clear_ALL_Baddie_Data()
        {
            for (int ii = 0; ii < BADDIE_MAX_DATA; ii++)
            {
                Baddie_Data[ii] = new Class_Baddies();
            }
        }

        /// <summary>
        /// Removes only the first active baddie found within 64 px of the given point, measured as
        /// Euclidean distance between Coords.
        /// </summary>
        private void Clear_A_Single_Baddie_Data(Vector2 Baddie_Coords_To_Kill)
        {
            Vector2 Distance = new Vector2(0,0);

            for (int ii = 0; ii < BADDIE_MAX_DATA; ii++)
            {
                if (Baddie_Data[ii].Image > 0)
                { 
                    Distance = Baddie_Data[ii].Coords - Baddie_Coords_To_Kill;

                    if (Distance.Length() < 64)
                    { 
                        Baddie_Data[ii] = new Class_Baddies();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Overload that gives the new baddie the default health of 200.
        /// </summary>
        private int Create_A_Baddie(int Baddie_Type, Vector2 Coords)
        {
            return Create_A_Baddie(Baddie_Type, Coords, 200);
        }

        /// <summary>
        /// Stores the type in Image, which also marks the slot as used, and resets its animation
        /// and facing. Returns the slot index so the caller can set further fields.
        /// </summary>
        private int Create_A_Baddie(int Baddie_Type, Vector2 Coords, float Health)
        {
            int Baddie_Next_Empty_Slot = 0;

            Baddie_Next_Empty_Slot = Find_Baddie_Space();

            Baddie_Data[Baddie_Next_Empty_Slot].Image = Baddie_Type;
            Baddie_Data[Baddie_Next_Empty_Slot].Frame_Walk_Anim = 0;
            Baddie_Data[Baddie_Next_Empty_Slot].Face_Direction = 1;
            Baddie_Data[Baddie_Next_Empty_Slot].Health = Health;
            Baddie_Data[Baddie_Next_Empty_Slot].Coords = Coords;

            return Baddie_Next_Empty_Slot;
        }

        /// <summary>
        /// Allocates fresh baddie arrays and fills every slot with type 1 at a random position: X
        /// from 80 to 4999 and Y from 80 to 699, since Random.Next excludes its upper bound.
        /// </summary>
        private void Create_Baddies()
        {
            Baddie_Data = new Class_Baddies[BADDIE_MAX_DATA];

            Baddie_Raw_Data = new long[BADDIE_MAX_DATA];

            Random Random_Direction = new Random();


            for (int ii = 0; ii < BADDIE_MAX_DATA; ii++)
            {
                Baddie_Data[ii] = new Class_Baddies();
                Baddie_Data[ii].Image = 1;
                Baddie_Data[ii].Coords = new Vector2(Random_Direction.Next(80, 5000), Random_Direction.Next(80,700)); 
                // Next(100) gives 0..99, and only 51..99 exceed 50, so about 49% face direction 1
                // and 51% face -1.
                if (Random_Direction.Next(100) > 50)
                {
                    Baddie_Data[ii].Face_Direction = 1;
                }
                else
                {
                    Baddie_Data[ii].Face_Direction = -1;
                }
            }
        }

        /// <summary>
        /// Counts every occupied slot into G_Baddies_Count, but runs behaviour only for baddies
        /// within 1024 px horizontally and 832 px vertically of the player. Those farther away keep
        /// their state until the player comes near.
        /// </summary>
        private void Update_Baddies()
        {
            G_Baddies_Count = 0;
            int Baddie_Type = 0;
            
            for (int ii = 0; ii < BADDIE_MAX_DATA; ii++)
            {
                Baddie_Type = Baddie_Data[ii].Image;

                if (Baddie_Type != 0)
                {
                    G_Baddies_Count++;
                    if ((Baddie_Data[ii].Coords.X - Player_X > -1024 && Baddie_Data[ii].Coords.X - Player_X < 1024  ) && 
                        (Baddie_Data[ii].Coords.Y - Player_Y > -832  && Baddie_Data[ii].Coords.Y - Player_Y < 832))
                    {

                        // Dispatches on the type stored in Image. Types without a branch here,
                        // such as 14..19 or 22, are counted but not moved.
                        if (Baddie_Type == 1) Update_Baddies_Robot_1(ii);
                        if (Baddie_Type == 2) Update_Baddies_Track_Robot_1(ii);
                        if (Baddie_Type == 3) Update_Baddies_Track_Robot_2(ii);
                        if (Baddie_Type == 4) Update_Baddies_Alien_Runner_1(ii);
                        if (Baddie_Type == 5) Update_Baddies_Alien_Slug_1(ii);
                        if (Baddie_Type == 6) Update_Baddies_Alien_Catapillar_1(ii);
                        if (Baddie_Type == 7) Update_Baddies_Drop_Ship(ii);
                        if (Baddie_Type == 8) Update_Baddies_Alien_Scorpion_1(ii);
                        if (Baddie_Type == 9) Update_Baddies_Robot_Spider_1(ii);
                        if (Baddie_Type == 10) Update_Baddies_Alien_Green_1(ii);
                        if (Baddie_Type == 11) Update_Baddies_Alien_Green_2(ii);
                        if (Baddie_Type == 12) Update_Baddies_Alien_Green_3(ii);
                        if (Baddie_Type == 13) Update_Baddies_Track_Robot_3(ii);

                        if (Baddie_Type == 20) Update_Baddies_BOSS_Alien_EyeCreature(ii);
                        if (Baddie_Type == 21) Update_Baddies_BOSS_EyeBalls(ii);
                        if (Baddie_Type == 23) Update_Baddies_BOSS_Robot(ii);
                        if (Baddie_Type == 24) Update_Baddies_BOSS_Robot_Tracks(ii);
                        if (Baddie_Type == 25) Update_Baddies_BOSS_MouthBoss(ii);
                        if (Baddie_Type == 26) Update_Baddies_BOSS_BigFlyBoss(ii);

                        if (Baddie_Type == 41) Update_Baddies_Floating_Letter_B(ii);
                    }
                }
            }
        }

    }
}
