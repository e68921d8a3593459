/*
 * Runs the player's per-frame movement, combat, map interaction and rumble, and picks what to draw
 * for each game state. Update_Inputs reads keyboard and gamepad edges, sets the gun angle, applies
 * gravity, flips switch tiles, fires the selected weapon, moves the player and the jetpack, then
 * pushes the player out of the ground or toggles editor and pause. Update_Player then works on
 * that moved position: it drains gained score, regenerates health, scrolls the view, applies
 * hazards, walls, ceilings, save points and the end-of-level sequence. It finishes by recording
 * the previous position that its own wall and ceiling reverts restore on the next call. Each tile
 * in Map_Data is one Int64 holding four byte-wide layers, which Get_A_Block and Set_A_Block unpack
 * and repack. The Rumble_ helpers only load a countdown and two motor strengths, which
 * Update_Rumble sends to the controller until the countdown runs out.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Blaster {
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game {

        /// <summary>
        /// Everything here is skipped once Game_State reaches GAME_STATE_EDITOR or above, so score,
        /// health, hazards and the recorded previous position freeze while editing.
        /// </summary>
        public void Update_Player() {
            if (Game_State < GAME_STATE_EDITOR) {
                Int32 Block_Value;
                Int32 P;
                Int32 H;
                
                // Score
                if (Player_Score_Gained > 0) {
                    // Gained points move over 5 per frame, so a gain of 20 is fully counted after
                    // four frames.
                    Player_Score_Gained -= 5;
                    Player_Score += 5;
                    // Each pass over 1000 trades 1000 points for a life; e.g. 1000 + 5 gives 1005,
                    // which becomes 5 and one extra life, while exactly 1000 gives none.
                    if (Player_Score > 1000) {
                        Player_Score -= 1000;
                        Player_Lives++;
                    }
                }

                // Health
                Player_Health = Player_Health + 0.04f;
                // Regeneration is 0.04 per frame, so going from 0 to the 100 cap takes 2500
                // frames.
                if (Player_Health > 100f) Player_Health = 100f;

                // Screen Scroll
                G_Map_Draw_Start_X = (Int32)(Player_X - 640);
                // With the X line above, the draw origin sits 640 by 360 pixels behind the player;
                // e.g. a player at (700, 300) gives (60, -60) before the clamps below.
                G_Map_Draw_Start_Y = (Int32)(Player_Y - 360);
                // Only the low side is clamped here, so the origin never goes left of or above the
                // map's top-left corner.
                if (G_Map_Draw_Start_X < 0) G_Map_Draw_Start_X = 0;
                if (G_Map_Draw_Start_Y < 0) G_Map_Draw_Start_Y = 0;

                // Pixel position divided by the 64-pixel tile size gives the tile index, e.g. X
                // 130 gives column 2.
                Int32 Map_X = (Int32)(Player_X) / 64;
                Int32 Map_Y = (Int32)(Player_Y) / 64;
                

                // Player Collisions with the Surrundings
                if (Player_Death_Anim == -1) {
                    // Player Collision LeftRightEnemy
                    if (Get_A_Block((Int32)(Player_X + (Player_Direction_X * 5)) / 64, (Int32)(Player_Y - 48) / 64, 2) == 240) {
                        // Layer 2 is probed 5 pixels ahead in the facing direction and 48 pixels
                        // above the feet. The check repeats every frame of contact, so standing in
                        // a 240 tile costs 15 health per frame.
                        Player_Health -= 15;
                        Rumble_Player_Hurt();
                    }
                    // A 241 tile is probed slightly lower, 32 pixels above the feet; both probes
                    // can hit in one frame for 30 damage.
                    if (Get_A_Block((Int32)(Player_X + (Player_Direction_X * 4)) / 64, (Int32)(Player_Y - 32) / 64, 2) == 241) {
                        Player_Health -= 15;
                        Rumble_Player_Hurt();
                    }

                    // Setting Player_Death_Anim to 0 fails the -1 guard on later frames, so the
                    // death sound and this block run only once per death.
                    if (Player_Health <= 0) {
                        GameAudio.Play(Audio.PLAYER_DEATH);
                        Player_Death_Anim = 0;
                        Player_Health = -10f;
                    }
                }
                // Player Collision LEFT
                if (Player_Direction_X < 0 & Check_Map_Collision(Player_X - 30, Player_Y - 48) != 0) {
                    // Walls are probed 30 pixels out on the facing side only, at body height. A
                    // hit snaps X back to the position recorded at the end of the previous
                    // Update_Player call.
                    Player_X = Player_Previous_X;
                    Player_Velocity.X = 0;
                }
                // Player Collision Right
                if (Player_Direction_X > 0 & Check_Map_Collision(Player_X + 30, Player_Y - 48) != 0) {
                    Player_X = Player_Previous_X;
                    Player_Velocity.X = 0;
                }

                // Player Trigger Save Point
                Block_Value = Get_A_Block((Int32)(Player_X / 64), (Int32)(Player_Y - 32) / 64, 1);
                // Block_Value is layer 1 at the player's column, 32 pixels above the feet. It is
                // reused by the end-of-level test below.
                if (Block_Value == 242) { 
                    // Sound and rumble play only while the switch value here is nonzero. Clearing
                    // it to 0 keeps them from repeating on later frames at the same point.
                    if (GetBlock_Sw(Player_X, Player_Y - 32) != 0) {
                        GameAudio.Play(Audio.GAME_COLLECT_1);
                        Rumble_Player_CheckPoint();
                    }
                    SetBlock_Sw(Player_X, Player_Y - 32, 0);
                    // The respawn point is refreshed on every frame the player stands on the save
                    // tile, not only the first.
                    Player_Respawn_X = Player_X;
                    Player_Respawn_Y = Player_Y;
                }

                if (Player_EndOfLevel_Anim == -1) {
                    // These layer 1 values finish the level only while G_BOSS_ActiveBossCounter is
                    // 0; with a boss still active, standing on them does nothing.
                    if (Block_Value == 224 | Block_Value == 225 | Block_Value == 240 | Block_Value == 241) {
                        if (G_BOSS_ActiveBossCounter == 0) {
                            Player_EndOfLevel_Anim = 0;
                            Rumble_Player_CheckPoint();
                        }
                    }
                } else {
                    // Starting from 0, particles spawn at counts 10, 20, 30 and 40, and the count
                    // of 41 ends it, so the sequence lasts 41 frames with four particles.
                    Player_EndOfLevel_Anim++;
                    if (Player_EndOfLevel_Anim % 10 == 0) {
                        // The particle lands within -32 to +31 pixels of the player horizontally
                        // and 64 to 95 pixels above the feet.
                        Create_A_Particle_XP(Class_Particles.PARTICLE_20XP, new Vector2(Player_X + (G_Random.Next(64) - 32), Player_Y - 64 - G_Random.Next(32)));
                    }
                    if (Player_EndOfLevel_Anim > 40) {
                        Player_EndOfLevel_Anim = -1;
                        // The jetpack sound is paused before the state changes, so it does not
                        // carry into the bonus screen.
                        GameAudio.JetPack_PlayPause(false);
                        Game_State = GAME_STATE_GAME_ENDOFLEVEL_BONUS;
                    }
                }
                
                // Player Collision Ceiling
                if (Player_Y < Player_Previous_Y  & (Check_Map_Collision(Player_X - 4, Player_Y - 96) != 0 | Check_Map_Collision(Player_X + 4, Player_Y - 96) != 0)) {
                    // The ceiling is tested only while moving up, with two probes 4 pixels either
                    // side of centre at 96 pixels above the feet. A hit restores the previous Y
                    // and cancels upward speed.
                    Player_Y = Player_Previous_Y;
                    if (Player_Velocity.Y < 0) Player_Velocity.Y = 0;
                    // If the restored position is still embedded at foot level, the player is
                    // moved 1 pixel lower than the previous Y.
                    if (Check_Map_Collision(Player_X, Player_Y - 2) != 0) {
                        Player_Y = Player_Previous_Y + 1;
                    }
                }

                // Check PickUp Collision
                P = Check_PickUp_Collision(Player_X, Player_Y - 48);
                // Pickups are probed at two heights, 48 and 16 pixels above Player_Y.
                H = Check_PickUp_Collision(Player_X, Player_Y - 16);
                // Update Player Previous Cords
                Player_Previous_X = Player_X;
                // This must stay the last step. Both wall reverts and the ceiling revert on the
                // next call restore these values.
                Player_Previous_Y = Player_Y;
                

            }
        }

        /// <summary>
        /// While the countdown is above zero, each call decrements it and sends the stored motor
        /// strengths. Once it reaches zero, every call sends zero vibration through Rumble_Stop. A
        /// countdown of 28 therefore vibrates for 28 calls.
        /// </summary>
        private void Update_Rumble() {
            if (G_Rumble_FrameCountDown > 0) {
                G_Rumble_FrameCountDown--;
                // Both strengths are multiplied by G_Rumble_PowerOnOff before being sent to the
                // controller at Player_Controller_Index.
                GamePad.SetVibration(Player_Controller_Index, G_Rumble_Low_Freq_Value * G_Rumble_PowerOnOff, G_Rumble_High_Freq_Value * G_Rumble_PowerOnOff);
            } else {
                Rumble_Stop();
            }
        }

        /// <summary>
        /// Unlike the other helpers, the caller chooses both motor strengths. Each helper
        /// overwrites any pattern still running, so the most recent call wins.
        /// </summary>
        private void Rumble_Player_Dieing(float Low, float High) {
            G_Rumble_FrameCountDown = 5;
            G_Rumble_Low_Freq_Value = Low;
            G_Rumble_High_Freq_Value = High;
        }

        private void Rumble_Player_CheckPoint() {
            G_Rumble_FrameCountDown = 28;
            G_Rumble_Low_Freq_Value = 0.2f;
            G_Rumble_High_Freq_Value = 1f;
        }

        private void Rumble_Menu_Options() {
            G_Rumble_FrameCountDown = 3;
            G_Rumble_Low_Freq_Value = 0.4f;
            G_Rumble_High_Freq_Value = 0.5f;
        }

        /// <summary>
        /// If Update_Rumble runs once per frame, this two-frame pulse ends before the next rifle
        /// shot, which comes four frames later.
        /// </summary>
        private void Rumble_Shoot_Rifle() {
            G_Rumble_FrameCountDown = 2;
            G_Rumble_Low_Freq_Value = 0.47f;
            G_Rumble_High_Freq_Value = 0.67f;
        }
        private void Rumble_Player_Hurt() {
            G_Rumble_FrameCountDown = 3;
            G_Rumble_Low_Freq_Value = 0.693f;
            G_Rumble_High_Freq_Value = 0.393f;
        }
        /// <summary>
        /// The jetpack code calls this only on the frames that also spawn a jetpack particle, so it
        /// gives short pulses at random intervals.
        /// </summary>
        private void Rumble_Jetpack() {
            G_Rumble_FrameCountDown = 5;
            G_Rumble_Low_Freq_Value = 0.12f;
            G_Rumble_High_Freq_Value = 0.12f;
        }

        /// <summary>
        /// Zeroes the stored pattern and stops both motors at once rather than waiting for the next
        /// Update_Rumble call.
        /// </summary>
        private void Rumble_Stop() {
            G_Rumble_FrameCountDown = 0;
            G_Rumble_Low_Freq_Value = 0f;
            G_Rumble_High_Freq_Value = 0f;
            GamePad.SetVibration(Player_Controller_Index, 0f, 0f);
        }

        private void Player_Weapon_Primary_Rifle_Shoot() {
            // Empty or negative ammo is clamped to 0 and nothing fires.
            if (Player_Weapon_Ammo_Rifle <= 0) {
                Player_Weapon_Ammo_Rifle = 0;
                return;
            }
            // Holding the trigger fires only on frames where G_Frame_Counter is a multiple of 4.
            // Over 60 frames that is 15 shots and 15 rounds of ammo. This weapon adds no heat.
            if (G_Frame_Counter % 4 == 0) {
                Rumble_Shoot_Rifle();
                GameAudio.Play(Audio.WEAPON_RIFLE);
                Player_Weapon_Ammo_Rifle--;
                Create_A_Particle_Bullet_Player();
            }

        }

        /// <summary>
        /// Update_Inputs sets Player_Gun_Angle to 0, -0.5 or +0.5 before this runs. Subtracting 0.1
        /// gives -0.1 or -0.6, which pass the test below, or 0.4 when aimed down, which does not.
        /// Aiming down therefore disables the saw. A new Random is made on each call, hiding the
        /// G_Random field.
        /// </summary>
        private void Player_Weapon_Primary_CircularSaw_Spinning() {
            Random G_Random = new Random();
            Player_Gun_Angle = Player_Gun_Angle - 0.1f;
            if (Player_Gun_Angle < 0) {
                Player_Gun_Angle = 0f;
                // Next(1000) at 900 or above is a 10% chance per frame of a smoke puff.
                if (G_Random.Next(1000) >= 900) {
                    Create_A_Particle_GunSmoke_1(new Vector2(Player_X, Player_Y ), Player_Direction_X);
                }
                if (G_Frame_Counter % 5 == 0) {
                    Create_A_Particle_Circular_Saw_ContactPoint();
                    // Heat rises 0.05 every fifth frame, so starting cold it takes 20 steps, or
                    // 100 frames of holding, to reach 1.
                    Player_Weapon_Heat += 0.05f;
                }
            }
        }

        private void Player_Weapon_Primary_FlameThrower_Shoot() {
            Random G_Random = new Random();
            Player_Gun_Angle = Player_Gun_Angle - 0.1f;
            if (Player_Gun_Angle < 0) {
                Player_Gun_Angle = 0f;
                // Like the saw, this does nothing when aimed down. Each frame has a 20% chance of
                // emitting two flame particles 36 and 38 pixels ahead of the player.
                if(G_Random.Next(1000) >= 800) {
                    Create_A_Particle_FlamerThrower_1(new Vector2(Player_X + (Player_Direction_X * 36), Player_Y - 56), Player_Direction_X);
                    Create_A_Particle_FlamerThrower_1(new Vector2(Player_X + (Player_Direction_X * 38), Player_Y - 55), Player_Direction_X);
                }
                if (G_Frame_Counter % 5 == 0) {
                    Player_Weapon_Heat += 0.05f;
                }
            }
        }

        private void Player_Weapon_Primary_ChainSaw_Rotating() {
            Random G_Random = new Random();
            // Smoke comes from 3 pixels behind the facing direction and is emitted whatever the
            // aim, unlike the contact sparks and heat below.
            if (G_Random.Next(1000) >= 900) {
                Create_A_Particle_GunSmoke_1(new Vector2(Player_X + (Player_Direction_X * -3), Player_Y - 43), Player_Direction_X);
            }

            Player_Gun_Angle = Player_Gun_Angle - 0.1f;
            // The same angle test as the saw applies, so aiming down stops contact sparks and
            // heating.
            if (Player_Gun_Angle < 0) {
                Player_Gun_Angle = 0f;
                if (G_Frame_Counter % 5 == 0) {
                    Create_A_Particle_Circular_Saw_ContactPoint();
                    Player_Weapon_Heat += 0.05f;
                }
            }
        }
        private void Player_Weapon_Primary_GrenadeLauncher_Shoot() {
            // The smaller 0.05 step still leaves 0.45 when aimed down. Shots come only when
            // G_Frame_Counter is a multiple of 60, so the first shot can land up to 59 frames
            // after the trigger is pressed.
            Player_Gun_Angle = Player_Gun_Angle - 0.05f;
            // Unless aimed down, the grenade launcher aims up at -0.5 and fires once every 60
            // frames. Each shot adds 0.33 heat, so the fourth shot overheats it.
            if (Player_Gun_Angle < 0f) {
                Player_Gun_Angle = -0.5f;
                if (G_Frame_Counter % 60 == 0) {
                    Create_A_Particle_GrenadeLauncher_Bullet();
                    Player_Weapon_Heat += 0.33f;
                }
            }
        }

        /// <summary>
        /// Layer 1 occupies bits 0-7, layer 0 bits 8-15, layer 2 bits 16-23 and layer 3 bits 24 and
        /// up. Each write reads the whole tile, clears one layer's bits and ORs in Value.
        /// </summary>
        private void Set_A_Block(Int32 Block_x,Int32 Block_y, Int32 Layer, Int32 Value) {
            Int64 L = Map_Data[Block_x,Block_y];
            if (Layer == 0) {
                // This clears only the layer 0 byte (bits 8-15). Value is not masked, so anything
                // above 255 spills into the next byte.
                L = L & ~0x0000FF00L;
                L = L | (Value << 8);
            }
            if (Layer == 1) {
                // Only the layer 1 byte (bits 0-7) is cleared.
                L = L & ~0x000000FFL;
                L = L | (Value);
            }
            if (Layer == 2) {
                // Only the layer 2 byte (bits 16-23) is cleared, so layer 3 is kept.
                L = L & ~0x00FF0000L;
                L = L | (Value << (8 * 2));
            }
            if (Layer == 3) {
                // 16777215 is 2^24 - 1. This keeps layers 1, 0 and 2 and clears everything from
                // bit 24 upward before layer 3 is written.
                L = L & 16777215;
                L = L | (Value << (8 * 3));
            }
            // A Layer outside 0 to 3 matches no branch and writes the tile back unchanged.
            Map_Data[Block_x, Block_y] = L;
        }

        /// <summary>
        /// Shifts the chosen layer down to the low byte and masks it. E.g. a tile holding 242 in
        /// layer 1, 10 in layer 0 and 240 in layer 2 is 15731442; layer 2 gives 15731442 &gt;&gt;
        /// 16 = 240.
        /// </summary>
        private Int32 Get_A_Block(Int32 Block_x, Int32 Block_y, Int32 Layer) {
            Int64 L = Map_Data[Block_x, Block_y];
            if (Layer == 0) { L = (L >> 8); }
            if (Layer == 2) { L = (L >> 8 * 2); }
            if (Layer == 3) { L = (L >> 8 * 3); }
            // Layer 1 needs no shift. Any layer number other than 0, 2 or 3 also falls through to
            // this mask and reads layer 1.
            return (Int32)(L & 255);
        }

        private void Update_Inputs() {
            // This local Random hides the G_Random field and is what the jetpack particle roll
            // below uses.
            Random G_Random = new Random();
            // The old state is saved before the new one is read. The ] and F1 checks compare the
            // two to act only on the frame a key goes down.
            Keys_Previous = Keys_Current;
            Keys_Current = Keyboard.GetState();
            Vector2 xy = new Vector2(0, 0);
            Int32 SetValue = 0;//0 = Activate / 1 = Deactivate
            
            Gamepad_Previous = Gamepad_Current;
            Gamepad_Current = GamePad.GetState(Player_Controller_Index);

            // Check Joystick/KeyboardKey: "BACK" Button
            if (Keys_Current.IsKeyDown(Keys.Escape)) { Exit(); }

            // Each press of ] steps Editor_LevelNumber through 0 to 10, wrapping from 10 back to
            // 0.
            if (Keys_Current.IsKeyDown(Keys.OemCloseBrackets) & Keys_Previous.IsKeyUp(Keys.OemCloseBrackets)) {
                Editor_LevelNumber++;
                if (Editor_LevelNumber > 10) Editor_LevelNumber = 0;
            }

            // The angle is rebuilt every frame from neutral. Stick readings inside ±0.15 are
            // ignored.
            Player_Gun_Angle = 0f;
            if(Check_Input_Pressed_Joypad_or_Keyboard(Buttons.DPadUp, Keys.W) | Gamepad_Current.ThumbSticks.Left.Y > 0.15f) {
                Player_Gun_Angle = -0.5f;
            }
            // Down is tested after up, so holding both leaves +0.5.
            if(Check_Input_Pressed_Joypad_or_Keyboard(Buttons.DPadDown, Keys.S) | Gamepad_Current.ThumbSticks.Left.Y < -0.15f) {
                Player_Gun_Angle = +0.5f;
            }

            // Player Collision Below On Any Ground
            Int32 P = Check_Map_Collision(Player_X, Player_Y - 2) + Check_Map_Collision(Player_X, Player_Y + 0) + Check_Map_Collision(Player_X, Player_Y + 1);
            // Nine probes cover three columns (-8, 0 and +8 pixels) at 2 above, level with and 1
            // below the feet. P is their summed result.
            P += Check_Map_Collision(Player_X - 8, Player_Y - 2) + Check_Map_Collision(Player_X - 8, Player_Y + 0) + Check_Map_Collision(Player_X - 8, Player_Y + 1);
            P += Check_Map_Collision(Player_X + 8, Player_Y - 2) + Check_Map_Collision(Player_X + 8, Player_Y + 0) + Check_Map_Collision(Player_X + 8, Player_Y + 1);
            // Player_OnGround stores the raw sum. Walking footsteps and jetpack refuelling treat
            // any nonzero value as standing.
            Player_OnGround = P;

            // Apply Gravity
            if (Game_State < GAME_STATE_EDITOR) {
                // Gravity adds G_Gravity_Value each frame only while not jumping and with no
                // ground probe hit. The speed is capped at 12 further down.
                if (Player_Jump_Counter <= 0f & P == 0) {
                    Player_Velocity.Y += G_Gravity_Value;
                }
            }

            // Activate Switch
            if (Check_Input_Clicked_Joypad_or_Keyboard(Buttons.B, Keys.B)) {
                // The switch type is read 40 pixels above the feet, but the tile rewrites below
                // target 24 pixels above. Block_Value is read once, so flipping 244 to 245 in the
                // first branch does not also fire the 245 branch in the same press.
                Int32 Block_Value = Check_Map_Value_Layer_1((Int32)Player_X, (Int32)(Player_Y - 40));

                // Change Path Type
                if (Block_Value == 244) {
                    //Remove From GetValue
                    xy = GetBlock_SxSy(Player_X, Player_Y - 24);
                    // Turning a 244 tile writes 0 into the switch value it links to. xy holds tile
                    // coordinates, so multiplying by 64 gives the pixel position SetBlock_Sw
                    // takes.
                    SetValue = 0;
                    SetBlock_Sw(xy.X * 64, xy.Y * 64, SetValue);
                    //Change Block Type
                    Set_A_Block((Int32)Player_X / 64, (Int32)(Player_Y - 24) / 64, 1, 245);
                    //Add Back with GetValue
                    SetBlock_SxSy((Int32)Player_X, (Int32)Player_Y - 24, xy);
                    Create_A_Particle_Switch_1(new Vector2(Player_X, Player_Y - 32));
                } if (Block_Value == 245) {
                    //Remove From GetValue
                    xy = GetBlock_SxSy(Player_X, Player_Y - 24);
                    // Turning a 245 tile writes 1 into the linked value and turns the tile back to
                    // 244.
                    SetValue = 1;
                    SetBlock_Sw(xy.X * 64, xy.Y * 64, SetValue);
                    //Change Block Type
                    Set_A_Block((Int32)Player_X / 64, (Int32)(Player_Y - 24) / 64, 1, 244);
                    //Add Back with GetValue
                    SetBlock_SxSy((Int32)Player_X, (Int32)Player_Y - 24, xy);
                    Create_A_Particle_Switch_1(new Vector2(Player_X, Player_Y - 32));
                }
                
                // Puch Blocks Path Down Up
                if (Block_Value == 246) {
                    // Tiles 246 and 247 only swap with each other, with a particle; they touch no
                    // linked value and play no sound.
                    Set_A_Block((Int32)Player_X / 64, (Int32)(Player_Y - 24) / 64, 1, 247);
                    Create_A_Particle_Switch_1(new Vector2(Player_X, Player_Y - 32));
                }
                if (Block_Value == 247) {
                    Set_A_Block((Int32)Player_X / 64, (Int32)(Player_Y - 24) / 64, 1, 246);
                    Create_A_Particle_Switch_1(new Vector2(Player_X, Player_Y - 32));
                }
                // Better For Down Up Path
                if (Block_Value == 253) {
                    //Remove From GetValue
                    xy = GetBlock_SxSy(Player_X, Player_Y - 24);
                    SetValue = GetBlock_Sw(xy.X * 64, xy.Y * 64);
                    SetValue--;
                    // The linked value steps down by one per press but stops at 0; e.g. 3 becomes
                    // 2 and 0 stays 0.
                    if (SetValue < 0) SetValue = 0;
                    SetBlock_Sw(xy.X * 64, xy.Y * 64, SetValue);
                    //Change Block Type  
                    Set_A_Block((Int32)Player_X / 64, (Int32)(Player_Y - 24) / 64, 1, 254);
                    //Add Back with GetValue
                    SetBlock_SxSy((Int32)Player_X, (Int32)Player_Y - 24, xy);
                    GameAudio.Play(Audio.GAME_SWITCH_1);
                    Create_A_Particle_Switch_1(new Vector2(Player_X, Player_Y - 32));
                }
                if (Block_Value == 254) {
                    //Remove From GetValue
                    xy = GetBlock_SxSy(Player_X, Player_Y - 24);
                    SetValue = GetBlock_Sw(xy.X * 64, xy.Y * 64);
                    SetValue++;
                    // The linked value steps up by one per press, capped at 8; e.g. 8 stays 8. The
                    // two directions play different switch sounds.
                    if (SetValue > 8) SetValue = 8;
                    SetBlock_Sw(xy.X * 64, xy.Y * 64, SetValue);
                    //Change Block Type  
                    Set_A_Block((Int32)Player_X / 64, (Int32)(Player_Y - 24) / 64, 1, 253);
                    //Add Back with GetValue
                    SetBlock_SxSy((Int32)Player_X, (Int32)Player_Y - 24, xy);
                    GameAudio.Play(Audio.GAME_SWITCH_2);
                    Create_A_Particle_Switch_1(new Vector2(Player_X, Player_Y - 32));
                }
            }

            // Check Player Shoot Input
            if (Player_Death_Anim == -1) {
                // Weapons fire only while alive and while heat is below 1. Once heat hits 1, the
                // trigger must be released to cool down.
                if (Check_Input_Pressed_Joypad_or_Keyboard(Buttons.RightTrigger, Keys.Space)) {
                    if (Player_Weapon_Heat < 1f) {
                        // The Player_Weapon_Primary values map to weapons here: 1 rifle, 2
                        // chainsaw, 3 grenade launcher, 4 flamethrower.
                        if (Player_Weapon_Primary == 1) Player_Weapon_Primary_Rifle_Shoot();            // Rifle
                        if (Player_Weapon_Primary == 4) Player_Weapon_Primary_FlameThrower_Shoot();     // Flame
                        if (Player_Weapon_Primary == 2) Player_Weapon_Primary_ChainSaw_Rotating();      // Chainsaw
                        if (Player_Weapon_Primary == 3) Player_Weapon_Primary_GrenadeLauncher_Shoot();  // GrenadeLauncher
                        // Heat is capped at 1, so the 0.33 grenade step or the 0.05 steps never
                        // leave it higher.
                        if (Player_Weapon_Heat > 1f) Player_Weapon_Heat = 1;
                    }
                } else {
                    // Heat cools 0.05 per frame while the trigger is released, so a full bar
                    // clears in 20 frames.
                    Player_Weapon_Heat -= 0.05f;
                    if (Player_Weapon_Heat < 0f) Player_Weapon_Heat = 0;
                }
            }

            // MOVE LEFT - RIGHT WITH KEYBOARD And JOYSTICK
            Player_Accel = new Vector2(0, 0);
            // Without input the X speed is halved twice per frame, here and again after moving. An
            // 8 pixel speed drops to 2, then 0.5 on the next frame.
            Player_DeAccel = new Vector2(0.5f, 0.5f);
            Int32 KeyboardActiveLeftorRight = 0; // 0 Neither Right Or Left pressed  // 1 =Either Right or Left pressed

            if (Player_Death_Anim == -1) {
                // Check Right Key/Joystick/Gamepad
                if (Keys_Current.IsKeyDown(Keys.Right) | Keys_Current.IsKeyDown(Keys.D) | Gamepad_Current.DPad.Right == ButtonState.Pressed | Gamepad_Current.ThumbSticks.Left.X > 0.15f) {
                    // Right is tested first and blocks the left test, so holding both moves right.
                    KeyboardActiveLeftorRight = 1;
                    Player_Direction_X = 1;
                    Player_Accel.X = 1;
                    Update_Player_Walk_Anim();
                }
                // CHECK LEFT KEYBOARD KEY/JOYSTICK/GAMEPAD
                if (KeyboardActiveLeftorRight == 0) {
                    if (Keys_Current.IsKeyDown(Keys.Left) | Keys_Current.IsKeyDown(Keys.A) | Gamepad_Current.DPad.Left == ButtonState.Pressed | Gamepad_Current.ThumbSticks.Left.X < -0.15f) {
                        KeyboardActiveLeftorRight = 1;
                        Player_Direction_X = -1;
                        Player_Accel.X = -1;
                        Update_Player_Walk_Anim();
                    }
                }
                // LEFT RIGHGT MOVE VELOCITY AND/OR DEVELOCITY
                if (KeyboardActiveLeftorRight > 0) {
                    // Acceleration adds 1 per frame, reaching the ±8 cap after eight frames of
                    // holding.
                    Player_Velocity.X += Player_Accel.X;
                } else {
                    Player_Velocity.X *= Player_DeAccel.X;
                }
                // Maximum Velocity Left / Right
                if (Player_Velocity.X < -8) Player_Velocity.X = -8;
                if (Player_Velocity.X > 8) Player_Velocity.X = 8;
            }

            // Maximum Up / Down
            if (Player_Velocity.Y < -12) Player_Velocity.Y = -12;
            // The vertical cap of ±12 applies even during the death animation.
            if (Player_Velocity.Y > 12) Player_Velocity.Y = 12;

            // Check Collision

            Player_X = Player_X + Player_Velocity.X;

            // Horizontal movement always applies, while vertical movement is applied only outside
            // the editor states.
            if (Game_State < GAME_STATE_EDITOR) {
                Player_Y = Player_Y + Player_Velocity.Y;
            }

            if (KeyboardActiveLeftorRight == 0) {
                Player_Velocity.X *= Player_DeAccel.X;
            }

            // Only the left edge and, further down, the top edge are clamped.
            if (Player_X < 0) Player_X = 0;

            // Using JetPack
            GameAudio.G_JetPack_Shouldbe_OnOff = false;
            // Jetpack flags are cleared every frame and set again only while thrusting.
            Player_UsingJetpack = 0;
            if (Player_Death_Anim == -1) {
                if (Player_Fuel > 0 & (Keys_Current.IsKeyDown(Keys.Up) | Gamepad_Current.Buttons.A == ButtonState.Pressed)) {
                    // Fuel is spent first. If that takes it to 0 or below, this frame gives no
                    // lift.
                    Player_Fuel -= Player_Fuel_Decrease;
                    if (Player_Fuel > 0) {
                        Player_UsingJetpack = 1;
                        GameAudio.G_JetPack_Shouldbe_OnOff = true;
                        // Thrust lifts the player by G_Gravity_Value truncated to whole pixels and
                        // sets a steady upward speed of 4.
                        Player_Y -= (Int32)G_Gravity_Value;
                        Player_Velocity.Y = -4;
                        if (G_Random.Next(1000) >= 900) {
                            Create_A_Particle_JetPack_1();
                            Rumble_Jetpack();
                        }
                    }
                } else {
                    // Refuelling happens only on the ground and only while fuel is below 0.25, at
                    // 0.008 per frame. From empty it takes 32 frames to pass 0.25, and then
                    // refuelling stops.
                    if (Player_Fuel < 0.25f & Player_OnGround != 0) {
                        Player_Fuel += 0.008f;
                        if (Player_Fuel > 1) Player_Fuel = 1;
                    }
                }
            }

            if (Player_Y < 0) Player_Y = 0;

            // Player Collision RightLeft
            Int32 v = Check_Map_Collision(Player_X + (Player_Direction_X * 5), Player_Y - 4) + Check_Map_Collision(Player_X + (Player_Direction_X * 5), Player_Y - 5) + Check_Map_Collision(Player_X + (Player_Direction_X * 5), Player_Y - 6);
            
            // Player Collision Ceiling
            float HalfWidth = 8;
            // Eight probes at ±8 and ±4 pixels, 2 and 4 pixels above the feet, detect the player
            // sunk into the ground.
            Int32 V = Check_Map_Collision(Player_X + HalfWidth, Player_Y - 2) + Check_Map_Collision(Player_X - HalfWidth, Player_Y - 2) + Check_Map_Collision(Player_X + HalfWidth, Player_Y - 4) + Check_Map_Collision(Player_X - HalfWidth, Player_Y - 4);
            V += Check_Map_Collision(Player_X + (HalfWidth / 2), Player_Y - 2) + Check_Map_Collision(Player_X - (HalfWidth / 2), Player_Y - 2) + Check_Map_Collision(Player_X + (HalfWidth / 2), Player_Y - 4) + Check_Map_Collision(Player_X - (HalfWidth / 2), Player_Y - 4);
            // A hit lifts the player 1 pixel and cancels any downward speed. The loop then
            // re-probes up to five more times, lifting 1 pixel per hit, so at most 6 pixels per
            // frame.
            if (V != 0 & Game_State != GAME_STATE_EDITOR) {
                Player_Y--;
                if (Player_Velocity.Y >= 0) Player_Velocity.Y = 0;
                if (Player_Accel.Y >= 0) Player_Accel.Y = 0;
                for (int i = 0; i < 5; i++) {
                    V = Check_Map_Collision(Player_X + HalfWidth, Player_Y - 2) + Check_Map_Collision(Player_X - HalfWidth, Player_Y - 2) + Check_Map_Collision(Player_X + HalfWidth, Player_Y - 4) + Check_Map_Collision(Player_X - HalfWidth, Player_Y - 4);
                    V += Check_Map_Collision(Player_X + (HalfWidth / 2), Player_Y - 2) + Check_Map_Collision(Player_X - (HalfWidth / 2), Player_Y - 2) + Check_Map_Collision(Player_X + (HalfWidth / 2), Player_Y - 4) + Check_Map_Collision(Player_X - (HalfWidth / 2), Player_Y - 4);
                    if (V != 0) {
                        // Move Up
                        Player_Y--;
                    }
                }
            }

            // F1 toggles between the editor and the running game. Returning here skips both editor
            // input and the pause check for this frame.
            if (Keys_Current.IsKeyDown(Keys.F1) & Keys_Previous.IsKeyUp(Keys.F1)) {
                if (Game_State >= GAME_STATE_EDITOR) {
                    Game_State = GAME_STATE_GAME_RUNNING;
                    return;
                } else {
                    Game_State = GAME_STATE_EDITOR;
                    // Entering the editor also clears any death animation in progress.
                    Player_Death_Anim = -1;
                    return;
                }
            }

            if (Game_State >= GAME_STATE_EDITOR) {
                Update_Editor_Input();
            } else {
                // Pause reacts to P or Start being held, not to a fresh press, and records running
                // as the state to return to.
                if (Keys_Current.IsKeyDown(Keys.P) | Gamepad_Current.IsButtonDown(Buttons.Start)) {
                    Game_State = GAME_STATE_GAME_PAUSED;
                    Game_State_Previous = GAME_STATE_GAME_RUNNING;
                }
            }
        }

        /// <summary>
        /// The walk frame advances by Player_Anim_Walk_Speed and wraps by subtracting
        /// MAX_PLAYER_ANIM_WALK_FRAME. A footstep plays on each call where frame / 4 truncates to 2
        /// while grounded; with a speed of 1, frames 8 up to 12 all trigger it.
        /// </summary>
        private void Update_Player_Walk_Anim() {
            Player_Anim_Walk_Frame += Player_Anim_Walk_Speed;
            if (Player_Anim_Walk_Frame > MAX_PLAYER_ANIM_WALK_FRAME) Player_Anim_Walk_Frame -= MAX_PLAYER_ANIM_WALK_FRAME;
            Int32 I = (Int32)(Player_Anim_Walk_Frame / 4);
            if (I == 2 & Player_OnGround != 0) {
                GameAudio.Play(Audio.PLAYER_FOOTSTEPS);
            }
        }

/// <summary>
/// This is called when the game should draw itself.
/// </summary>
/// <param name="gameTime">Provides a snapshot of timing values.</param>
protected override void Draw(GameTime gameTime) {
    // Each state draws its own screen after a black clear. Editor states have no case and are
    // handled after the switch.
    GraphicsDevice.Clear(Color.Black);
	
    switch (Game_State) {
        case GAME_STATE_SPLASH_SCREEN:
            Draw_GAME_STATE_SPLASH_SCREEN();
            break;
        
        case GAME_STATE_MENU_MAIN:
            Draw_GAME_STATE_MENU_MAIN();
            break;
        
        case GAME_STATE_MENU_CONTROLS:
            Draw_GAME_STATE_MENU_CONTROLS();
            break;

        case GAME_STATE_MENU_CREDITS:
            Draw_GAME_STATE_MENU_CREDITS();
            break;

        case GAME_STATE_MENU_USERSETUP:
            Draw_GAME_STATE_MENU_USERSETUP();
            break;

        case GAME_STATE_GAME_INIT_AFTER_MAINMENU:
            Draw_GAME_STATE_INIT_AFTER_MAINMENU();
            break;
        
        case GAME_STATE_GAME_INTRO:
            Draw_GAME_STATE_GAME_INTRO();
            break;
        
        case GAME_STATE_GAME_RUNNING:
            Draw_Game_Running();
            break;
        
        case GAME_STATE_GAME_PAUSED:
            // The game scene is drawn first so the pause, death and game-over overlays appear on
            // top of the frozen level.
            Draw_Game_Running();
            Draw_GAME_STATE_GAME_PAUSED();
            break;

        case GAME_STATE_PAUSED_CONTROLS:
            // The controls screen opened from pause reuses the main menu's controls drawing,
            // without the game scene behind it.
            Draw_GAME_STATE_MENU_CONTROLS();
            break;

        case GAME_STATE_GAME_PLAYER_DIED:
            Draw_Game_Running();
            Draw_GAME_STATE_GAME_PLAYER_DIED();
            break;
        
        case GAME_STATE_GAME_OVER:
            Draw_Game_Running();
            Draw_GAME_STATE_GAME_OVER();
            break;
        
        case GAME_STATE_GAME_ENDOFLEVEL:
            Draw_GAME_STATE_GAME_ENDOFLEVEL();
            break;

        case GAME_STATE_GAME_ENDOFLEVEL_BONUS:
            Draw_GAME_STATE_GAME_ENDOFLEVEL_BONUS();
            break;

        case GAME_STATE_GAME_OUTRO:
            Draw_GAME_STATE_GAME_OUTRO();
            break;
        
        case GAME_STATE_GAME_COMPLETED:
            Draw_GAME_STATE_GAME_COMPLETED();
            break;

    }
    
    // Any state at or above GAME_STATE_EDITOR draws the level and then the editor interface over
    // it.
    if (Game_State >= GAME_STATE_EDITOR) {
        Draw_Game_Running();
        Draw_Editor();
    }

    // Storage data is drawn over every state except the splash screen.
    if (Game_State != GAME_STATE_SPLASH_SCREEN) {
        Draw_StorageData();
    }

	base.Draw(gameTime);
}

/// <summary>
/// Draw order sets layering: background, map layers 0 and 1, characters, particles, then map layer
/// 2 over them, and the HUD last on top.
/// </summary>
private void Draw_Game_Running() {
    Draw_Background();
    Draw_Map_Layer_0and1(1f);
    Draw_Characters();
    Draw_Particles();
    Draw_Map_Layer_2(1f);
    Draw_HUD();
}


    }//Main Class
}
