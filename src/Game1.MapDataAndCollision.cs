/*
 * Reads and writes the enemy data file as a fixed run of 64-bit values, draws one enemy frame by
 * picking a texture and source rectangle from an image id and animation frame, and answers map
 * queries against Map_Data, which holds one packed long per 64-by-64 pixel block. The low byte of
 * each long is a tile index, bits 24 to 31 hold a pickup id, and the upper 32 bits hold four
 * one-byte fields read and written through the SxSy, Sw and NG accessors. Collision tests map a
 * pixel to its tile and then look up that pixel's colour in Block_ColorData, so a tile is only
 * solid where its artwork is not black. Picking up an item clears its byte in Map_Data, which is
 * why Level_Count_Total_Pickups must count the start amounts before play consumes them. Text
 * printing draws a black shadow pass and then one letter at a time.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Blaster
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    /// 
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // Loads a the Baddie from a file, useful for unsaved levels
        public bool Load_BaddieData(string LevelName)
        {
            // Returns false on any file or read error, shown as the editor's last command, and
            // then skips the conversion, so the current enemy class data is left as it was.
            string filepath;
            // Exactly BADDIE_MAX_DATA longs are read in order; a shorter file ends in an
            // exception, and any values read before it stay in Baddie_Raw_Data.
            try
            {
                // The path is relative to the working directory, one ".bad" file per level name.
                filepath = "Content/LevelData/" + LevelName + ".bad";
                FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                using (BinaryReader binReader = new BinaryReader(fs))
                {
                    long readdata = 0;
                    for (int counter = 0; counter < BADDIE_MAX_DATA; counter++ )
                    {
                        readdata = binReader.ReadInt64();
                        Baddie_Raw_Data[counter] = readdata;
                    }

                    binReader.Close();
                }
                fs.Close();
            }
            catch (Exception e)
            {
                Editor_Last_Command = "Load failed: " + e.Message;
                return false;
            }

            // The conversion to class data runs only after every value has been read.
            Baddie_RAW_To_Classdata();
            return true;
        }

        // Saves the Baddie Object to the selected Level
        public void Save_BaddieData(string LevelName)
        {
            string filepath;
            try
            {
                // The class data is packed into Baddie_Raw_Data first so the file holds the
                // current enemy settings.
                Baddie_Classdata_To_RAW();

                filepath = "Content/LevelData/" + LevelName + ".bad";
                // FileMode.Create makes a new file or truncates an existing one.
                FileStream fs = new FileStream(filepath, FileMode.Create);
                using (BinaryWriter binWriter = new BinaryWriter(fs))
                {
                    long readdata = 0;
                    // Values are written in the same order Load_BaddieData reads them, giving a
                    // file of 8 bytes per entry.
                    for (int counter = 0; counter < BADDIE_MAX_DATA; counter++)
                    {
                        readdata = Baddie_Raw_Data[counter];
                        binWriter.Write(readdata);
                    }

                    binWriter.Close();
                }
                fs.Close();
            }
            catch (Exception e)
            {
                // The error is shown as the editor's last command.
                Editor_Last_Command = "Save failed: " + e.Message;
            }
        }
        #region DRAW A BADDIE
        /// <summary>
        /// Opens and closes its own sprite batch, so it must not be called between another Begin
        /// and End on spriteBatch; it draws frame 0 with no flip.
        /// </summary>
        private void Draw_A_Baddie(int Image, int Screen_X, int Screen_Y, Color Baddie_Color)
        {
            // Setup Spritebatch
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);

            Draw_A_Baddie_Setup(Image, Screen_X, Screen_Y, Baddie_Color, SpriteEffects.None, 0);
            spriteBatch.End();
        }
        /// <summary>
        /// Images with no matching branch fall back to texture 80 with 96 by 96 frames laid out ten
        /// per row. The image ids are distinct, so at most one branch below changes these settings.
        /// The cast binds to Frame_Walk_Anim before % and /, so a fractional frame is truncated.
        /// </summary>
        private void Draw_A_Baddie_Setup(int Image, int Screen_X, int Screen_Y, Color Baddie_Color, SpriteEffects Flag_FlipX, float Frame_Walk_Anim)
        {
            int TextureID = 80;
            int Columns = Image % 16;
            int Rows = Image / 16;
            Columns = 0;
            Rows = 0;

            int Rectangle_W = 96;
            int Rectangle_H = 96;
            // Example: frame 13 gives XPos 3 * 96 = 288 and YPos 1 * 96 = 96.
            int XPos = (int)Frame_Walk_Anim % 10 * Rectangle_W;
            int YPos = (int)Frame_Walk_Anim / 10 * Rectangle_H;

            if (Image == 2)
            {
                // Drawing InfoBot
                TextureID = 81;
                Rectangle_W = 128;
                Rectangle_H = 128;
                XPos = (int)Frame_Walk_Anim % 7 * Rectangle_W;
                YPos = 0;

                // For this sheet the requested flip is inverted, so a caller asking for no flip
                // gets a mirrored frame and the other way round; the same swap recurs in many
                // branches below.
                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 3)
            {
                // Drawing Dark Satellite/Sun Flower
                TextureID = 81;
                Rectangle_W = 128;
                Rectangle_H = 128;
                // The +7 skips the seven InfoBot frames on texture 81: frame 0 gives index 7, so X
                // = 896 and Y = 0, and frame 1 gives index 8, so X = 0 and Y = 128.
                XPos = ((int)Frame_Walk_Anim + 7) % 8 * Rectangle_W;
                YPos = ((int)Frame_Walk_Anim + 7) / 8 * Rectangle_H;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 4)
            {
                // Drawing Guardian
                TextureID = 82;
                Rectangle_W = 192;
                Rectangle_H = 96;
                XPos = (int)Frame_Walk_Anim % 5 * Rectangle_W;
                YPos = (int)Frame_Walk_Anim / 5 * Rectangle_H;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 5)
            {
                // Drawing Enemy Fighter Ship
                TextureID = 82;
                Rectangle_W = 96;
                Rectangle_H = 48;
                XPos = (int)Frame_Walk_Anim % 10 * Rectangle_W;
                // The fighter frames start at row 8 of 48-pixel rows, so Y begins at 384.
                YPos = (8 + (int)Frame_Walk_Anim / 10) * Rectangle_H;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 6)
            {
                // Drawing UFO
                TextureID = 82;
                Rectangle_W = 256;
                Rectangle_H = 64;
                // The frame is forced to 16, so the UFO always draws the single cell at X = 0, Y =
                // (11 + 4) * 64 = 960.
                Frame_Walk_Anim = 16;
                XPos = (int)Frame_Walk_Anim % 4 * Rectangle_W;
                YPos = (11 + (int)Frame_Walk_Anim / 4) * Rectangle_H;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 7)
            {
                // Draw Player Fighter
                TextureID = 110;
                Rectangle_W = 512;
                Rectangle_H = 256;
                // A fixed cell at (512, 768), and the caller's flip is discarded.
                XPos = Rectangle_W;
                YPos = 3 * Rectangle_H;
                Flag_FlipX = SpriteEffects.None;
            }

            if (Image == 8)
            {
                // Dragon Snake/Monster
                TextureID = 83;
                Rectangle_W = 256;
                Rectangle_H = 128;
                XPos = (int)Frame_Walk_Anim % 4 * Rectangle_W;
                // No flip swap here, so the caller's flip is used as given.
                YPos = (int)Frame_Walk_Anim / 4 * Rectangle_H;
            }

            if (Image == 9)
            {
                // Spiked One
                TextureID = 84;
                Rectangle_W = 256;
                Rectangle_H = 128;
                XPos = (int)Frame_Walk_Anim % 4 * Rectangle_W;
                YPos = (int)Frame_Walk_Anim / 4 * Rectangle_H;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 10)
            {
                // Insect Trap
                TextureID = 85;
                Rectangle_W = 128;
                Rectangle_H = 128;
                XPos = (int)Frame_Walk_Anim % 8 * Rectangle_W;
                YPos = (int)Frame_Walk_Anim / 8 * Rectangle_H;
            }

            if (Image == 11)
            { 
                // Hover Cycler Dude
                TextureID = 85;
                Rectangle_W = 128;
                Rectangle_H = 128;
                XPos = (int)Frame_Walk_Anim % 8 * Rectangle_W;
                // Rows 2 and 3 of texture 85, so Y starts at 256, below the Insect Trap frames.
                YPos = (2 + (int)Frame_Walk_Anim / 8) * Rectangle_H;
            }

            if (Image == 12)
            { 
                // UFO Miniboss
                TextureID = 85;
                Rectangle_W = 128;
                Rectangle_H = 128;
                XPos = (int)Frame_Walk_Anim % 8 * Rectangle_W;
                YPos = (4 + (int)Frame_Walk_Anim / 8) * Rectangle_H;
            }

            if (Image == 13)
            {
                // Horror Slime, animated Texture
                TextureID = 81;
                Rectangle_W = 128;
                Rectangle_H = 128;
                // The +21 offset skips earlier frames on texture 81: frame 0 gives index 21, so X
                // = 5 * 128 = 640 and Y = 2 * 128 = 256.
                XPos = ((int)Frame_Walk_Anim+21) % 8 * Rectangle_W;
                YPos = ((int)Frame_Walk_Anim+21) / 8 * Rectangle_H;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 20)
            {
                //Drawing Boss1 Idle
                TextureID = 90;
                // One 640 by 448 frame at the sheet origin, with no animation.
                Rectangle_W = 640;
                Rectangle_H = 448;
                XPos = 0;
                YPos = 0;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 21)
            {
                //Drawing Boss1 Idle
                TextureID = 90;
                Rectangle_W = 128;
                Rectangle_H = 128;
                XPos = 0;
                YPos = 448;
                // Frames start 448 pixels down and ten cells in: frame 0 gives index 10, so X = 2
                // * 128 = 256 and Y = 448 + 128 = 576.
                Frame_Walk_Anim += 10;
                XPos = XPos + (int)Frame_Walk_Anim % 8 * Rectangle_W;
                YPos = YPos + (int)Frame_Walk_Anim / 8 * Rectangle_H;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 22)
            {
                //Drawing Boss1 Warn
                TextureID = 90;
                Rectangle_W = 128;
                Rectangle_H = 128;
                XPos = 0;
                YPos = 448;
                // The frame is forced to 20, giving X = 4 * 128 = 512 and Y = 448 + 2 * 128 = 704.
                Frame_Walk_Anim = 20;
                XPos = XPos + (int)Frame_Walk_Anim % 8 * Rectangle_W;
                YPos = YPos + (int)Frame_Walk_Anim / 8 * Rectangle_H;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 23)
            {
                // Bumble Bug Boss
                Flag_FlipX = SpriteEffects.None;

                // Facing is fixed for this boss; the caller's flip was dropped just above.
                TextureID = 91;
                Rectangle_W = 256;
                Rectangle_H = 256;
                XPos = (int)Frame_Walk_Anim % 4 * Rectangle_W;
                YPos = (int)Frame_Walk_Anim / 4 * Rectangle_H;
            }

            if (Image == 24)
            {
                // Mite Ship Boss
                TextureID = 91;
                Rectangle_W = 256;
                Rectangle_H = 128;
                XPos = (int)Frame_Walk_Anim % 4 * Rectangle_W;
                // Rows start at 6 * 128 = 768 on texture 91, below the Bumble Bug Boss frames.
                YPos = (6 + (int)Frame_Walk_Anim / 4) * Rectangle_H;

                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }
            }

            if (Image == 25)
            {
                // OOze Boss
                Flag_FlipX = SpriteEffects.None;

                // As with image 23, the caller's flip is dropped for this boss.
                TextureID = 92;
                Rectangle_W = 256;
                Rectangle_H = 256;
                XPos = (int)Frame_Walk_Anim % 4 * Rectangle_W;
                YPos = (int)Frame_Walk_Anim / 4 * Rectangle_H;
            }

            if (Image == 26)
            {
                // Time Slime Boss
                if (Flag_FlipX == SpriteEffects.None)
                {
                    Flag_FlipX = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Flag_FlipX = SpriteEffects.None;
                }

                TextureID = 93;
                Rectangle_W = 256;
                Rectangle_H = 256;
                XPos = (int)Frame_Walk_Anim % 4 * Rectangle_W;
                YPos = (int)Frame_Walk_Anim / 4 * Rectangle_H;
            }

            // Both draw calls use an origin of (width / 2, height), so Screen_X and Screen_Y mark
            // the bottom centre of the sprite rather than its top left.
            if (Image == 41)
            {
                // Crystal
                TextureID = 140;
                Rectangle_W = 128;
                Rectangle_H = 128;
                XPos = 5 * Rectangle_W;
                YPos = 2 * Rectangle_H;
                Flag_FlipX = SpriteEffects.None;
                // The crystal samples a full 128 by 128 cell at (640, 256) but draws it at 64 by
                // 64; the origin is in source pixels, so it still marks the bottom centre of the
                // halved image.
                spriteBatch.Draw(Textures[TextureID], new Rectangle(Screen_X, Screen_Y, Rectangle_W / 2, Rectangle_H / 2), new Rectangle(XPos, YPos, Rectangle_W, Rectangle_H), Color.White, 0, new Vector2(((int)(Rectangle_W / 2)), ((int)Rectangle_H)), Flag_FlipX, 0);
            }
            else
                spriteBatch.Draw(Textures[TextureID], new Rectangle(Screen_X, Screen_Y, Rectangle_W, Rectangle_H), new Rectangle(XPos, YPos, Rectangle_W, Rectangle_H), Color.White, 0, new Vector2(((int)(Rectangle_W / 2)), ((int)Rectangle_H)), Flag_FlipX, 0);
        }
        #endregion


        #region COLLISION CODE - CHECK_MAP_COLLISION

        /// <summary>
        /// Tests 36 angles in 10-degree steps on two rings, at half and at full radius, giving 72
        /// points; the centre itself is not tested. Sin feeds X and Cos feeds Y, so 0 degrees
        /// points down the screen. Example: radius 32 at 90 degrees tests offsets (16, 0) and (32,
        /// 0).
        /// </summary>
        private int Check_Map_Collision_RadiusArea(Vector2 Check_px_py, float RadiusToCheck)
        {
            // I pass in an "X" amount to check the collision against a whole circle of points, rather than
            // just one at CheckPX, CheckPY. This makes better sense for active entities on screen.
            // This will return 1 if a collision has occurred, otherwise 0.
            int DegreeChecker = 0;
            while (DegreeChecker < (360))
            {
                if (Check_Map_Collision(Check_px_py + new Vector2((float)Math.Sin(MathHelper.ToRadians(DegreeChecker)) * RadiusToCheck / 2, (float)Math.Cos(MathHelper.ToRadians(DegreeChecker)) * RadiusToCheck / 2)) != 0) { return 1; }
                if (Check_Map_Collision(Check_px_py + new Vector2((float)Math.Sin(MathHelper.ToRadians(DegreeChecker)) * RadiusToCheck, (float)Math.Cos(MathHelper.ToRadians(DegreeChecker)) * RadiusToCheck)) != 0) { return 1; }
                DegreeChecker += 10;
            }
            return 0;
        }
        /// <summary>
        /// Both wrappers truncate the coordinates to whole pixels before the block lookup.
        /// </summary>
        private int Check_Map_Collision(Vector2 Check_px_py)
        {
            return Check_Map_Collision((int)Check_px_py.X,(int)Check_px_py.Y);
        }
        private int Check_Map_Collision(float Check_px, float Check_py)
        {
            return Check_Map_Collision((int)Check_px, (int)Check_py);
        }
        /// <summary>
        /// Returns the tile index of the block when the pixel under the point is not black in the
        /// tile sheet, and 0 otherwise, including for points off the map.
        /// </summary>
        public int Check_Map_Collision(int Check_px, int Check_py)
        {
            int TotalSum = 0;
            int Block_X = Check_px / 64;
            int Block_Y = Check_py / 64;
            if ((Block_X < 0) | (Block_Y < 0)) return 0;
            if ((Block_X >= MAP_WIDTH) | (Block_Y >= MAP_HEIGHT)) return 0;

            // Only the low byte of the packed long is the tile index, which addresses a 16 by 16
            // grid of 64-pixel cells in the tile sheet.
            int Sprite_Value = (int)Map_Data[Block_X, Block_Y] % 256;
            if (Sprite_Value == 0) return 0; // No Sprite

            if ((Sprite_Value >= 239)) return 0; // Sprite value for Player Start
            // After both tests, only tile values 1 to 223 reach the pixel check.
            if ((Sprite_Value >= 224) | (Sprite_Value == 225)) return 0; // Sprites 224 - 239 are not solid

            // Only a negative remainder, from a pixel between -63 and -1 that division placed in
            // block 0, can make the sheet coordinates below negative.
            int Block_Check_DeltaX = Check_px % 64;
            int Block_Check_DeltaY = Check_py % 64;
            // Example: tile 35 at pixel (130, 70) is block (2, 1) with offset (2, 6), so the sheet
            // pixel is (3 * 64 + 2, 2 * 64 + 6) = (194, 134).
            int Block_Check_TileX = ((Sprite_Value % 16) * 64) + Block_Check_DeltaX;
            int Block_Check_TileY = ((Sprite_Value / 16) * 64) + Block_Check_DeltaY;
            if ((Block_Check_TileX < 0) | (Block_Check_TileY < 0)) return 0;

            Color Block_Check_ColorValue = Block_ColorData[Block_Check_TileX, Block_Check_TileY];
            TotalSum = Block_Check_ColorValue.R + Block_Check_ColorValue.G + Block_Check_ColorValue.B;
            // Any non-zero colour channel counts as solid, and the tile value rather than 1 is
            // returned, so callers can tell which tile was hit.
            if (TotalSum > 0) return (int)Sprite_Value;
            return 0;
        }

        /// <summary>
        /// Same pixel test as Check_Map_Collision, but tiles 224 to 255 are not excluded, so it
        /// reports any non-black pixel of any non-zero tile.
        /// </summary>
        private int Check_Map_Value_Layer_1(int Check_px, int Check_py)
        {
            int TotalSum = 0;
            int Block_X = Check_px / 64;
            int Block_Y = Check_py / 64;
            if ((Block_X < 0) | (Block_Y < 0)) return 0;
            if ((Block_X >= MAP_WIDTH) | (Block_Y >= MAP_HEIGHT)) return 0;

            int Sprite_Value = (int)Map_Data[Block_X, Block_Y] % 256;
            if (Sprite_Value == 0) return 0; // No Sprite

            if ((Sprite_Value >= 256)) return 0;

            int Block_Check_DeltaX = Check_px % 64;
            int Block_Check_DeltaY = Check_py % 64;
            int Block_Check_TileX = ((Sprite_Value % 16) * 64) + Block_Check_DeltaX;
            int Block_Check_TileY = ((Sprite_Value / 16) * 64) + Block_Check_DeltaY;
            if ((Block_Check_TileX < 0) | (Block_Check_TileY < 0)) return 0;

            Color Block_Check_ColorValue = Block_ColorData[Block_Check_TileX, Block_Check_TileY];
            TotalSum = Block_Check_ColorValue.R + Block_Check_ColorValue.G + Block_Check_ColorValue.B;
            if (TotalSum > 0) return (int)Sprite_Value;
            return 0;
        }
        #endregion

        #region PICK UPS - Check_PickUp_Collision
        /// <summary>
        /// Truncates to whole pixels and forwards to the integer version.
        /// </summary>
        private int Check_PickUp_Collision(float Check_px, float Check_py)
        {
            return Check_PickUp_Collision((int)Check_px, (int)Check_py);
        }
        /// <summary>
        /// Returns the pickup id found in the point's block, or 0. The id is cleared from the map
        /// before its effect is applied, so each pickup takes effect once. The sound plays for any
        /// non-zero id, even one with no action below.
        /// </summary>
        private int Check_PickUp_Collision(int Check_px, int Check_py)
        {
            // Export, Crystal, DNA, WEapons, Health, Shield, EndRace

            int TotalSum = 0;
            int Block_X = Check_px / 64;
            int Block_Y = Check_py / 64;
            if ((Block_X < 0) | (Block_Y < 0)) return 0;
            if ((Block_X >= MAP_WIDTH) | (Block_Y >= MAP_HEIGHT)) return 0;

            long RawMapData = Map_Data[Block_X, Block_Y];
            // Example: a packed value of 0x70000000 gives 0x70 = 112 after the shift and mask, a
            // crystal.
            TotalSum = (int)(RawMapData >> 24);
            TotalSum = TotalSum & 255;
            if (TotalSum == 0) return 0; // No Create

            // Set Pickup to Empty
            RawMapData = RawMapData & ~0xFF000000L;
            // The mask clears only bits 24 to 31, so the tile byte and the upper 32-bit fields are
            // kept.
            Map_Data[Block_X, Block_Y] = RawMapData;

            // Pickup, do appropriate action(s)
            // Fuel
            if (TotalSum == 1)
            {
                // Fuel is held as a fraction where 1 is full.
                Player_Fuel = 1; // Instant Max Fuel
                if (Player_Fuel > 1.0f) { Player_Fuel = 1.0f; }
                Create_A_Particle_XP(Class_Particles.PARTICLE_20XP, new Vector2(Player_X, Player_Y - 64));
            }

            // Gold Peter
            if (TotalSum == 16)
            {
                // Max Ammo
                Player_Weapon_Ammo_Rifle += 50;
                // Ammo is capped at 100: 80 + 50 = 130 becomes 100.
                if (Player_Weapon_Ammo_Rifle > 100) { Player_Weapon_Ammo_Rifle = 100; }

                // Gold selects weapon 1 but keeps the current bullet type; yellow, grey and blue
                // also set bullet types 1, 2 and 3.
                Player_Weapon_Primary = 1;
            }

            // Yello Peter
            if (TotalSum == 80)
            {
                // Max Ammo
                Player_Weapon_Ammo_Rifle += 30;
                if (Player_Weapon_Ammo_Rifle > 100) { Player_Weapon_Ammo_Rifle = 100; }

                Player_Weapon_Primary = 1;
                Player_Weapon_BulletType = 1;
            }

            // Grey Peter
            if (TotalSum == 81)
            {
                // Grey and blue also add 50 to the score gained.
                Player_Score_Gained += 50;

                // Max Ammo
                Player_Weapon_Ammo_Rifle += 30;
                if (Player_Weapon_Ammo_Rifle > 100) { Player_Weapon_Ammo_Rifle = 100; }

                Player_Weapon_Primary = 1;
                Player_Weapon_BulletType = 2;
            }

            // Blue Peter
            if (TotalSum == 82)
            {
                Player_Score_Gained += 50;

                // Max Ammo
                Player_Weapon_Ammo_Rifle += 30;
                if (Player_Weapon_Ammo_Rifle > 100) { Player_Weapon_Ammo_Rifle = 100; }

                Player_Weapon_Primary = 1;
                Player_Weapon_BulletType = 3;
            }

            // Crystals
            if (TotalSum == 112)
            {
                // This running count is compared with G_Total_Pickups_Crystals_StartAmount counted
                // at level start.
                G_Total_Pickups_Crystals++;
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, new Vector2(Player_X, Player_Y - 64));
            }

            // DNA
            if (TotalSum == 128)
            {
                G_Total_Pickups_DNA++;

                // Health and shield are both set straight to 100.
                Player_Health = 100; // Instant Max Health
                Player_Shield = 100; // Instant Max Shield
                if (Player_Shield > 100) { Player_Shield = 100; }
            }
            // The collect sound is not tied to any one pickup type.
            GameAudio.Play(Audio.GAME_COLLECT_1);

            return TotalSum;
        }

        /// <summary>
        /// Resets the collected counters and counts every crystal (112) and DNA (128) pickup byte
        /// on the map. It has to run after the map is loaded and before any pickup is collected,
        /// because collecting clears the byte being counted.
        /// </summary>
        private void Level_Count_Total_Pickups()
        {
            G_Total_Pickups_Crystals_StartAmount = 0;
            G_Total_Pickups_DNA_StartAmount = 0;

            G_Total_Pickups_Crystals = 0;
            G_Total_Pickups_DNA = 0;

            int TotalSum = 0;
            long RawMapData = 0;
            for (int Lookup_Y = 0; Lookup_Y < MAP_HEIGHT; Lookup_Y++)
            {
                for (int Lookup_X = 0; Lookup_X < MAP_WIDTH; Lookup_X++)
                {
                    RawMapData = Map_Data[Lookup_X, Lookup_Y];
                    TotalSum = (int)(RawMapData >> 24);
                    TotalSum = TotalSum & 255;

                    // Crystals
                    if (TotalSum == 112)
                        G_Total_Pickups_Crystals_StartAmount++;

                    // DNA
                    if (TotalSum == 128)
                        G_Total_Pickups_DNA_StartAmount++;
                }
            }
        }
        #endregion

        #region MAP DATA * SCX, SCY, SW, NG
        /// <summary>
        /// The upper 32 bits of each block hold NG in bits 56 to 63, Sx in 48 to 55, Sy in 40 to 47
        /// and Sw in 32 to 39. X and Y must be 0 to 255, since the values are added rather than
        /// masked and a larger one carries into the next byte. Example: Sx 3 and Sy 5 add
        /// 0x00030500 to the cleared upper half.
        /// </summary>
        public void SetBlock_SxSy(int Check_px, int Check_py, Vector2 SxSy)
        {
            long MapData = 0;
            int Block_X = Check_px / 64;
            int Block_Y = Check_py / 64;

            if ((Block_X < 0) | (Block_Y < 0)) return;
            if ((Block_X >= MAP_WIDTH) | (Block_Y >= MAP_HEIGHT)) return;

            MapData = Map_Data[Block_X, Block_Y];

            // The cast to uint keeps the low 32 bits, so the tile and pickup bytes are put back
            // unchanged.
            uint SLow = (uint)MapData;
            uint SHigh = (uint)(MapData >> 32);

            // Removes SxSy data at this point
            SHigh &= 0xFF0000FF;
            // Adds the SxSy value to this value
            SHigh += (uint)SxSy.X << 16;
            SHigh += (uint)SxSy.Y << 8;

            // Put src for later
            MapData = SHigh;
            MapData = MapData << 32;
            // The shift left zero-filled the low half, and SLow is unsigned, so adding it restores
            // the low 32 bits exactly.
            MapData += SLow;

            Map_Data[Block_X, Block_Y] = MapData;
        }
        public Vector2 GetBlock_SxSy(float Check_px, float Check_py)
        {
            return GetBlock_SxSy((int)Check_px, (int)Check_py);
        }
        /// <summary>
        /// Off-map points return (0, 0), the same result as a block whose fields are empty.
        /// </summary>
        public Vector2 GetBlock_SxSy(int Check_px, int Check_py)
        {
            long MapData = 0;
            int Block_X = Check_px / 64;
            int Block_Y = Check_py / 64;

            if ((Block_X < 0) | (Block_Y < 0)) return new Vector2(0, 0);
            if ((Block_X >= MAP_WIDTH) | (Block_Y >= MAP_HEIGHT)) return new Vector2(0, 0);

            MapData = Map_Data[Block_X, Block_Y];

            // Isolate the Game Data
            MapData = MapData >> 32;

            // The shift right copies the sign bit into the top, but the masks keep only the Sx and
            // Sy bytes.
            int SxValue = (int)(MapData & 0xFF0000) >> 16;
            int SyValue = (int)(MapData & 0xFF00) >> 8;

            return new Vector2(SxValue, SyValue);
        }
        public int GetBlock_Sw(float Check_px, float Check_py)
        {
            return GetBlock_Sw((int)Check_px, (int)Check_py);
        }
        /// <summary>
        /// Returns the lowest byte of the upper half, 0 to 255, or 0 for off-map points.
        /// </summary>
        public int GetBlock_Sw(int Check_px, int Check_py)
        {
            long MapData = 0;
            int Block_X = Check_px / 64;
            int Block_Y = Check_py / 64;

            if ((Block_X < 0) | (Block_Y < 0)) return 0;
            if ((Block_X >= MAP_WIDTH) | (Block_Y >= MAP_HEIGHT)) return 0;

            MapData = Map_Data[Block_X, Block_Y];

            // Isolate the Game Data
            MapData = MapData >> 32;

            int SwValue = (int)(MapData & 0xFF);

            return SwValue;
        }
        public void SetBlock_Sw(float Check_px, float Check_py, int Sw_Value)
        {
            SetBlock_Sw((int)Check_px, (int)Check_py, Sw_Value);
        }
        /// <summary>
        /// Sw_Value must be 0 to 255; it is added after the byte is cleared, so a larger value
        /// carries into Sy.
        /// </summary>
        public void SetBlock_Sw(int Check_px, int Check_py, int Sw_Value)
        {
            long MapData = 0;
            int Block_X = Check_px / 64;
            int Block_Y = Check_py / 64;

            if ((Block_X < 0) | (Block_Y < 0)) return;
            if ((Block_X >= MAP_WIDTH) | (Block_Y >= MAP_HEIGHT)) return;

            MapData = Map_Data[Block_X, Block_Y];

            uint SLow = (uint)MapData;
            uint SHigh = (uint)(MapData >> 32);

            // Set value
            SHigh &= 0xFFFFFF00;
            SHigh += (uint)Sw_Value;

            // Put src for later
            MapData = SHigh;
            MapData = MapData << 32;
            MapData += SLow;

            Map_Data[Block_X, Block_Y] = MapData;
        }
        /// <summary>
        /// Returns the top byte of the upper half as 0 to 255; the mask drops the sign bits brought
        /// in by the shift.
        /// </summary>
        public int GetBlock_NG(int Check_px, int Check_py)
        {
            long MapData = 0;
            int Block_X = Check_px / 64;
            int Block_Y = Check_py / 64;

            if ((Block_X < 0) | (Block_Y < 0)) return 0;
            if ((Block_X >= MAP_WIDTH) | (Block_Y >= MAP_HEIGHT)) return 0;

            MapData = Map_Data[Block_X, Block_Y];

            // Isolate the Game Data
            MapData = MapData >> 32;

            int SwValue = (int)((MapData & 0xFF000000) >> 24);

            return SwValue;
        }
        /// <summary>
        /// NG_Value must be 0 to 255 for only the top byte to change.
        /// </summary>
        public void SetBlock_NG(int Check_px, int Check_py, int NG_Value)
        {
            long MapData = 0;
            int Block_X = Check_px / 64;
            int Block_Y = Check_py / 64;

            if ((Block_X < 0) | (Block_Y < 0)) return;
            if ((Block_X >= MAP_WIDTH) | (Block_Y >= MAP_HEIGHT)) return;

            MapData = Map_Data[Block_X, Block_Y];

            uint SLow = (uint)MapData;
            uint SHigh = (uint)(MapData >> 32);

            // Set value
            SHigh &= 0x00FFFFFF;
            // The shift is done in int, so values 128 to 255 become negative first, and the uint
            // cast takes back the same bit pattern, for example 200 becoming 0xC8000000.
            SHigh += (uint)(NG_Value << 24);

            // Put src for later
            MapData = SHigh;
            MapData = MapData << 32;
            MapData += SLow;

            Map_Data[Block_X, Block_Y] = MapData;
        }
        #endregion

        #region Font Printing
        /// <summary>
        /// Prints with Text_FX 0, so the text is not waved.
        /// </summary>
        private void Print_Text(int ScrX, int ScrY, string Text, Color Text_Color, float Text_Size, int Font_Type)
        {
            Print_Text(ScrX, ScrY, Text, Text_Color, Text_Size, Font_Type, 0);
        }
        /// <summary>
        /// Letters are spaced 64 * Text_Size pixels apart. With Text_FX 1 each letter bobs by
        /// Text_Size * 10 * sin((G_Frame_Counter + index * 5) * 5 degrees); for example, size 0.5,
        /// letter 0 and frame 18 give sin(90) and a 5-pixel offset.
        /// </summary>
        private void Print_Text(int ScrX, int ScrY, string Text, Color Text_Color, float Text_Size, int Font_Type, int Text_FX)
        {
            // Text can = "This text"
            // Size is a multi-float, so 1.0f will = Normal, 0.75 will = 3/4's, etc. 
            // ScrX and ScrY are used to print the string.
            // Font_Type is what type of font

            // First print a Black Color Version to fake the Text_FX "Shadow" quality
            if (Text_Color != Color.Black) Print_Text(ScrX + 2, ScrY + 2, Text, Color.Black, Text_Size, Font_Type, Text_FX);

            // Any Text_FX other than 1 leaves the offset at 0, so the letters sit on one line.
            int Y_Adjust = 0;
            if (Text_FX == 1) Y_Adjust = 10;

            // Now send this a single character at a time
            for (int Char_Counter = 0; Char_Counter < Text.Length; Char_Counter++)
            {
                // Each letter is sent as a one-character string; the shadow pass runs first, so
                // the coloured letters land on top of it.
                Print_A_Letter(ScrX+(int)(Char_Counter*64*Text_Size), ScrY +(int)(Text_Size*Y_Adjust*(Math.Sin(MathHelper.ToRadians((G_Frame_Counter+Char_Counter*5)*5)))), Text.Substring(Char_Counter,1), Text_Color, Font_Type, Text_Size);
            }
        }
        #endregion


    }
}
