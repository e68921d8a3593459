/*
 * Draws the screens that sit outside normal play: the main menu, the intro and outro storyboards,
 * the pause menu, the death and game-over banners, and the end-of-level card. The storyboard
 * helpers each open and close their own SpriteBatch. Each copies a rectangle from a texture sheet
 * into a panel whose top-left corner is at (128,104), so later calls paint over earlier ones. The
 * intro and outro raise G_IntroAnim_Counter once per call and pick their scene from the band of
 * 70-count steps the counter falls in. They also set G_IntroAnim_Text, which is printed at the
 * bottom. Within this file the counter only rises or jumps forward, while blinking, bobbing and
 * menu pulsing are timed from G_Frame_Counter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Blaster
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region DRAW

        // MAIN MENU
        private void Draw_GAME_STATE_INIT_AFTER_MAINMENU()
        {
            // The sine lies between -3 and 3, and adding 3 moves it to 0..6. The clear colour is
            // therefore almost black with a slight blue tint (blue runs 0..12 on the 0..255
            // scale). Dividing the frame counter by 2 halves the sweep speed.
            int Col = (int)(3 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 2)));
            Col += 3;
            GraphicsDevice.Clear(new Color(Col, Col, (Col * 2)));

            // BACKDROP
            int BackDropOffset = (int)(10 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 5)));

            float Scale = 1.0f + (float)(Math.Sin(MathHelper.ToRadians(G_Frame_Counter / 4)) * 0.04f);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.End();

            // Player_X is shifted by a sine offset of up to ±10 each frame, so it sways back and
            // forth. It is clamped to 0..12800 (800*16) so it can never leave that range.
            Player_X += BackDropOffset;
            if (Player_X < 0) Player_X = 0;
            if (Player_X > 800 * 16) Player_X = 800 * 16;

            Draw_Background();

            Print_Text(140, 100, "B L A S T E R", Color.White, 1.15f, 0, 1);

            // A sine of frame*10 degrees repeats every 36 frames. After the +5 shift it lies in
            // 0..10, which adds at most 10/700 ≈ 0.014 to the menu text scale.
            int Pulsate = (int)(5 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 10)));

            Pulsate += 5;

            // Entry i is white when G_Menu_SelectedOption equals i+1 and red otherwise. Any option
            // of 1 or below, including 0 or negatives, lights the first entry.
            Color[] col = new Color[6];
            col[0] = Color.Red; if (G_Menu_SelectedOption <= 1) col[0] = Color.White;
            col[1] = Color.Red; if (G_Menu_SelectedOption == 2) col[1] = Color.White;
            col[2] = Color.Red; if (G_Menu_SelectedOption == 3) col[2] = Color.White;
            col[3] = Color.Red; if (G_Menu_SelectedOption == 4) col[3] = Color.White;
            col[4] = Color.Red; if (G_Menu_SelectedOption == 5) col[4] = Color.White;
            col[5] = Color.Red; if (G_Menu_SelectedOption == 6) col[5] = Color.White;

            Print_Text(360, 340, "a  CONTINUE GAME a", col[0], 0.4f + (Pulsate / 700f), 1, 0);
            Print_Text(410, 410, "x  START NEW GAME x", col[1], 0.3f + (Pulsate / 700f), 1, 0);

            // A yellow hint line for the selected entry is printed below the menu, and only for
            // options 1 and 2.
            if (G_Menu_SelectedOption == 1) Print_Text(380, 560, "CONTINUE LAST GAME", Color.Yellow, 0.4f, 1, 1);
            if (G_Menu_SelectedOption == 2) Print_Text(290, 560, "REPLACE ANY SAVED GAME DATA", Color.Yellow, 0.4f, 1, 1);

            int OffsetX = (int)(0 * Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 2)));
            int OffsetY = (int)(20 * Math.Cos(MathHelper.ToRadians(G_Frame_Counter * 2)));
        }

        /// <summary>
        /// Frames sit two per row in 512x256 cells. FrameRef 7 gives column 1 and row 3, so the
        /// source is (512,768). Here the frame is copied at its own size, not doubled, and shifted
        /// by OffsetXY from the panel origin.
        /// </summary>
        private void Draw_StoryBoard_Frame_HalfSize(int TextureRef, int FrameRef, Vector2 OffsetXY)
        {
            int FrameX = (FrameRef % 2) * 512;
            int FrameY = (FrameRef / 2) * 256;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(Textures[TextureRef], new Rectangle(128 + (int)OffsetXY.X, 104 + (int)OffsetXY.Y, 512, 256), new Rectangle(FrameX, FrameY, 512, 256), Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Uses the same frame layout as the half-size version. The 512x256 cell is stretched to
        /// 1024x512, so it fills the whole storyboard panel.
        /// </summary>
        private void Draw_StoryBoard_Frame(int TextureRef, int FrameRef, Vector2 OffsetXY)
        {
            int FrameX = (FrameRef % 2) * 512;
            int FrameY = (FrameRef / 2) * 256;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(Textures[TextureRef], new Rectangle(128 + (int)OffsetXY.X, 104 + (int)OffsetXY.Y, 1024, 512), new Rectangle(FrameX, FrameY, 512, 256), Color.White);
            spriteBatch.End();
        }

        private void Draw_StoryBoard_BackDrop(int TextureRef)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            // Takes a screen-sized rectangle from the top-left of the texture and stretches it
            // into the fixed 1024x512 panel. A backdrop drawn later covers the earlier one
            // wherever the later one is opaque.
            spriteBatch.Draw(Textures[TextureRef], new Rectangle(128, 104, 1024, 512), new Rectangle(0, 0, SCREEN_WIDTH_ACTUAL, SCREEN_HEIGHT_ACTUAL), Color.White);
            spriteBatch.End();
        }

        /// <summary>
        /// Copies any sub-rectangle of a sheet at double size, offset from the panel origin. Source
        /// (256,256) size 256x256, for example, fills a 512x512 area.
        /// </summary>
        private void Draw_StoryBoard_Part(int TextureRef, int OffsetX, int OffsetY, int StartX, int StartY, int SizeX, int SizeY, float Alpha)
        {
            // Alpha is clamped to 0..1. Callers can then pass a raw ramp such as elapsed/30 that
            // keeps rising after the fade has finished.
            if (Alpha < 0) Alpha = 0;
            if (Alpha > 1) Alpha = 1;

            Color TintColor = Color.White;
            // Multiplying white by Alpha scales every channel, including alpha. The sprite then
            // fades toward transparent under alpha blending.
            TintColor *= Alpha;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(Textures[TextureRef], new Rectangle(128 + OffsetX, 104 + OffsetY, SizeX * 2, SizeY * 2), new Rectangle(StartX, StartY, SizeX, SizeY), TintColor);
            spriteBatch.End();
        }

        /// <summary>
        /// Same clamping and fading as Draw_StoryBoard_Part, but the region keeps its source size
        /// instead of being doubled.
        /// </summary>
        private void Draw_StoryBoard_Part_HalfSize(int TextureRef, int OffsetX, int OffsetY, int StartX, int StartY, int SizeX, int SizeY, float Alpha)
        {
            if (Alpha < 0) Alpha = 0;
            if (Alpha > 1) Alpha = 1;

            Color TintColor = Color.White;
            TintColor *= Alpha;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(Textures[TextureRef], new Rectangle(128 + OffsetX, 104 + OffsetY, SizeX, SizeY), new Rectangle(StartX, StartY, SizeX, SizeY), TintColor);
            spriteBatch.End();
        }

        private void Draw_GAME_STATE_GAME_INTRO()
        {
            // Scene boundaries are multiples of this step, counted in calls to this method. Step 3
            // is 210 counts and step 12 is 840.
            int TimeBetweenAnimations = 70;

            G_IntroAnim_Counter++;

            // First scene, counts 0..209: animated ship frames 0..3, each held for 5 frames. Frame
            // 7 is layered on top and bobs ±7 pixels over a 90-frame cycle (frame*4 degrees).
            if (G_IntroAnim_Counter < (3 * TimeBetweenAnimations))
            {
                G_IntroAnim_Text = "WHILE FLYING THROUGH SPACE";
                Draw_StoryBoard_BackDrop(20);

                Draw_StoryBoard_Frame(110, (G_Frame_Counter / 5) % 4, new Vector2(0, 0));
                float OffsetY = (float)(7 * Math.Sin(MathHelper.ToRadians((float)(G_Frame_Counter * 4))));
                Draw_StoryBoard_Frame(110, 7, new Vector2(0, OffsetY));
            }

            // Counts 210..839 stack layers as time passes. A base region is shown first, then a
            // 512x256 layer fades in over 30 counts from count 280, then two copies fade in over
            // 20 counts from count 350.
            if ((G_IntroAnim_Counter >= (3 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (12 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "A STRANGE PLANET IS FOUND";
                Draw_StoryBoard_BackDrop(20);

                Draw_StoryBoard_Part(111, 0, 0, 256, 256, 256, 256, 1);
                if (G_IntroAnim_Counter >= (4 * TimeBetweenAnimations))
                {
                    float f = (G_IntroAnim_Counter - (TimeBetweenAnimations * 4));
                    f = f / 30f;
                    Draw_StoryBoard_Part(111, 0, 0, 0, 0, 512, 256, f);
                }
                if (G_IntroAnim_Counter >= (5 * TimeBetweenAnimations))
                {
                    float f = (G_IntroAnim_Counter - (TimeBetweenAnimations * 5));
                    f = f / 20f;
                    Draw_StoryBoard_Part(111, 300, 104, 512, 256, 256, 256, f);
                    // The second copy is 104+(256-104+40) = 296 pixels down from the panel origin.
                    Draw_StoryBoard_Part(111, 300, 104 + (256 - 104 + 40), 512, 256, 256, 256, f);
                }
                if (G_IntroAnim_Counter >= (6 * TimeBetweenAnimations))
                {
                    G_IntroAnim_Text = "DNA AND CRYSTAL SOURCES FOUND";
                    // Cycles through 16 tiles of 128x128, each held for 5 counts. At count 460, i
                    // = 92 % 16 = 12, so x = 4 and y = 1, and the source is (512,640).
                    int i = (G_IntroAnim_Counter / 5) % 16;
                    int x = (i % 8);
                    int y = (i / 8);

                    Draw_StoryBoard_Part(111, 742, 24, (x * 128), 512 + (y * 128), 128, 128, 1);
                }

                // From count 490 a second tile animation runs in the band starting at source row
                // 768. It is drawn 200 pixels below the first.
                if (G_IntroAnim_Counter >= (7 * TimeBetweenAnimations))
                {
                    int i = (G_IntroAnim_Counter / 5) % 16;
                    int x = (i % 8);
                    int y = (i / 8);

                    Draw_StoryBoard_Part(111, 742, 24 + 200, (x * 128), 768 + (y * 128), 128, 128, 1);
                }

                // The scanning label is hidden whenever (count/5)%4 is 0. It shows for 15 counts
                // out of every 20, which makes it blink.
                if ((G_IntroAnim_Counter >= (4 * TimeBetweenAnimations)) & (((G_IntroAnim_Counter / 5) % 4) != 0))
                {
                    Print_Text(484, 350, "S C A N N I N G", Color.Yellow, 0.4f, 1);
                }
            }
            // Counts 840..1119: one layer fades in over 30 counts. The other layer is drawn at
            // full opacity at the same origin.
            if ((G_IntroAnim_Counter >= (12 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (16 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "W A R N I N G       W A R N I N G";
                float LetterBox = (G_IntroAnim_Counter - (12 * TimeBetweenAnimations));
                LetterBox = LetterBox / 30f;
                Draw_StoryBoard_Part(111, 0, 0, 0, 0, 512, 256, LetterBox);

                if (G_IntroAnim_Counter >= (12 * TimeBetweenAnimations))
                {
                    Draw_StoryBoard_Part(111, 0, 0, 512, 0, 512, 256, 1);
                }

                // From count 910 this overlay blinks on G_Frame_Counter instead of the intro
                // counter. It is hidden 4 frames out of every 16.
                if ((G_IntroAnim_Counter >= (13 * TimeBetweenAnimations)) & (((G_Frame_Counter / 4) % 4) != 0))
                {
                    Draw_StoryBoard_Part(111, 256, 128, 0, 384, 256, 128, 1);
                }
            }
            if ((G_IntroAnim_Counter >= (16 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (19 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "M A Y D A Y      M A Y D A Y      M A Y D A Y";
                Draw_StoryBoard_BackDrop(20);

                Draw_StoryBoard_Frame(110, (G_Frame_Counter / 5) % 4, new Vector2(0, 0));
                // Bobs harder than the opening scene: ±11 pixels over a 45-frame cycle (frame*8
                // degrees).
                float OffsetY = (float)(11 * Math.Sin(MathHelper.ToRadians((float)(G_Frame_Counter * 8))));
                Draw_StoryBoard_Frame(110, 7, new Vector2(0, OffsetY));

                // Tile frames change every 3 counts, faster than the 5-count cycles elsewhere. All
                // four copies use the same tile and follow the ship's OffsetY bob.
                int i = (G_IntroAnim_Counter / 3) % 16;
                int x = (i % 8);
                int y = (i / 8);

                Draw_StoryBoard_Part(112, 0, (int)OffsetY, (x * 128), (y * 128), 128, 128, 1);
                Draw_StoryBoard_Part(112, 64, (int)OffsetY, (x * 128), (y * 128), 128, 128, 1);
                Draw_StoryBoard_Part(112, 64, 128 + (int)OffsetY, (x * 128), (y * 128), 128, 128, 1);
                Draw_StoryBoard_Part(112, 0, 128 + (int)OffsetY, (x * 128), (y * 128), 128, 128, 1);
            }

            if ((G_IntroAnim_Counter >= (19 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (50 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "SETTING COURSE TOWARDS STRANGE PLANET";
                Draw_StoryBoard_BackDrop(20);

                Draw_StoryBoard_Part(111, 0, 0, 256, 256, 256, 256, 1);

                if (G_IntroAnim_Counter >= (21 * TimeBetweenAnimations))
                {
                    // From count 1470 the animation advances one frame every 10 counts. Values
                    // 0..7 are taken from sheet 113, and 8..15 are frames 0..7 of sheet 114.
                    int i = ((G_IntroAnim_Counter - (21 * TimeBetweenAnimations)) / 10);
                    if (i < 8)
                    {
                        Draw_StoryBoard_Frame(113, i, new Vector2(0, 0));
                    } else if (i < 16)
                    {
                        Draw_StoryBoard_Frame(114, i - 8, new Vector2(0, 0));
                    } else
                    {
                        // When i reaches 16, at count 1630, the counter jumps straight to 3500,
                        // which skips the rest of this band. The blocks below are separate ifs, so
                        // they see the new value and the next scene is drawn in this same call.
                        G_IntroAnim_Counter = 50 * TimeBetweenAnimations;
                    }
                }
            }
            if ((G_IntroAnim_Counter >= (50 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (53 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "NEED CRYSTALS TO REPAIR SHIP";
                // The value is an alpha ramp, not a radius. All three layers reach full opacity 30
                // counts after count 3500.
                float Radius = (G_IntroAnim_Counter - (50 * TimeBetweenAnimations));
                Radius = Radius / (30f);
                Draw_StoryBoard_Part(111, 0, 0, 0, 0, 512, 256, Radius);
                Draw_StoryBoard_Part(111, 320, 128, 512, 0, 256, 128, Radius);
                Draw_StoryBoard_Part(111, 64, 64, 768, 256, 256, 256, Radius);

                // Same 16-tile cycle as the planet scan, 5 counts per tile, with the tile placed
                // at (24,202) in the panel.
                int i = ((G_IntroAnim_Counter / 5) % 16);
                int x = (i % 8);
                int y = (i / 8);

                Draw_StoryBoard_Part(111, 24, 202, (x * 128), 768 + (y * 128), 128, 128, 1);


                // This half-size overlay blinks on G_Frame_Counter. It is hidden 4 frames out of
                // every 16, while the panel beside it stays steady.
                if ((G_IntroAnim_Counter >= (50 * TimeBetweenAnimations)) & (((G_Frame_Counter / 4) % 4) != 0))
                {
                    Draw_StoryBoard_Part_HalfSize(111, 655, 32, 0, 384, 256, 128, 1);
                }
                Draw_StoryBoard_Part_HalfSize(111, 715, 362, 0, 256, 256, 128, 1);
            }

            if ((G_IntroAnim_Counter >= (53 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (59 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "PREPARE FOR IMPACT";
                Draw_StoryBoard_BackDrop(20);
                // Backdrop 30 is drawn after backdrop 20, so it covers it wherever it is opaque.
                Draw_StoryBoard_BackDrop(30);

                if (G_IntroAnim_Counter >= (53 * TimeBetweenAnimations))
                {
                    // Uses the same 10-counts-per-frame sequence over sheets 113 and 114, starting
                    // at count 3710.
                    int i = ((G_IntroAnim_Counter - (53 * TimeBetweenAnimations)) / 10);
                    if (i < 8)
                    {
                        Draw_StoryBoard_Frame(113, i, new Vector2(0, 0));
                    }
                    else if (i < 16)
                    {
                        Draw_StoryBoard_Frame(114, i - 8, new Vector2(0, 0));
                    }
                    else
                    {
                        // At count 3870 (i = 16) the counter jumps to 7000. The final block then
                        // draws in this same call, and counts 3870..6999 are never shown.
                        G_IntroAnim_Counter = 100 * TimeBetweenAnimations;
                    }
                }
            }

            if ((G_IntroAnim_Counter >= (100 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (600 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "GOING DOWN";
                // Frames 4..6 loop under frames 0..3, with each frame held for 5 frames. The
                // bobbing frame 7 and the tile copies are drawn on top.
                Draw_StoryBoard_Frame(110, 4 + ((G_Frame_Counter / 5) % 3), new Vector2(0, 0));
                Draw_StoryBoard_Frame(110, (G_Frame_Counter / 5) % 4, new Vector2(0, 0));
                float OffsetY = (float)(7 * Math.Sin(MathHelper.ToRadians((float)(G_Frame_Counter * 4))));
                Draw_StoryBoard_Frame(110, 7, new Vector2(0, OffsetY));

                int i = (G_IntroAnim_Counter / 3) % 16;
                int x = (i % 8);
                int y = (i / 8);

                Draw_StoryBoard_Part(112, 0, (int)OffsetY, (x * 128), (y * 128), 128, 128, 1);
                Draw_StoryBoard_Part(112, 64, (int)OffsetY, (x * 128), (y * 128), 128, 128, 1);
                Draw_StoryBoard_Part(112, 64, 128 + (int)OffsetY, (x * 128), (y * 128), 128, 128, 1);
                Draw_StoryBoard_Part(112, 0, 128 + (int)OffsetY, (x * 128), (y * 128), 128, 128, 1);
            }

            // The counter reaches 7350 about 350 counts after the jump to 7000. From then on this
            // text replaces the scene caption on every call. Before that, the skip prompt is shown
            // in the corner instead.
            if (G_IntroAnim_Counter >= (105 * TimeBetweenAnimations))
            {
                G_IntroAnim_Text = "P R E S S  a   T O   C O N T I N U E";
            }
            else
            {
                Print_Text(1024, 645, "a  SKIP", Color.Red, 0.3f, 1, 1);
            }
            // Prints whichever caption was set last. A later block's assignment in the same call
            // overrides an earlier one, which is why an inner block can swap the text partway
            // through a scene.
            Print_Text(192, 634, G_IntroAnim_Text, Color.GreenYellow, 0.25f, 1, 1);
        }


        private void Draw_GAME_STATE_GAME_OUTRO()
        {
            int TimeBetweenAnimations = 70;

            G_IntroAnim_Counter++;

            // Counts 0..489 fade in the base panel over the first 30 counts. The full-opacity
            // panel and the "PREPARE FOR TAKEOFF" caption take over at count 70.
            if (G_IntroAnim_Counter < (7 * TimeBetweenAnimations))
            {
                G_IntroAnim_Text = "S Y S T E M   O N L I N E";

                float LetterBox = (G_IntroAnim_Counter);
                LetterBox = LetterBox / 30f;
                Draw_StoryBoard_Part(111, 0, 0, 0, 0, 512, 256, LetterBox);

                if (G_IntroAnim_Counter >= (TimeBetweenAnimations * 1))
                {
                    G_IntroAnim_Text = "PREPARE FOR TAKEOFF";
                    Draw_StoryBoard_Part(111, 0, 0, 512, 0, 512, 256, 1);
                }

                // The green status line appears from count 210. It blinks on G_Frame_Counter and
                // is hidden 4 frames out of every 16.
                if ((G_IntroAnim_Counter >= (3 * TimeBetweenAnimations)) & (((G_Frame_Counter / 4) % 4) != 0))
                {
                    Print_Text(328, 330, "S Y S T E M   O N L I N E", Color.Green, 0.4f, 1, 0);
                }

            }

            // Counts 490..699 animate the takeoff with two ramps. The vertical ramp climbs one
            // pixel per count and stops after 180, so YPosition falls from 256 to 76. The
            // horizontal ramp starts at count 560, moves 2 pixels per count and is capped at 256,
            // so XPosition runs from 256 to 512 by count 688.
            if ((G_IntroAnim_Counter >= (7 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (10 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "TAKE OFF";
                Draw_StoryBoard_BackDrop(20);
                Draw_StoryBoard_BackDrop(30);

                if (G_IntroAnim_Counter >= (TimeBetweenAnimations * 7))
                {
                    float f = (G_IntroAnim_Counter - (TimeBetweenAnimations * 7));
                    f = f / 1f;
                    if (f > 180) f = 180;
                    float YPosition = 256;
                    YPosition -= f;

                    float f2 = (G_IntroAnim_Counter - (TimeBetweenAnimations * 8));
                    f2 = f2 * 2f;
                    if (f2 < 0) f2 = 0;
                    if (f2 > 256) f2 = 256;
                    float XPosition = 256;
                    XPosition += f2;

                    // i runs from 8 to 23 and changes every 3 counts. On a grid four cells wide of
                    // 256x128 cells this covers rows 2..5: i = 8 gives (0,256) and i = 23 gives
                    // (768,640).
                    int i = 8 + ((G_IntroAnim_Counter / 3) % 16);
                    int x = (i % 4);
                    int y = (i / 4);

                    // The exhaust sprite is doubled and placed 80 pixels left of and 100 pixels
                    // below the ship's position. The half-size ship frame is drawn afterwards, so
                    // it sits on top.
                    Draw_StoryBoard_Part(112, (int)XPosition - 80, (int)YPosition + 70 + 30, (x * 256), (y * 128), 256, 128, 1);
                    Draw_StoryBoard_Frame_HalfSize(110, 7, new Vector2(XPosition, YPosition));
                }
            }

            // Counts 700..1049 reuse the looping ship frames and ±7 pixel bob from the intro,
            // without the tile copies.
            if ((G_IntroAnim_Counter >= (10 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (15 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "LEAVING ALIEN PLANET";
                Draw_StoryBoard_Frame(110, 4 + ((G_Frame_Counter / 5) % 3), new Vector2(0, 0));
                Draw_StoryBoard_Frame(110, (G_Frame_Counter / 5) % 4, new Vector2(0, 0));
                float OffsetY = (float)(7 * Math.Sin(MathHelper.ToRadians((float)(G_Frame_Counter * 4))));
                Draw_StoryBoard_Frame(110, 7, new Vector2(0, OffsetY));
            }

            if ((G_IntroAnim_Counter >= (15 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (17 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "LEAVING";
                Draw_StoryBoard_BackDrop(20);
                Draw_StoryBoard_BackDrop(30);

                // The frame advances every 5 counts and is clamped at 15. It reaches 15 at count
                // 1125, and that last frame of sheet 116 holds until count 1190.
                int i = ((G_IntroAnim_Counter - (15 * TimeBetweenAnimations)) / 5);
                if (i > 15) i = 15;
                if (i < 8)
                {
                    Draw_StoryBoard_Frame(115, i, new Vector2(0, 0));
                }
                else
                {
                    // For i from 8 to 15 this picks frames 0 to 7 of the second sheet.
                    Draw_StoryBoard_Frame(116, i - 8, new Vector2(0, 0));
                }
            }
            if ((G_IntroAnim_Counter >= (17 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (19 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "LEAVING ORBIT";
                Draw_StoryBoard_BackDrop(20);

                Draw_StoryBoard_Part(111, 0, 0, 256, 256, 256, 256, 1);

                // The same clamped 16-frame sequence restarts from frame 0 at count 1190. It plays
                // over backdrop 20 and the base panel region.
                int i = ((G_IntroAnim_Counter - (17 * TimeBetweenAnimations)) / 5);
                if (i > 15) i = 15;
                if (i < 8)
                {
                    Draw_StoryBoard_Frame(115, i, new Vector2(0, 0));
                }
                else
                {
                    Draw_StoryBoard_Frame(116, i - 8, new Vector2(0, 0));
                }
            }


            // Covers everything from count 1330 up. The upper bound of 23000 steps is far beyond
            // any other boundary in this method.
            if ((G_IntroAnim_Counter >= (19 * TimeBetweenAnimations)) & (G_IntroAnim_Counter < (23000 * TimeBetweenAnimations)))
            {
                G_IntroAnim_Text = "LEAVING ORBIT";
                Draw_StoryBoard_BackDrop(20);
                Draw_StoryBoard_Frame(110, (G_Frame_Counter / 5) % 4, new Vector2(0, 0));
                float OffsetY = (float)(7 * Math.Sin(MathHelper.ToRadians((float)(G_Frame_Counter * 4))));
                Draw_StoryBoard_Frame(110, 7, new Vector2(0, OffsetY));
            }

            // The continue prompt replaces the caption from count 1540, 210 counts into the final
            // scene. Before that the skip prompt is shown.
            if (G_IntroAnim_Counter >= (22 * TimeBetweenAnimations))
            {
                G_IntroAnim_Text = "P R E S S  a   T O   C O N T I N U E";
            }
            else
            {
                Print_Text(1024, 645, "a  SKIP", Color.Red, 0.3f, 1, 1);
            }
            Print_Text(192, 634, G_IntroAnim_Text, Color.GreenYellow, 0.25f, 1, 1);
        }

        // GAME OPTION MENU
        private void Draw_GAME_STATE_GAME_PAUSED()
        {
            // Shows OFF only when GameMusicOnOff is exactly 0. Any other value shows ON.
            String MusicMenu = "ON";
            if (GameAudio.GameMusicOnOff == 0) MusicMenu = "OFF";

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.End();

            // Uses the same highlight rule as the main menu. Four entries are printed, and any
            // option of 1 or below lights the resume entry.
            Color[] col = new Color[6];
            col[0] = Color.Red; if (G_Menu_SelectedOption <= 1) col[0] = Color.White;
            col[1] = Color.Red; if (G_Menu_SelectedOption == 2) col[1] = Color.White;
            col[2] = Color.Red; if (G_Menu_SelectedOption == 3) col[2] = Color.White;
            col[3] = Color.Red; if (G_Menu_SelectedOption == 4) col[3] = Color.White;
            col[4] = Color.Red; if (G_Menu_SelectedOption == 5) col[4] = Color.White;
            col[5] = Color.Red; if (G_Menu_SelectedOption == 6) col[5] = Color.White;

            Print_Text(390, 110, "P A U S E D", Color.Yellow, 0.75f, 1, 1);

            Print_Text(450, 270, "  a  RESUME ", col[0], 0.4f, 1, 1);
            Print_Text(450, 350, "  a  MUSIC " + MusicMenu, col[1], 0.4f, 1, 1);
            Print_Text(450, 430, "  a  CONTROLS", col[2], 0.4f, 1, 1);
            Print_Text(450, 510, "  x  GIVE UP", col[3], 0.4f, 1, 1);

            // The warning appears only while the give-up entry (option 4) is selected.
            if (G_Menu_SelectedOption == 4) Print_Text(370, 630, "UNSAVED DATA WILL BE LOST", Color.Yellow, 0.35f, 1, 1);

        }

        private void Draw_GAME_STATE_GAME_PLAYER_DIED()
        {
            // 1 + sin lies in 0..2, so PulseRate ends up between 0.5 and 1.0 and repeats every 120
            // frames. Red then runs about 127..255, while green and blue stay between 2 and 5,
            // giving a deep red pulse.
            float PulseRate = 1 + (float)Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 3));
            PulseRate *= 0.25f;
            PulseRate += 0.5f;
            Color PulseColor = Color.White;
            PulseColor.R = (byte)(PulseRate * 255);
            PulseColor.G = (byte)(PulseRate * 5);
            PulseColor.B = (byte)(PulseRate * 5);
            if (PulseColor == Color.Black) PulseColor.R = 1;

            Print_Text(290, 310, "a  D E A T H a ", PulseColor, 0.75f, 1, 1);
        }

        // GAME MENU
        private void Draw_GAME_STATE_GAME_OVER()
        {
            // Uses the same 0.5..1.0 red pulse as the death banner, with a 120-frame cycle.
            float PulseRate = 1 + (float)Math.Sin(MathHelper.ToRadians(G_Frame_Counter * 3));
            PulseRate *= 0.25f;
            PulseRate += 0.5f;
            Color PulseColor = Color.White;
            PulseColor.R = (byte)(PulseRate * 255);
            PulseColor.G = (byte)(PulseRate * 5);
            PulseColor.B = (byte)(PulseRate * 5);
            if (PulseColor == Color.Black) PulseColor.R = 1;

            Print_Text(290, 310, "b  GAME OVER b ", PulseColor, 0.75f, 1, 1);
        }

        // END OF LEVEL MENU
        private void Draw_GAME_STATE_GAME_ENDOFLEVEL()
        {
            // The background and the map layers are drawn first, so the completion text appears
            // over the level just finished.
            Draw_Background();
            Draw_Map_Layer_0and1(1f);

            // G_GameLevel is joined into the label as a string, so a level of 3, for example,
            // shows "LEVEL 3 COMPLETE".
            Print_Text(390, 310, "LEVEL " + G_GameLevel + " COMPLETE", Color.Goldenrod, 0.5f, 1, 1);
        }

        #endregion DRAW

    }
}
