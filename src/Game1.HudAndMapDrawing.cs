/*
 * Draws the heads-up display, the player sprite with its death, shield and weapon overlays, a
 * two-layer scrolling background and the tile map layers unpacked from Map_Data. Each drawing
 * method wraps its sprites in its own spriteBatch Begin/End pair, so later calls paint over
 * earlier ones. HUD text goes through Print_Text after the batch closes. Animation timing comes
 * from G_Frame_Counter and the camera from G_Map_Draw_Start_X/Y. Several draw methods also change
 * game state (death counter, shield decay and healing, airborne timer, electric blocks, fire
 * particles), so each should run once per frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Blaster
{
    public partial class Game1 : Game
    {
        #region HUD

        /// <summary>
        /// Draws an animated frame from Textures[100] at (100,520) with three columns of 8-pixel
        /// strips over it for score, health and fuel. Each column tests 11 rows (i 0 to 10), and
        /// row i lights when the value scaled to 0..10 exceeds 10 - i, so rows fill from the
        /// bottom. Example: score 350 gives 3.5, which exceeds 10 - i only for i 7 to 10, so four
        /// strips show. A value of zero lights nothing. A full value lights rows 1 to 10, because
        /// row 0 needs more than 10.
        /// </summary>
        void Draw_HUD_Orbs()
        {
            spriteBatch.Begin(
                SpriteSortMode.BackToFront,
                BlendState.AlphaBlend,
                null,
                null,
                null
            );

            int x = 100;
            int y = 520;

            // Advances one of seven 128-pixel frames every 5 ticks; counter 37 gives 37 / 5 = 7,
            // and 7 % 7 is frame 0.
            int f = (G_Frame_Counter / 5) % 7;

            spriteBatch.Draw(
                Textures[100],
                new Rectangle(x, y, 128, 128),
                new Rectangle(f * 128, 0, 128, 128),
                Color.White
            );

            Color col = Color.YellowGreen;
            // Red pulses between 0 and 240; at 4 degrees per tick the sine completes a cycle every
            // 90 ticks.
            col.R = (byte)(120 + 120 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 4)));

            int i;

            // Scores above 1000 wrap to 0 here, which changes Player_Score itself and not just the
            // display; exactly 1000 is kept and fills the column.
            if (Player_Score > 1000) { Player_Score = 0; }

            // Score as a 0..1 fraction of 1000 for the row test below.
            float Score_Bars = (float)(Player_Score / 1000.0f);

            for (i = 0; i <= 10; i++)
            {

                if ((Score_Bars * 10) > (10 - i))
                {

                    // Each strip sits 8 pixels lower per row and takes the pulsing colour.
                    spriteBatch.Draw(
                        Textures[100],
                        new Rectangle(x + 30, y + 15 + (i * 8), 64, 8),
                        new Rectangle(896, 982, 64, 20),
                        col
                    );
                }
            }

            for (i = 0; i <= 10; i++)
            {

                // Health is treated as 0..100: health 45 gives 4.5, lighting rows 6 to 10. Rows
                // here are 4 pixels apart but 8 tall, so neighbouring strips overlap.
                if (((Player_Health * 10f) / 100f) > (10 - i))
                {

                    spriteBatch.Draw(
                        Textures[100],
                        new Rectangle(x + 6, y + 41 + (i * 4), 32, 8),
                        new Rectangle(896, 982, 64, 20),
                        Color.GreenYellow
                    );
                }
            }

            for (i = 0; i <= 10; i++)
            {

                // Fuel is treated as a 0..1 fraction, so 0.3 gives 3.0 and lights rows 8 to 10;
                // this column sits 83 pixels right of the health column.
                if (((Player_Fuel * 10f) / 1f) > (10 - i))
                {

                    spriteBatch.Draw(
                        Textures[100],
                        new Rectangle(x + 6 + 83, y + 41 + (i * 4), 32, 8),
                        new Rectangle(896, 982, 64, 20),
                        Color.LightGreen
                    );
                }
            }


            spriteBatch.End();
        }

        /// <summary>
        /// Draws rifle ammo and fuel as two columns of 16-pixel-high strips with per-row colour
        /// gradients, then draws two narrow slices of the animated Textures[100] frame. The row
        /// test matches Draw_HUD_Orbs: row i (0..10) lights when the value scaled to 0..10 exceeds
        /// 10 - i, filling from the bottom.
        /// </summary>
        void Draw_HUD_Bars()
        {
            spriteBatch.Begin(
                SpriteSortMode.BackToFront,
                BlendState.AlphaBlend,
                null,
                null,
                null
            );

            int x = 100;
            int y = 520;

            // Same seven-frame, 5-tick cycle as the orb frame.
            int frame = (G_Frame_Counter / 5) % 7;


            Color col = Color.Red;

            // Ammo is treated as 0..100; 70 rounds give 7.0 and light rows 4 to 10.
            float Rifle_Bars = (float)(Player_Weapon_Ammo_Rifle / 100.0f);

            int i;

            for (i = 0; i <= 10; i++)
            {

                if ((Rifle_Bars * 10) > (10 - i))
                {

                    // The colour is rebuilt per row, with green falling and blue rising by 25 each
                    // row: row 0 is (0,255,0) and row 10 is (0,5,250).
                    col = Color.Black;
                    col.G = (byte)(255 - (i * 25));
                    col.B = (byte)((i * 25));

                    spriteBatch.Draw(
                        Textures[100],
                        new Rectangle(x - 16, y + 15 + (i * 8), 64 , 16),
                        new Rectangle(896, 982, 64, 20),
                        col
                    );
                }
            }

            // Fuel uses the same 0..1 scale as in Draw_HUD_Orbs.
            float Fuel_Bars = (float)(Player_Fuel / 1.0f);

            for (i = 0; i <= 10; i++)
            {

                if ((Fuel_Bars * 10) > (10 - i))
                {

                    // Green fades into red down the column: row 0 is (0,255,0) and row 10 is
                    // (250,5,0).
                    col = Color.Black;
                    col.G = (byte)(255 - (i * 25));
                    col.R = (byte)((i * 25));

                    spriteBatch.Draw(
                        Textures[100],
                        new Rectangle(x + 28, y + 15 + (i * 8), 64, 16),
                        new Rectangle(896, 982, 64, 20),
                        col
                    );
                }
            }


            // The source starts 42 pixels into the current 128-pixel frame; 54 source pixels are
            // squeezed into 44 on screen.
            spriteBatch.Draw(
                Textures[100],
                new Rectangle(x, y, 44, 128),
                new Rectangle((frame * 128) + 32 + 10, 0, 54, 128),
                Color.White
            );

            // Uses the same source start as the slice above, but only 45 pixels wide, drawn 35
            // wide directly to its right.
            spriteBatch.Draw(
                Textures[100],
                new Rectangle(x + 44, y, 35, 128),
                new Rectangle((frame * 128) + 32 + 10, 0, 45, 128),
                Color.White
            );


            spriteBatch.End();

        }


        /// <summary>
        /// Composes the gameplay HUD in three steps. Draw_HUD_Bars runs first in its own batch,
        /// then a batch draws the heartbeat icon, then text labels go through Print_Text after End.
        /// HeartBeatFrame is advanced here, so the heartbeat speed assumes one call per frame.
        /// </summary>
        void Draw_New_HUD()
        {

            Draw_HUD_Bars();

            spriteBatch.Begin(
                SpriteSortMode.BackToFront,
                BlendState.AlphaBlend,
                null,
                null,
                null
            );

            int x = 0;
            int y = 0;

            //normal health
            x = 80;
            y = 490;

            int size = 0;
            int u = 0;
            int v = 0;
            int beat_offset = 0;

            // Later tests override earlier ones, so the lowest threshold passed wins: health 30
            // passes < 75 and < 50, giving 8, and health 5 gives 16.
            int wiggle = 0;
            if (Player_Health < 75) { wiggle = 4; }
            if (Player_Health < 50) { wiggle = 8; }
            if (Player_Health < 25) { wiggle = 12; }
            if (Player_Health < 10) { wiggle = 16; }

            // The icon grows from 96 pixels at health 75 or more to 112 below 10.
            size = 96 + wiggle;


            //heart health recovery
            x = 176;
            y = 481;

            // The step per tick ranges from 0.2 at health 100 to 2.2 at health 0; health 50 adds
            // 0.2 + 1.0 = 1.2, so the beat speeds up as health drops.
            HeartBeatFrame += 0.2f + (2.0f - (Player_Health * 2.0f) / 100.0f);

            // Subtracting 20 instead of resetting keeps the fractional overshoot and holds the
            // value in 0 to under 20.
            if (HeartBeatFrame >= 20.0f) HeartBeatFrame -= 20.0f;

            beat_offset = 16;

            // The cell index runs 16 to 35 on an 8-column grid: 16 gives column 0, row 2, and 35
            // gives column 3, row 4. Rows start 64 pixels down the sheet.
            u = ((int)(beat_offset + HeartBeatFrame)) % 8;
            v = ((int)(beat_offset + HeartBeatFrame)) / 8;


            // Drawn at (176, 545) with the size that grows as health falls, so a bigger heart
            // extends right and down from the same corner.
            spriteBatch.Draw(
                Textures[100],
                new Rectangle(x, y + 64, size, size),
                new Rectangle((u * 128), 64 + (v * 128), 128, 128),
                Color.White
            );

            // The batch closes before the text, so Print_Text draws outside it.
            spriteBatch.End();

			//Lives Text
            x = 240;
            y = 529;

            // Places the lives counter at (266, 606).
            Print_Text(
                    x + 64 - 38,
                    y + 64 + 32 - 19,
                    ("X" + Player_Lives),
                    Color.White,
                    0.2f,
                    1, 1
                );

            //Amount of Crystals/DNA left
            Print_Text(
                    960,
                    600,
                    ("CRYSTALS " + G_Total_Pickups_Crystals),
                    Color.White,
                    0.2f,
                    1, 1
                );

            // The starting amount sits right of the current count at a smaller scale, reading as a
            // fraction of the start.
            Print_Text(
                    1105,
                    472 + 134,
                    ("/ " + G_Total_Pickups_Crystals_StartAmount),
                    Color.White,
                    0.15f,
                    1, 1
                );

            Print_Text(
                    960,
                    640,
                    ("DNA " + G_Total_Pickups_DNA),
                    Color.White,
                    0.2f,
                    1, 1
                );

            Print_Text(
                    1040,
                    626 + 20,
                    ("/ " + G_Total_Pickups_DNA_StartAmount),
                    Color.White,
                    0.15f,
                    1, 1
                );

            // Ammo is truncated to a whole number before display.
            Print_Text(
                    100,
                    650,
                    ((int)Player_Weapon_Ammo_Rifle + ""),
                    Color.White,
                    0.2f,
                    1, 1
                );

            //LEVEL 1 AND STARTING GAME COUNTDOWN
            if (GameStarting_Countdown > 0)
            {
                // When the countdown is an integer, 150 reads START 3 (150 / 60 = 2, plus 1), and
                // values 1 to 59 read START 1.
                Print_Text(
                    460,
                    290,
                    "START " + ((GameStarting_Countdown / 60) + 1),
                    Color.Red,
                    0.82f,
                    1, 1
                );

                Print_Text(
                    560,
                    410,
                    "LEVEL " + G_GameLevel,
                    Color.GreenYellow,
                    0.32f,
                    1, 1
                );
            }
                
        }

        /// <summary>
        /// The editor overlay appears for every Game_State at or above GAME_STATE_EDITOR, so any
        /// state meant to show it needs a value at or above that constant.
        /// </summary>
        void Draw_HUD()
        {
            Draw_New_HUD();

            if (Game_State >= GAME_STATE_EDITOR)
                Draw_Editor_HUD();

        }

        /// <summary>
        /// Left-pads the score with zeros to five digits: 7 gives 00007 and 456 gives 00456. Scores
        /// of 10000 and more come back unpadded. Any negative score takes the first branch, so -5
        /// gives 0000-5.
        /// </summary>
        string Get_ScoreAsText(int Score)
        {

            string the_score = "";


            string text_extra = "";

            the_score = Score + "";

            if (Score < 10)
            {
                text_extra = "0000";
            }
            else
                if (Score < 100)
                {
                    text_extra = "000";
                }
                else
                    if (Score < 1000)
                    {
                        text_extra = "00";
                    }
                    else
                        if (Score < 10000)
                        {
                            text_extra = "0";
                        }



            return text_extra + the_score;

        }

        #endregion

        #region Rendering

        void Draw_Characters()
        {
            // The player is drawn before the baddies.
            Draw_Player();
            Draw_Baddies();
        }

        /// <summary>
        /// Advances and draws the death animation from Textures[4], calls Rumble_Player_Dieing
        /// along the way, and switches Game_State to GAME_STATE_GAME_PLAYER_DIED when the sequence
        /// ends.
        /// </summary>
        void Draw_Player_Death()
        {

            //Scroll the frames
            if (G_Frame_Counter % 4 == 0) {

				// One animation step every 4 ticks; counting from 0, reaching 31 takes 124 ticks.
				Player_Death_Anim ++;

				// Through step 29, ticks divisible by 8 rumble with (1,0), swapping to (0,1) on
				// ticks divisible by 16, so the two values alternate every 8 ticks.
				if (Player_Death_Anim < 30)
					if (G_Frame_Counter % 8 == 0) {
						float v1 = 1;
						float v2 = 0;

						if (G_Frame_Counter % 16 == 0) {
							v1 = 0;
							v2 = 1;
						}

						Rumble_Player_Dieing (v1, v2);
					}

				// Clamping back to 30 holds the last frame on screen. While this keeps running,
				// every fourth tick it steps to 31 again and sets the game state again.
				if (Player_Death_Anim >= 31) {
					Player_Death_Anim = 30;

					Game_State = GAME_STATE_GAME_PLAYER_DIED;
				}
			}


			// Death frames start at cell 30 of a 10-column sheet of 96-pixel cells: step 0 is
			// column 0, row 3, and step 30 is cell 60, column 0, row 6.
			int Frame_Adder = 30;
			SpriteEffects effect = SpriteEffects.None;

			// The sheet faces left; facing right mirrors it.
			if (Player_Direction_X > 0) { effect = SpriteEffects.FlipHorizontally; }

			// World position minus the map draw start gives the screen position.
			int x = (int)Player_X - G_Map_Draw_Start_X;
			int y = (int)Player_Y - G_Map_Draw_Start_Y;

            int u = ((int)Player_Death_Anim + Frame_Adder) % 10;        //A
            int v = ((int)Player_Death_Anim + Frame_Adder) / 10;        //B

            spriteBatch.Begin(
                SpriteSortMode.BackToFront,
                BlendState.AlphaBlend,
                null,
                null,
                null
            );

            // The origin (48,96) pins the sprite's bottom centre on Player_X/Y.
            spriteBatch.Draw(
                Textures[4],
                new Rectangle(x, y, 96, 96),
                new Rectangle((int)u * 96, (int)v * 96, 96, 96),
                Color.White, //colour mask
                0, //rotate
                 new Vector2(48, 96),
                effect,
                0
            );

            spriteBatch.End();
        }

        /// <summary>
        /// Draws the dying sequence when Player_Death_Anim is 0 or more, and otherwise draws the
        /// shield, the body layers and the weapon. It also drives G_Player_OnGround_Timer, which
        /// picks an airborne pose after more than 7 ticks in the air.
        /// </summary>
        void Draw_Player()
        {
            if (Player_Death_Anim > -1)
            {

                Draw_Player_Death();

            }
            else            //Not Dying !
            {

                // The shield's batch ends before the body batch opens, so the body appears over
                // it.
                Draw_Player_Shield();

                int Frame_Adder = 0;
                SpriteEffects effect = SpriteEffects.None;

                if (Player_Direction_X > 0) { effect = SpriteEffects.FlipHorizontally; }

                int x = (int)Player_X - G_Map_Draw_Start_X;
                int y = (int)Player_Y - G_Map_Draw_Start_Y;

                // The walk frame indexes a 10-column sheet: frame 13 is column 3, row 1.
                int u = ((int)Player_Anim_Walk_Frame + Frame_Adder) % 10;        //A
                int v = ((int)Player_Anim_Walk_Frame + Frame_Adder) / 10;        //B

                int c = 0;
                //ON GROUND ANIM STUFF
                if (Player_OnGround == 0 & GameStarting_Countdown <= 0)
                {
                    G_Player_OnGround_Timer++;


                    // Short hops of 7 ticks or fewer keep the walk frame. After that, a downward
                    // speed of 8 or more picks cell 32 (column 2, row 3) and slower motion picks
                    // cell 33. In both cases c is 10 pixels in the facing direction.
                    if (G_Player_OnGround_Timer > 7)
                    {
                        if (Player_Velocity.Y >= 8)
                        {
                            u = 2;
                            v = 3;
                            c = Player_Direction_X * 10;
                        }
                        else
                        {
                            u = 3;
                            v = 3;
                            c = Player_Direction_X * 10;
                        }
                    }
                }
                else
                {
                    // Landing, or a running countdown, resets the airborne counter.
                    G_Player_OnGround_Timer = 0;
                }


                spriteBatch.Begin(
                         SpriteSortMode.BackToFront,
                         BlendState.AlphaBlend,
                         null,
                         null,
                         null
                 );

                // The body is drawn from Textures[1] and Textures[2] with the same cell, position
                // and anchor, layering the two sheets.
                spriteBatch.Draw(
                        Textures[1],
                        new Rectangle(x, y, 96, 96),
                        new Rectangle((int)u * 96, (int)v * 96, 96, 96),
                        Color.White, //colour mask
                        0, //rotate
                         new Vector2(48, 96),
                        effect,
                        0
                    );

                spriteBatch.Draw(
                        Textures[2],
                        new Rectangle(x, y, 96, 96),
                        new Rectangle((int)u * 96, (int)v * 96, 96, 96),
                        Color.White, //colour mask
                        0, //rotate
                         new Vector2(48, 96),
                        effect,
                        0
                    );

                // Weapon 0 draws no weapon.
                if (Player_Weapon_Primary != 0)
                {
                    float angle_read = Player_Gun_Angle;

                    // Only an upper bound of 0.28 radians (about 16 degrees) applies; negative
                    // angles pass unchanged.
                    if (angle_read > 0.28) { angle_read = 0.28f; }

                    int Weapon_Frame = 0;
                    // Weapon 1 reuses the walk frame. Weapons 2 and 3 hold at cell 20 or 40 while
                    // aiming, and loop through 17 cells every 2 ticks when the angle is exactly 0.
                    // Weapon 4 follows the walk frame from cell 60 when level and holds cell 60
                    // otherwise.
                    if (Player_Weapon_Primary == 1)
                    {
                        Weapon_Frame = (int)(Player_Anim_Walk_Frame + Frame_Adder);
                    }

                    if (Player_Weapon_Primary == 2)
                    {
                        Weapon_Frame = 20;

                        if (Player_Gun_Angle == 0) { Weapon_Frame = 20 + (((int)G_Frame_Counter / 2) % 17); }
                    }

                    if (Player_Weapon_Primary == 3) //Granades - OLD
                    {
                        Weapon_Frame = 40;

                        if (Player_Gun_Angle == 0) { Weapon_Frame = 40 + (((int)G_Frame_Counter / 2) % 17); }
                    }

                    if (Player_Weapon_Primary == 4)
                    {
                        Weapon_Frame = 60;

                        if (Player_Gun_Angle == 0) { Weapon_Frame = 60 + (int)(Player_Anim_Walk_Frame + Frame_Adder); }
                    }

                    //Jump Kick !
                    if (c != 0) Weapon_Frame = 0;

                    // In the airborne pose the weapon shows cell 0, set just above, and shifts by
                    // c, 10 pixels toward the facing side.
                    x += c;

                    u = Weapon_Frame % 10; //A
                    v = Weapon_Frame / 10; //B

                    // Facing left mirrors the angle and draws at x + 14, y - 65 with origin
                    // (56,26); otherwise it draws at x - 12, y - 65 with origin (40,26). A
                    // Player_Direction_X of 0 takes the right-hand offsets without flipping.
                    if (Player_Direction_X < 0)
                    {
                        // The airborne left-facing weapon is nudged 2 more pixels left.
                        if (c != 0) x += -2;

                        angle_read = -angle_read;


                        spriteBatch.Draw(
                            Textures[3],
                            new Rectangle((int)x + 6 + 9 + 2 - 3, (int)y - 68 + 4 - 2 - 4 + 5, 96, 96),
                            new Rectangle((int)u * 96, (int)v * 96, 95, 95),
                            Color.White, //colour mask
                            angle_read + 0, //rotate
                            new Vector2(56, 26),
                            effect,
                            0
                        );
                    }
                    else
                    {
                        spriteBatch.Draw(
                            Textures[3],
                            new Rectangle((int)x - 10 - 3 + 1, (int)y - 70 + 4 - 4 + 5, 96, 96),
                            new Rectangle((int)u * 96, (int)v * 96, 95, 95),
                            Color.White, //colour mask
                            angle_read + 0, //rotate
                            new Vector2(40, 26),
                            effect,
                            0
                        );
                    }
                }

                spriteBatch.End();
            }
        }

        /// <summary>
        /// Applies and draws the shield. It returns at once when Player_Shield is 0 or less.
        /// Otherwise every call decays the shield by 0.1 and heals the player before drawing, so a
        /// full shield of 100 lasts 1000 calls.
        /// </summary>
        void Draw_Player_Shield()
        {
            if (Player_Shield <= 0) return;

            Player_Shield -= 0.1f;

            // Healing per call is 2, plus 2 for each threshold passed: shield 80 heals 8, 60 heals
            // 6, 30 heals 4 and 10 heals 2. Health is then capped at 100.
            Player_Health += 2;
            if (Player_Shield > 0.75f * 100.0f) Player_Health += 2;
            if (Player_Shield > 0.50f * 100.0f) Player_Health += 2;
            if (Player_Shield > 0.25f * 100.0f) Player_Health += 2;

            if (Player_Health > 100) Player_Health = 100;

            SpriteEffects effect = SpriteEffects.None;
            if (Player_Direction_X > 0) { effect = SpriteEffects.FlipHorizontally; }

            Color colour = Color.White;
            colour.R = (byte)255;
            colour.G = (byte)255;
            // Blue drops as the shield grows, so a full shield is tinted yellow (255,255,0) and a
            // weak one nearly white; shield 50 gives 255 - 127.5, truncated to 127.
            colour.B = (byte)(255 - (Player_Shield * 255 / 100));


            // A larger divisor slows the loop, so the shield animates slower as it weakens: 3 at
            // 75 or more, 4 from 50 to below 75, and 5 below 50.
            int shield_speed = 3;
            if (Player_Shield < 75) shield_speed = 4;
            if (Player_Shield < 50)
            {
                shield_speed = 5;

            }
            if (Player_Shield < 25) shield_speed = 5;

            // With divisor 3, tick 30 gives 60 / 3 = frame 20.
            int Shield_Frame = (G_Frame_Counter * 2) / shield_speed;

            // Folds the frame into a 16-cell loop over two rows of 8: frame 20 gives 20 % 16 = 4,
            // column 4, row 0, and frame 13 gives column 5, row 1.
            int anim_x = Shield_Frame % 16;
            if (anim_x >= 8) anim_x -= 8;
            int anim_y = Shield_Frame % 16 / 8;

            int x = (int)Player_X - G_Map_Draw_Start_X;
            int y = (int)Player_Y - G_Map_Draw_Start_Y;

            spriteBatch.Begin(
                SpriteSortMode.BackToFront,
                BlendState.AlphaBlend,
                null,
                null,
                null
            );

            // Size scales with strength: shield 100 gives 128 pixels and shield 0 gives 78.
            int Shield_Size = ((int)(Player_Shield / 2)) + 78;
            // The anchor's Y grows as the shield shrinks, 128 at size 128 and 178 at size 78,
            // moving where the smaller bubble sits relative to Player_Y.
            int Shield_Origin_Y = 128 + (128 - Shield_Size);

            // Facing right or standing still uses anchor X 80, and facing left uses 48, to go with
            // the horizontal flip.
            if (Player_Direction_X >= 0)
            {
                spriteBatch.Draw(
                    Textures[15],
                    new Rectangle((int)x, (int)y, Shield_Size, Shield_Size),
                    new Rectangle((int)anim_x * 128, 128 + anim_y * 128, 128, 128),
                    colour, //colour mask
                    0, //rotate
                     new Vector2(80, Shield_Origin_Y),
                    effect,
                    0
                );
            }
            else
            {
                spriteBatch.Draw(
                    Textures[15],
                    new Rectangle((int)x, (int)y, Shield_Size, Shield_Size),
                    new Rectangle((int)anim_x * 128, 128 + anim_y * 128, 128, 128),
                    colour, //colour mask
                    0, //rotate
                     new Vector2(48, Shield_Origin_Y),
                    effect,
                    0
                );
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Draws two horizontally wrapping background layers for the current graphics set.
        /// Textures[20 + set] scrolls at a sixth of Player_X and Textures[30 + set] at a third, so
        /// the second moves twice as fast.
        /// </summary>
        void Draw_Background()
        {


            int off = (int)((Player_X) / 6.0f);
            // Modulo 1281 keeps the offset in 0..1280 for non-negative positions.
            off %= 1280 + 1;

            spriteBatch.Begin(
                SpriteSortMode.BackToFront,
                BlendState.AlphaBlend,
                null,
                null,
                null
            );

			// Each layer is split in two so that it wraps. The texture from off onward fills the
			// left part of the screen, and its first off pixels fill the strip on the right. With
			// off 200, source 200 onward is drawn at x 0 and source 0..200 at SCREEN_WIDTH_ACTUAL
			// - 200.
			spriteBatch.Draw(
                Textures[20 + G_GraphicsSet_InUse],
                new Rectangle(0, 0, SCREEN_WIDTH_ACTUAL - off, SCREEN_HEIGHT_ACTUAL),
                new Rectangle(off, 0, SCREEN_WIDTH_ACTUAL - off, SCREEN_HEIGHT_ACTUAL),
                Color.White
            );

			spriteBatch.Draw(
                Textures[20 + G_GraphicsSet_InUse],
                new Rectangle(SCREEN_WIDTH_ACTUAL - off, 0, off, SCREEN_HEIGHT_ACTUAL),
                new Rectangle(0, 0, off, SCREEN_HEIGHT_ACTUAL),
                Color.White
            );


            // The nearer layer scrolls at a third of Player_X and is drawn in the same batch after
            // the far layer.
            off = (int)((Player_X) / 3.0f);
            off %= 1280 + 1;
            spriteBatch.Draw(
                Textures[30 + G_GraphicsSet_InUse],
                new Rectangle(0, 0, SCREEN_WIDTH_ACTUAL - off, SCREEN_HEIGHT_ACTUAL),
                new Rectangle(off, 0, SCREEN_WIDTH_ACTUAL - off, SCREEN_HEIGHT_ACTUAL),
                Color.White
            );

            spriteBatch.Draw(
                Textures[30 + G_GraphicsSet_InUse],
                new Rectangle(SCREEN_WIDTH_ACTUAL - off, 0, off, SCREEN_HEIGHT_ACTUAL),
                new Rectangle(0, 0, off, SCREEN_HEIGHT_ACTUAL),
                Color.White
            );

            spriteBatch.End();

        }

        /// <summary>
        /// Draws the visible window of map layers 0 and 1 plus pickups from packed Map_Data cells:
        /// bits 8..15 hold layer 0, bits 0..7 layer 1 and bits 24..31 pickups. ScalePosition
        /// multiplies the camera position before it is split into a 64-pixel tile index and a pixel
        /// remainder. Drawing layer-1 electric blocks also calls their create/remove routines, so
        /// only cells inside the drawn window get that update each frame.
        /// </summary>
        void Draw_Map_Layer_0and1(float ScalePosition)
        {
            int Block_data_1 = 0;

            int start_x = (int)(G_Map_Draw_Start_X * ScalePosition);
            int start_y = (int)(G_Map_Draw_Start_Y * ScalePosition);

            long the_data = 0;

            // A camera position of 1000 gives tile 15 and remainder 40, so column l draws at l *
            // 64 - 40.
            int map_x = start_x / 64;
            int map_y = start_y / 64;

            int offset_x = start_x % 64;
            int offset_y = start_y % 64;

            int i = 0;
            int j = 0;
            int k = 0;

            // Visits 13 rows by 21 columns of tiles, 832 by 1344 pixels before the offset.
            for (k = 0; k <= 12; ++k)
            {
                //screen when columns loop
                for (int l = 0; l <= 20; ++l)
                {

                    //read the map value
                    i = map_x + l;
                    // Clamping repeats the edge tile for positions outside the map instead of
                    // indexing out of range; the same cell can then be visited more than once in a
                    // frame.
                    if (i < 0) i = 0;
                    if (i > MAP_WIDTH - 1) i = MAP_WIDTH - 1;

                    j = map_y + k;
                    if (j < 0) j = 0;
                    if (j > MAP_HEIGHT - 1) j = MAP_HEIGHT - 1;

                    // The cell is read as an int, and the shift plus & 255 pick one byte
                    // regardless of sign.
                    the_data = (int)Map_Data[i, j];
                    the_data = (the_data >> 8);
                    the_data &= 255;

                    //Block Layer 0
                    if (the_data != 0)
                    {
                        Draw_A_Block(
                            (int)the_data,
                            l * 64 - offset_x,
                            k * 64 - offset_y,
                            Color.White, 0
                        );
                    }

                    //read the map value
                    i = map_x + l;
                    if (i < 0) i = 0;
                    if (i > MAP_WIDTH - 1) i = MAP_WIDTH - 1;

                    j = map_y + k;
                    if (j < 0) j = 0;
                    if (j > MAP_HEIGHT - 1) j = MAP_HEIGHT - 1;

                    the_data = (int)Map_Data[i, j];
                    the_data &= 255;

                    //Block Layer 1
                    if (the_data != 0)
                    {
                        //Normal
                        if ((the_data <= 223 | the_data >= 243))
                        {
                            Draw_A_Block(
                                (int)the_data,
                                l * 64 - offset_x,
                                k * 64 - offset_y,
                                Color.White, 1
                            );

                            // Values 208..211 are handled alike for up, down, right and left: each
                            // reads GetBlock_Sw at the cell's pixel position and passes it to the
                            // matching Block_CreateRemove_Electric call.
                            if (the_data == 208)
                            {

                                Block_data_1 = GetBlock_Sw(i * 64, j * 64);
                                Block_CreateRemove_Electric_UP(i, j, Block_data_1);
                            }

                            if (the_data == 209)
                            {

                                Block_data_1 = GetBlock_Sw(i * 64, j * 64);
                                Block_CreateRemove_Electric_DOWN(i, j, Block_data_1);
                            }

                            if (the_data == 210)
                            {

                                Block_data_1 = GetBlock_Sw(i * 64, j * 64);
                                Block_CreateRemove_Electric_RIGHT(i, j, Block_data_1);
                            }

                            if (the_data == 211)
                            {

                                Block_data_1 = GetBlock_Sw(i * 64, j * 64);
                                Block_CreateRemove_Electric_LEFT(i, j, Block_data_1);
                            }
                        }
                        else
                            {
                            // Values 224, 225, 240 and 241 draw animated blocks 128..131 only
                            // while G_BOSS_ActiveBossCounter is 0.
                            if (the_data == 224 & G_BOSS_ActiveBossCounter == 0)
                            {
                                Draw_Animated_Block(
                                    128,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );
                            }
                            if (the_data == 225 & G_BOSS_ActiveBossCounter == 0)
                            {

                                Draw_Animated_Block(
                                    129,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );
                            }
                            if (the_data == 240 & G_BOSS_ActiveBossCounter == 0)
                            {

                                Draw_Animated_Block(
                                    130,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );
                            }
                            if (the_data == 241 & G_BOSS_ActiveBossCounter == 0)
                            {

                                Draw_Animated_Block(
                                    131,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );
                            }
                            // Value 242 draws whatever the boss counter, passing the cell's
                            // GetBlock_Sw value.
                            if (the_data == 242)
                            {

                                Block_data_1 = GetBlock_Sw(i * 64, j * 64);
                                Draw_Animated_Block(
                                    242,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j, Block_data_1
                                );
                            }
                        }
                    }



                    //read the map value
                    i = map_x + l;
                    if (i < 0) i = 0;
                    if (i > MAP_WIDTH - 1) i = MAP_WIDTH - 1;

                    j = map_y + k;
                    if (j < 0) j = 0;
                    if (j > MAP_HEIGHT - 1) j = MAP_HEIGHT - 1;

                    // Pickups come from the top byte and are drawn after the block layers of the
                    // same cell.
                    the_data = (int)Map_Data[i, j];
                    the_data = (the_data >> 24);
                    the_data &= 255;

                    if (the_data != 0)
                    {
                        Draw_A_PickUp(
                            (int)the_data,
                            l * 64 - offset_x,
                            k * 64 - offset_y,
                            Color.White, 1
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Draws map layer 2 from bits 16..23 of each cell, over the same 13 by 21 window with the
        /// same clamping as Draw_Map_Layer_0and1. Values of 236 and up, except 246..249, are
        /// animated blocks, and every other nonzero value is an ordinary layer-2 tile. Cells
        /// holding 246 may also spawn fire particles.
        /// </summary>
        void Draw_Map_Layer_2(float ScalePosition)
        {
            int Block_data_1 = 0;
            int start_x = (int)(G_Map_Draw_Start_X * ScalePosition);
            int start_y = (int)(G_Map_Draw_Start_Y * ScalePosition);

            int the_data = 0;

            int map_x = start_x / 64;
            int map_y = start_y / 64;

            int offset_x = start_x % 64;
            int offset_y = start_y % 64;

            int i = 0;
            int j = 0;
            int k = 0;


            for (k = 0; k <= 12; ++k)
            {
                //screen when columns loop
                for (int l = 0; l <= 20; ++l)
                {

                    //read the map value
                    i = map_x + l;
                    if (i < 0) i = 0;
                    if (i > MAP_WIDTH - 1) i = MAP_WIDTH - 1;

                    j = map_y + k;
                    if (j < 0) j = 0;
                    if (j > MAP_HEIGHT - 1) j = MAP_HEIGHT - 1;

                    the_data = (int)Map_Data[i, j];
                    the_data = (int)(the_data >> 16);
                    the_data &= 255;

                    if (the_data != 0)
                    {
                        // The animated cases map 240..244 to 0, 16, 32, 48 and 64, and 250 and 251
                        // to 96 and 112. Values 236..239, 245 and 252..255 reach this branch but
                        // draw nothing.
                        if (the_data >= 236
                            & the_data != 246
                            & the_data != 247
                            & the_data != 248
                            & the_data != 249
                        )
                        {
                            //animated block!
                            if (the_data == 240)
                            {
                                Draw_Animated_Block(
                                    0,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );
                            }
                            if (the_data == 241)
                            {

                                Draw_Animated_Block(
                                    16,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );
                            }
                            if (the_data == 242)
                                Draw_Animated_Block(
                                    32,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );

                            if (the_data == 243)
                                Draw_Animated_Block(
                                    48,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );

                            if (the_data == 244)
                                Draw_Animated_Block(
                                    64,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );

                            if (the_data == 250)
                                Draw_Animated_Block(
                                    96,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );

                            if (the_data == 251)
                                Draw_Animated_Block(
                                    112,
                                    l * 64 - offset_x,
                                    k * 64 - offset_y,
                                    Color.White, i, j
                                );


                        }
                        else
                        {
                            // Values 1..235 and 246..249 draw as plain tiles.
                            Draw_A_Block(
                                (int)the_data,
                                l * 64 - offset_x,
                                k * 64 - offset_y,
                                Color.White, 2
                            );
                        }

                        //Fire Bunsen Burner's Flame
                        if (the_data == 246)
                        {
                            // Value 246, already drawn as a plain tile above, spawns a particle
                            // here with an 880 in 1000 chance per visit when its GetBlock_Sw value
                            // is nonzero.
                            Block_data_1 = GetBlock_Sw(i * 64, j * 64);

                            if (Block_data_1 != 0 & G_Random.Next(1000) < 880)
                            {
                                // The particle starts at the tile's horizontal centre, 16 pixels
                                // above its top edge, in world pixels: cell (3,5) gives (224,
                                // 304).
                                Create_A_Particle_Fire_Bunsen(new Vector2((float)(i * 64) + (64f / 2f), (float)(j * 64) - 16f));
                            }
                        }
                    }

                }
            }
        }


        #endregion

    }
}
