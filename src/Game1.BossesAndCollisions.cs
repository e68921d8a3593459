using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace Blaster
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    /// 
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        private void Update_Baddies_BOSS_Robot(int counter)
        {
            int Image = 23;
            
            // Set 2d position of baddie to a temp variable
            Vector2 RobotPosition = Baddie_Data[counter].Coords;
            int Face_Direction = Baddie_Data[counter].Face_Direction;
            float Anim_Speed = 0.5f;

            // Set walk animation
            if (Baddie_Data[counter].Face_Direction < 0) Baddie_Data[counter].Frame_Walk_Anim -= Anim_Speed;
            if (Baddie_Data[counter].Face_Direction > 0) Baddie_Data[counter].Frame_Walk_Anim += Anim_Speed;
            // The walk frame ramps toward 0 or 9 according to facing and holds there rather than
            // looping.
            if (Baddie_Data[counter].Frame_Walk_Anim <= 0) Baddie_Data[counter].Frame_Walk_Anim = 0;
            if (Baddie_Data[counter].Frame_Walk_Anim >= 9) Baddie_Data[counter].Frame_Walk_Anim = 9;

            // Detect if killed
            if (Baddie_Data[counter].Health < 0)
            {
                // Image 0 removes the robot on the same frame it dies. The XP drop fires once
                // because the baddie is no longer updated afterwards.
                Image = 0;
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
            }
            else
            {
                // If player is less than 90px above BOSS and less than 640px away
                Vector2 Distance_Between_2D = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);

                // Firing only happens within ±90px vertically and ±640px horizontally, and only
                // when facing the player. The comparison uses Coords minus the player's position,
                // so a positive X means the player is to the left.
                if (Distance_Between_2D.Y > -90f & Distance_Between_2D.Y < 90f & Distance_Between_2D.X > -640f & Distance_Between_2D.X < 640f)
                {

                    if ((Baddie_Data[counter].Face_Direction < 0 & Distance_Between_2D.X > 0) | (Baddie_Data[counter].Face_Direction > 0 & Distance_Between_2D.X < 0))
                    {
                        // This is about a 13% chance per frame to fire, and only 40% of shots play
                        // the sound.
                        if (G_Random.Next(1000) < 130)
                        {
                            if (G_Random.Next(1000) < 400) GameAudio.Play(Audio.WEAPON_RIFLE);
                            Create_A_Particle_Bullet_Baddie_1(Baddie_Data[counter].Coords + new Vector2(Face_Direction * 64, -85), new Vector2(Face_Direction * 10, 0.75f));
                        }
                    }
                }


            }
            // Check if player is touching boss
            Check_Player_Collision(Baddie_Data[counter].Coords + new Vector2(0, -64f), 70f, 3f);


            // Restore status
            Baddie_Data[counter].Image = Image;
            Baddie_Data[counter].Coords = RobotPosition;
            Baddie_Data[counter].Face_Direction = Face_Direction;
        }


        private void Update_Baddies_BOSS_Robot_Tracks(int counter)
        {
            // Set the boss flag
            G_BOSS_ActiveBossCounter = 1;


            // Set the baddie's image to the Robot Tracks BOSS
            Baddie_Data[counter].Image = 24;


            // Set 2d position of baddie to a temp variable
            Vector2 TracksPosition = Baddie_Data[counter].Coords;
            int Face_Direction = Baddie_Data[counter].Face_Direction;
            float Walk_Speed = 3f;
            float Anim_Speed = 0.4f;


            // Check if Tracks boss has its Robot part yet.  If not, create it.
            if (BOSS_RobotTracks_Flag == 0)
            {
                // The robot part is created once and its index remembered. Both values are reset
                // on death so a later tracks boss creates a new one.
                BOSS_RobotTracks_Flag = 1;
                BOSS_RobotTracks_RobotID = Create_A_Baddie(23, TracksPosition, 500f);
            }
            else
            {
                // Does the robot part need to die off?  If so, help it along...
                if (Baddie_Data[BOSS_RobotTracks_RobotID].Health <= 0)
                {
                    // This local speed is also used for the tracks' own movement below, so once
                    // the robot part is dead the tracks move at 9 per frame.
                    Walk_Speed *= 3f;
                }
            }


            // Set Walking animation speed (slower to look like really heavy tanks)
            Baddie_Data[counter].Frame_Walk_Anim += Anim_Speed;
            if (Baddie_Data[counter].Frame_Walk_Anim > 5) Baddie_Data[counter].Frame_Walk_Anim = 0;


            // Check for downward collision
            if (Check_Map_Collision((int)TracksPosition.X, (int)TracksPosition.Y) == 0)
            {
                // Not touching a ground block, gently drift downwards
                TracksPosition.Y = TracksPosition.Y + 4f;

            }
            else
            {
                // Done to adjust boss if its a tad bit in the ground
                if (Check_Map_Collision((int)TracksPosition.X, (int)TracksPosition.Y - 4) == 0)
                {
                    TracksPosition.Y = TracksPosition.Y - 4f;
                }
            }


            // Perform a forward collision check
            if (Check_Map_Collision((int)TracksPosition.X + (int)Face_Direction * 30, (int)TracksPosition.Y - 48) == 0)
            {
                // No forward collision found, keep heading in current direction
                TracksPosition.X = TracksPosition.X + (float)(Face_Direction * Walk_Speed);

            }
            else
            {
                // Forward collision found - reverse direction
                Face_Direction = Face_Direction * -1;
            }


            // Check if edge of boss baddie has no block, if so reverse direction.
            if (Check_Map_Collision((int)TracksPosition.X + Face_Direction * 5, (int)TracksPosition.Y + 15) == 0 &
                    Check_Map_Collision((int)TracksPosition.X + Face_Direction * 10, (int)TracksPosition.Y + 20) == 0 &
                    Check_Map_Collision((int)TracksPosition.X + Face_Direction * 15, (int)TracksPosition.Y + 25) == 0)
            {
                // Block check is empty for ground, reverse direction
                Face_Direction = Face_Direction * -1;
            }


            // If player is near the boss
            Vector2 Distance_Between_2D = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);


            if (Distance_Between_2D.Y > -48f & Distance_Between_2D.Y < 96f & Distance_Between_2D.X > -512f & Distance_Between_2D.X < 512f)
            {

                if ((Baddie_Data[counter].Face_Direction < 0 & Distance_Between_2D.X > 0) | (Baddie_Data[counter].Face_Direction > 0 & Distance_Between_2D.X < 0))
                {

                    // Good, player is in facing direction, skip reverse

                }
                else
                {
                    // Player is behind baddie, maybe reverse direction?
                    if (G_Random.Next(1000) < 20) Face_Direction *= -1;
                }

            }


            // Restore baddie 2d position and direction
            Baddie_Data[counter].Coords = TracksPosition;
            Baddie_Data[counter].Face_Direction = Face_Direction;


            // Apply the BOSS-RobotTracks baddie to have its position equal to the main body of the boss
            Baddie_Data[BOSS_RobotTracks_RobotID].Coords = TracksPosition + new Vector2(0, 0f);
            Baddie_Data[BOSS_RobotTracks_RobotID].Face_Direction = Face_Direction;


            // Check for player collisions:
            Check_Player_Collision(TracksPosition + new Vector2(0, 0), 64f, 4f);


            // If the robot part of the boss is still active, keep the tracks alive and invincible
            if (Baddie_Data[BOSS_RobotTracks_RobotID].Image > 0)
            {
                Baddie_Data[counter].Health = 300;
            }


            // Final check if dead
            if (Baddie_Data[counter].Health < 0)
            {
                Baddie_Data[counter].Image = 0;
                Create_A_Particle_Baddie_Split_1(counter);


                // Reset flag for next boss
                BOSS_RobotTracks_Flag = 0;
                BOSS_RobotTracks_RobotID = 0;


                // Disable boss name in top left
                G_BOSS_ActiveBossCounter = 0;
            }


        }


        private void Update_Baddies_Track_Robot_3(int counter)
        {
            // Load the image for the robot baddie from the sprite sheet 
            int Image = 13;
            
            // Set 2d position of baddie to a temp variable
            Vector2 TracksPosition = Baddie_Data[counter].Coords;
            int Face_Direction = Baddie_Data[counter].Face_Direction;
            float Walk_Speed = 0.75f;


            // Check for downward collision
            if (Check_Map_Collision((int)TracksPosition.X, (int)TracksPosition.Y) == 0)
            {
                // Not touching a ground block, gently drift downwards
                TracksPosition.Y = TracksPosition.Y + 4f;

            }
            else
            {
                // Done to adjust baddie if its a tad bit in the ground
                if (Check_Map_Collision((int)TracksPosition.X, (int)TracksPosition.Y - 4) == 0)
                {
                    TracksPosition.Y = TracksPosition.Y - 4f;
                }
            }


            // Perform a forward collision check
            if (Check_Map_Collision((int)TracksPosition.X + (int)Face_Direction * 30, (int)TracksPosition.Y - 48) == 0)
            {
                // No forward collision found, keep heading in current direction
                TracksPosition.X = TracksPosition.X + (float)(Face_Direction * Walk_Speed);

            }
            else
            {
                // Forward collision found - reverse direction
                Face_Direction = Face_Direction * -1;
            }


            // Check if edge of baddie has no block, if so reverse direction.
            if (Check_Map_Collision((int)TracksPosition.X + Face_Direction * 5, (int)TracksPosition.Y + 15) == 0 &
                    Check_Map_Collision((int)TracksPosition.X + Face_Direction * 10, (int)TracksPosition.Y + 20) == 0 &
                    Check_Map_Collision((int)TracksPosition.X + Face_Direction * 15, (int)TracksPosition.Y + 25) == 0)
            {
                // Block check is empty for ground, reverse direction
                Face_Direction = Face_Direction * -1;
            }



            Baddie_Data[counter].Frame_Walk_Anim += 0.5f;
            if (Baddie_Data[counter].Frame_Walk_Anim >= 7) Baddie_Data[counter].Frame_Walk_Anim = 0;


            // Detect if hit
            if (Baddie_Data[counter].Health < 0)
            {
                Image = 0;
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
            }


            // Check for player collisions:
            Check_Player_Collision(TracksPosition, 48f, 20f);

            // Restore 2d position and direction
            Baddie_Data[counter].Image = Image;
            Baddie_Data[counter].Coords = TracksPosition;
            Baddie_Data[counter].Face_Direction = Face_Direction;
        }


        private void Update_Baddies_BOSS_Alien_EyeCreature(int counter)
        {

            // Set the boss flag
            G_BOSS_ActiveBossCounter = 1;


            
            // Load the image for the boss from the sprite sheet 
            int Image = 20;
            Vector2 EyeBall_Pos = Baddie_Data[counter].Coords;
            int Face_Direction = Baddie_Data[counter].Face_Direction;
            float Walk_Speed = 1.2f;
            float Size_From_Head = 350;

            // Create six points of attack - little random eyes that pop up on the screen
            if (BOSS_EyeCreature_Flag == 0)
            {
                BOSS_EyeCreature_Flag = 1;

                // All six eyes are created once, guarded by the flag. The flag is cleared on death
                // so the next boss of this kind recreates them.
                BOSS_EyeCreature_EyeID_1 = Create_A_Baddie(21, EyeBall_Pos, Size_From_Head);
                BOSS_EyeCreature_EyeID_2 = Create_A_Baddie(21, EyeBall_Pos, Size_From_Head);
                BOSS_EyeCreature_EyeID_3 = Create_A_Baddie(21, EyeBall_Pos, Size_From_Head);
                BOSS_EyeCreature_EyeID_4 = Create_A_Baddie(21, EyeBall_Pos, Size_From_Head);
                BOSS_EyeCreature_EyeID_5 = Create_A_Baddie(21, EyeBall_Pos, Size_From_Head);
                BOSS_EyeCreature_EyeID_6 = Create_A_Baddie(21, EyeBall_Pos, Size_From_Head);
            }

            // Track towards player

            Vector2 Difference = new Vector2(Player_X, Player_Y) - EyeBall_Pos;
            // If the player is exactly at the boss position, Difference is zero and normalizing
            // gives NaN, which would then spread into Coords.
            Vector2 Unit = Vector2.Normalize(Difference);

            // X and Y are tested separately against the old position, so a blocked axis reverts
            // while the other axis can still slide along walls.
            Vector2 Old_EyeBall_Pos = EyeBall_Pos;

            EyeBall_Pos.X += Unit.X * Walk_Speed;
            EyeBall_Pos.X += (float)Math.Sin(MathHelper.ToRadians((G_Frame_Counter / 1)) + 90) * 1;
            // The collision circle is centred 128px above the coordinates, like the player
            // collision check.
            if (Check_Map_Collision_RadiusArea(EyeBall_Pos + new Vector2(0, -128), 128) != 0)
            {
                EyeBall_Pos.X = Old_EyeBall_Pos.X;
            }


            EyeBall_Pos.Y += Unit.Y * Walk_Speed;
            EyeBall_Pos.Y += (float)Math.Sin(MathHelper.ToRadians((G_Frame_Counter * 2))) * 1.75f;
            if (Check_Map_Collision_RadiusArea(EyeBall_Pos + new Vector2(0, -128), 128) != 0)
            {
                EyeBall_Pos.Y = Old_EyeBall_Pos.Y;
            }

            // Move the six points of the boss along with the head
            Baddie_Data[BOSS_EyeCreature_EyeID_1].Coords = EyeBall_Pos + new Vector2(-256, -320);
            Baddie_Data[BOSS_EyeCreature_EyeID_2].Coords = EyeBall_Pos + new Vector2(-320, -128);
            Baddie_Data[BOSS_EyeCreature_EyeID_3].Coords = EyeBall_Pos + new Vector2(-128, 64);
            Baddie_Data[BOSS_EyeCreature_EyeID_4].Coords = EyeBall_Pos + new Vector2(256, -256);
            Baddie_Data[BOSS_EyeCreature_EyeID_5].Coords = EyeBall_Pos + new Vector2(320, -128);
            Baddie_Data[BOSS_EyeCreature_EyeID_6].Coords = EyeBall_Pos + new Vector2(192, 64);



            // While any of the six points still lives, keep the boss's health pinned
            if (Baddie_Data[BOSS_EyeCreature_EyeID_1].Health > 0 | Baddie_Data[BOSS_EyeCreature_EyeID_2].Health > 0 | Baddie_Data[BOSS_EyeCreature_EyeID_3].Health > 0 | Baddie_Data[BOSS_EyeCreature_EyeID_4].Health > 0 | Baddie_Data[BOSS_EyeCreature_EyeID_5].Health > 0 | Baddie_Data[BOSS_EyeCreature_EyeID_6].Health > 0)
            {
                Baddie_Data[counter].Health = 300;
            }


            // Detect if hit
            if (Baddie_Data[counter].Health < 0)
            {
                Image = 0;
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_400XP, Baddie_Data[counter].Coords + new Vector2(50, -20));
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords + new Vector2(-50, -20));


                // Reset flag for next boss
                G_BOSS_ActiveBossCounter = 0;
                BOSS_EyeCreature_Flag = 0;

                // Delete the six points
                Baddie_Data[BOSS_EyeCreature_EyeID_1].Image = 0;
                Baddie_Data[BOSS_EyeCreature_EyeID_2].Image = 0;
                Baddie_Data[BOSS_EyeCreature_EyeID_3].Image = 0;
                Baddie_Data[BOSS_EyeCreature_EyeID_4].Image = 0;
                Baddie_Data[BOSS_EyeCreature_EyeID_5].Image = 0;
                Baddie_Data[BOSS_EyeCreature_EyeID_6].Image = 0;
            }


            Check_Player_Collision(EyeBall_Pos + new Vector2(0, -128), 128f, 2f);


            // Restore 2d position and direction
            Baddie_Data[counter].Image = Image;
            Baddie_Data[counter].Coords = EyeBall_Pos;
            Baddie_Data[counter].Face_Direction = Face_Direction;
        }


        private void Update_Baddies_BOSS_EyeBalls(int counter)
        {
            // Animate walking of baby alien eyeballs
            Baddie_Data[counter].Frame_Walk_Anim += 0.1f;
            if (Baddie_Data[counter].Frame_Walk_Anim > 10) Baddie_Data[counter].Frame_Walk_Anim = 0;



            // Detect if killed
            if (Baddie_Data[counter].Health < 0)
            {
                // On death the eye switches to image 22. That image is outside the bullet
                // collision set, and it no longer hurts the player.
                Baddie_Data[counter].Image = 22;
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_200XP, Baddie_Data[counter].Coords);
            }
            else
            {
                // Check if player is touching eye ball
                Check_Player_Collision(Baddie_Data[counter].Coords, 70f, 1f);
            }
        }


        private void Update_Baddies_BOSS_MouthBoss(int counter)
        {

            // Set the boss flag
            G_BOSS_ActiveBossCounter = 1;            

            // Load the image for the boss from the sprite sheet 
            int Image = 25;
            Vector2 AlienPos = Baddie_Data[counter].Coords;
            int Face_Direction = Baddie_Data[counter].Face_Direction;
            float Anim_Speed = 0.1f;

            // Two phases to this boss
            // Phase 1: Bite up and down
            // Phase 2: Bullet attack in all directions

            // Phase 1:
            if (BOSS_MouthBoss_StatusFlag <= 4)
            {
                if (BOSS_MouthBoss_Counter < 50)
                {
                    BOSS_MouthBoss_Counter++;

                    AlienPos.Y -= 3 * 2;
                    if (AlienPos.X - 100 > Player_X) AlienPos.X -= 6;
                    if (AlienPos.X + 100 < Player_X) AlienPos.X += 6;
                }
                else
                {
                    AlienPos.Y += 12 * 2;
                    if (AlienPos.X - 100 > Player_X) AlienPos.X -= 16;
                    if (AlienPos.X + 100 < Player_X) AlienPos.X += 16;

                    // Check if head has rammed back into map block and no longer allowed to move up & down
                    if (Check_Map_Collision((int)AlienPos.X, (int)AlienPos.Y - 48) != 0)
                    {
                        BOSS_MouthBoss_Counter = 0;
                        BOSS_MouthBoss_StatusFlag++;
                    }
                }
            }
            else
            {
                // Adding 17 each frame means the parity alternates every frame, so it fires on
                // every other frame. At 6120 it returns to phase 1 after about 360 frames.
                BOSS_MouthBoss_Counter += 17;
                if (BOSS_MouthBoss_Counter % 2 == 0)
                {

                    Vector2 Firing_Direction = new Vector2(0, 0);

                    // Random total amount of attack directions on a full circle
                    float Degree = BOSS_MouthBoss_Counter;
                    // ToDegrees applied to the counter gives widely scattered angles for Sin and
                    // Cos, so the shot directions appear random around the circle.
                    Firing_Direction.X = (float)(Math.Sin(MathHelper.ToDegrees(Degree)));
                    Firing_Direction.Y = (float)(Math.Cos(MathHelper.ToDegrees(Degree)));

                    Firing_Direction *= (25 + G_Random.Next(15));

                    if (G_Random.Next(1000) < 750) GameAudio.Play(Audio.WEAPON_RIFLE);


                    // Four bullets share one direction at full, half, third and quarter speed,
                    // forming a spread line.
                    for (int counter2 = 0; counter2 < 4; counter2++)
                    {
                        Create_A_Particle_Bullet_Baddie_1(AlienPos + new Vector2(0, -64), Firing_Direction / (1 + counter2));
                    }


                }

                // Reaching this limit resets both the counter and the phase, so the boss goes back
                // to biting.
                if (BOSS_MouthBoss_Counter > 6120)
                {
                    BOSS_MouthBoss_Counter = 0;
                    BOSS_MouthBoss_StatusFlag = 0;
                }
            }



            Baddie_Data[counter].Frame_Walk_Anim += Anim_Speed;
            if (Baddie_Data[counter].Frame_Walk_Anim >= 10) Baddie_Data[counter].Frame_Walk_Anim = 0;

            // Check if dead
            if (Baddie_Data[counter].Health < 0)
            {
                G_BOSS_ActiveBossCounter = 0;
                Image = 0;
                Create_A_Particle_Baddie_Split_1(counter);
            }


            // Check if player is touching boss
            Check_Player_Collision(AlienPos, 64f, 5f);


            // Restore status
            Baddie_Data[counter].Image = Image;
            Baddie_Data[counter].Coords = AlienPos;
            Baddie_Data[counter].Face_Direction = Face_Direction;
        }

        private void Update_Baddies_BOSS_BigFlyBoss(int counter)
        {

            // Set the boss flag
            G_BOSS_ActiveBossCounter = 1;

            // Load the image for the boss from the sprite sheet 
            int Image = 26;

            Vector2 FlyingBoss_Pos = Baddie_Data[counter].Coords;
            int Face_Direction = Baddie_Data[counter].Face_Direction;
            float Walk_Speed = 7f;
            float Anim_Speed = 0.3f;

            // Track towards player
            Vector2 Difference = new Vector2(Player_X, Player_Y) - FlyingBoss_Pos;
            Vector2 Unit = Vector2.Normalize(Difference);

            Vector2 Old_Pos = FlyingBoss_Pos;

            FlyingBoss_Pos.X += Unit.X * Walk_Speed;
            FlyingBoss_Pos.X += (float)Math.Sin(MathHelper.ToRadians((G_Frame_Counter * 3)) + 90) * 15;
            if (Check_Map_Collision_RadiusArea(FlyingBoss_Pos + new Vector2(0, -128), 128 + 32) != 0)
            {
                FlyingBoss_Pos.X = Old_Pos.X;
            }


            FlyingBoss_Pos.Y += Unit.Y * Walk_Speed;
            FlyingBoss_Pos.Y += (float)Math.Sin(MathHelper.ToRadians((G_Frame_Counter * 2))) * 13.75f;
            if (Check_Map_Collision_RadiusArea(FlyingBoss_Pos + new Vector2(0, -96), 128 + 64) != 0)
            {
                FlyingBoss_Pos.Y = Old_Pos.Y;
            }


            Vector2 Distance_Between_2D = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);

            // The big flying boss flips away when facing the player within range, so it keeps
            // turning from the player.
            if (Distance_Between_2D.Y > -48f & Distance_Between_2D.Y < 96f & Distance_Between_2D.X > -512f & Distance_Between_2D.X < 512f)
            {

                if ((Baddie_Data[counter].Face_Direction < 0 & Distance_Between_2D.X > 0) | (Baddie_Data[counter].Face_Direction > 0 & Distance_Between_2D.X < 0))
                {


                    Face_Direction *= -1;
                }
            }


            // Fly animation
            Baddie_Data[counter].Frame_Walk_Anim += Anim_Speed;
            if (Baddie_Data[counter].Frame_Walk_Anim >= 16) Baddie_Data[counter].Frame_Walk_Anim = 0;


            // Detect if hit
            if (Baddie_Data[counter].Health < 0)
            {
                G_BOSS_ActiveBossCounter = 0;
                Image = 0;
                Create_A_Particle_Baddie_Split_1(counter);
            }


            // Check for player hit
            Check_Player_Collision(FlyingBoss_Pos, 64f, 2f);


            // Restore
            Baddie_Data[counter].Image = Image;
            Baddie_Data[counter].Coords = FlyingBoss_Pos;
            Baddie_Data[counter].Face_Direction = Face_Direction;

        }


        private void Update_Baddies_Floating_Letter_B(int counter)
        {
            // Which part of the sprite sheet to load
            int Image = 41;


            // Set 2d position of baddie to a temp variable
            Vector2 BaddiePos = Baddie_Data[counter].Coords;
            int Face_Direction = Baddie_Data[counter].Face_Direction;

            // Left to right movement
            BaddiePos.X += (float)(0.5 * Math.Sin(MathHelper.ToRadians((G_Frame_Counter * 3))));
            BaddiePos.Y += (float)(0.75 * Math.Cos(MathHelper.ToRadians((G_Frame_Counter * 4))));


            // Restore BaddiePos to the array
            Baddie_Data[counter].Image = Image;
            Baddie_Data[counter].Coords = BaddiePos;
            Baddie_Data[counter].Face_Direction = Face_Direction;
        }


        /// <summary>
        /// Checks if a bullet is touching a given baddie.
        /// </summary>
        /// <param name="Check_pxpy">2D coordinates of the bullet</param>
        /// <param name="Check_RadiusOfContact">Size of bullet collision detection</param>
        /// <returns>Index of the baddie that was hit, or -1 if none</returns>
        private int Check_Baddie_Collision(Vector2 Check_pxpy, float Check_RadiusOfContact, float Damage_If_Hit)
        {
            Vector2 Baddie2D = new Vector2(0, 0);
            float MagLength = -1;

            // Cycle through the baddie array, which begins with index 0 as a dummy return value
            for (int counter = 0; counter < BADDIE_MAX_DATA; counter++)
            {
                // If image is greater than 0 and less than index 20, then we know its a BADDIE for collision detection (20 and above are bosses, better collision handled below)
                if ((Baddie_Data[counter].Image != 0 & Baddie_Data[counter].Image < 20) | Baddie_Data[counter].Image == 21)
                {
                    // Current detection radius from player to baddie: 
                    MagLength = (Baddie_Data[counter].Coords - Check_pxpy).Length();   // 2d vector px, py

                    if (MagLength <= Check_RadiusOfContact)
                    {
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords);
                        Baddie_Data[counter].Health -= Damage_If_Hit;
                        // Only the first baddie in array order that lies within the radius takes
                        // damage, so one bullet never damages two baddies.
                        return counter;
                    }
                }else if (Baddie_Data[counter].Image  == 20){
                    // Check for eye creature boss collision
                    MagLength = (Baddie_Data[counter].Coords + new Vector2(0, -128 * 2) - Check_pxpy).Length();   // 2d vector px, py
                    if (MagLength <= Check_RadiusOfContact)
                    {
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(-70, 236));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(70, 236));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(0, 176));
                        Baddie_Data[counter].Health -= Damage_If_Hit;
                        return counter;
                    }

                }
                else if (Baddie_Data[counter].Image == 23)
                {
                    // Robot part of the robot tracks boss
                    MagLength = (Baddie_Data[counter].Coords + new Vector2(0, -200) - Check_pxpy).Length();   // 2d vector px, py
                    if (MagLength <= Check_RadiusOfContact)
                    {
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(0, 135));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(32, 120));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(-32, 120));
                        Baddie_Data[counter].Health -= Damage_If_Hit;
                        return counter;
                    }

                }
                else if (Baddie_Data[counter].Image == 24)
                {
                    // Tracks of the robot tracks boss
                    MagLength = (Baddie_Data[counter].Coords + new Vector2(0, 0) - Check_pxpy).Length();   // 2d vector px, py
                    if (MagLength <= Check_RadiusOfContact)
                    {
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(0, 0));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(-16, 12));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(16, 12));
                        Baddie_Data[counter].Health -= Damage_If_Hit;
                        return counter;
                    }

                }
                else if (Baddie_Data[counter].Image == 25)
                {
                    // Mouth boss
                    MagLength = (Baddie_Data[counter].Coords + new Vector2(0, -64 * 2) - Check_pxpy).Length();   // 2d vector px, py
                    if (MagLength <= Check_RadiusOfContact)
                    {
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(0, 0));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(-16, 12));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(16, 12));
                        Baddie_Data[counter].Health -= Damage_If_Hit;
                        return counter;
                    }

                }
                else if (Baddie_Data[counter].Image == 26)
                {
                    // Big flying boss
                    MagLength = (Baddie_Data[counter].Coords + new Vector2(0, -64 * 2) - Check_pxpy).Length();   // 2d vector px, py
                    if (MagLength <= Check_RadiusOfContact)
                    {
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(0, 0));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(-16, 12));
                        Create_A_Particle_Baddie_Hit_Bullet(Baddie_Data[counter].Coords - new Vector2(16, 12));
                        Baddie_Data[counter].Health -= Damage_If_Hit;
                        return counter;
                    }

                }
            }


            return -1;
        }


        /// <summary>
        /// Checks if a baddie is touching the currect player.
        /// </summary>
        /// <param name="Check_pxpy">2D coordinates of the baddie</param>
        /// <param name="Check_RadiusOfContact">Size of detection for player-baddie contact</param>
        /// <returns>1 if the player is touching the baddie, otherwise -1</returns>
        private int Check_Player_Collision(Vector2 Check_pxpy, float Check_RadiusOfContact, float Damage_If_Hit)
        {

            // No contact or damage is applied while a death animation is running. -1 means no
            // death is in progress.
            if (Player_Death_Anim != -1) return -1;

            int Contacted = -1;
            Vector2 Baddie2D = new Vector2(0, 0);
            float MagLength = -1;

            MagLength = (new Vector2(Player_X, Player_Y) - Check_pxpy).Length();
            if (MagLength <= Check_RadiusOfContact)
            {
                Contacted = 1;

                // Dust appears on about 60% of contact frames, so sustained contact looks uneven
                // rather than constant.
                if (G_Random.Next(1000) < 600)
                {
                    Create_A_Particle_Dust_1(new Vector2(Player_X + (G_Random.Next(64) - 32), Player_Y - G_Random.Next(64)));
                }


                Player_Health -= Damage_If_Hit;
                Rumble_Player_Hurt();

                // The death sound and animation start the frame health reaches zero or below.
                // Later calls then return early through the Player_Death_Anim check.
                if (Player_Health <= 0)
                {
                    GameAudio.Play(Audio.PLAYER_DEATH);
                    Player_Death_Anim = 0;
                }


            }

            return Contacted;
        }




        private void Draw_Baddies()
        {
            int Image = 0;
            Vector2 BaddiePos = new Vector2(0, 0);
            SpriteEffects Dir = SpriteEffects.None;
            int DrawPosition_PX = 0;
            int DrawPosition_PY = 0;


            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);

            for (int counter = 0; counter < BADDIE_MAX_DATA; counter++)
            {
                // Check to see if baddie[counter] has an image
                Image = Baddie_Data[counter].Image;

                if (Image != 0)
                {
                    // Set 2d position of baddie to a temp variable
                    BaddiePos = Baddie_Data[counter].Coords;

                    // Determine which way the baddie faces
                    if (Baddie_Data[counter].Face_Direction >= 0)
                    {
                        // A facing of 0 or above is drawn flipped, so a direction of 0 would
                        // render as facing right.
                        Dir = SpriteEffects.FlipHorizontally;
                    }
                    else
                    {
                        Dir = SpriteEffects.None;
                    }

                    // Determine 2D position of baddie on screen minus the scroll value.  Draw the amount of character pixels in the onscreen rectangle
                    DrawPosition_PX = (int)BaddiePos.X - G_Map_Draw_Start_X;
                    DrawPosition_PY = (int)BaddiePos.Y - G_Map_Draw_Start_Y;



                    Draw_A_Baddie_Setup(Image, DrawPosition_PX, DrawPosition_PY, Color.White, Dir, Baddie_Data[counter].Frame_Walk_Anim);



                } // Image <> 0



            } // For each sprite


            spriteBatch.End();
        }






        // Lets put all of the classData into a single 64-bit number! This will convert baddie information into a RAW array
        private void Baddie_Classdata_To_RAW()
        {

            long Holder_For_Whole_Number = 0;

            for (int counter = 0; counter < BADDIE_MAX_DATA; counter++)
            {
                Holder_For_Whole_Number = 0;                                                   // Reset Holder_For_Whole_Number to zero
                Holder_For_Whole_Number = Baddie_Data[counter].Image;                          // Take 8-Bit [IMAGE] capacity and throw into numhold (Allows values: 0 - 255)
                UInt32 NumberHold = (UInt32)(Baddie_Data[counter].Image);
                // Face_Direction is stored plus one, so -1 becomes 0 and 1 becomes 2, placed in
                // bits 8 and up above the 8-bit image. For example, image 13 facing right gives 13
                // + (2 << 8) = 525. An image above 255 would spill into the direction bits.
                NumberHold = (UInt32)(NumberHold + ((Baddie_Data[counter].Face_Direction + 1) << 8));   // 8-bit [[XXXX FACEDIRECTION]IMAGE]  (allows values: -1, 1)

                UInt32 NumberHold_Coords;

                // X takes the low 16 bits and Y is shifted into the high 16 bits, so each
                // coordinate must stay within 0 to 65535 to round-trip. A negative X, or an X of
                // 65536 or more, carries into Y's bits. For example, X=100 and Y=300 pack to 100 +
                // (300 << 16) = 19660900.
                NumberHold_Coords = (UInt32)(((int)Baddie_Data[counter].Coords.X + (((int)Baddie_Data[counter].Coords.Y) << 16)));
                Holder_For_Whole_Number = NumberHold_Coords;
                // Coordinates go in the upper 32 bits and image/direction in the lower 32 bits.
                // For example, the coordinate word 19660900 and the image word 525 give (19660900
                // << 32) + 525.
                Holder_For_Whole_Number <<= 32;
                Holder_For_Whole_Number += NumberHold;

                Baddie_Raw_Data[counter] = Holder_For_Whole_Number;
            }
        }




        // Lets retrieve the RAW arry integers and convert them back to baddie information - restore to class data
        private void Baddie_RAW_To_Classdata()
        {


            long Coordinates = 0;
            for (int counter = 0; counter < BADDIE_MAX_DATA; counter++)
            {
                Coordinates = Baddie_Raw_Data[counter];
                // Each slot gets a fresh object, so any runtime state beyond image, health,
                // direction and coordinates starts at its defaults.
                Baddie_Data[counter] = new Class_Baddies(); //Kill baddie onward

                // Only the low 8 bits are read back as the image, matching the 8-bit image field
                // written when packing.
                Baddie_Data[counter].Image = (int)(Coordinates & 0xFF);
                // Health defaults to 200, and the image-specific values below then
                // override it for special enemies and bosses.
                Baddie_Data[counter].Health = 200;

                // Special monsters
                if (Baddie_Data[counter].Image == 2) Baddie_Data[counter].Health = 400;

                if (Baddie_Data[counter].Image == 3) Baddie_Data[counter].Health = 400;
                if (Baddie_Data[counter].Image == 4) Baddie_Data[counter].Health = 300;
                if (Baddie_Data[counter].Image == 5) Baddie_Data[counter].Health = 100;

                if (Baddie_Data[counter].Image == 9) Baddie_Data[counter].Health = 300;
                if (Baddie_Data[counter].Image == 13) Baddie_Data[counter].Health = 400;

                // BOSS SPECIFIC HEALTH
                if (Baddie_Data[counter].Image == 23) Baddie_Data[counter].Health = 500;
                if (Baddie_Data[counter].Image == 24) Baddie_Data[counter].Health = 700;
                if (Baddie_Data[counter].Image == 25) Baddie_Data[counter].Health = 1800;
                if (Baddie_Data[counter].Image == 26) Baddie_Data[counter].Health = 700;

                UInt32 Holder_One = (UInt32)Coordinates;
                UInt32 NumberHold_Coords = (UInt32)((Coordinates >> 32));
                // Four bits are read back and reduced by one, undoing the +1 applied when packing.
                // A stored 0 returns -1, and a stored 2 returns 1.
                Baddie_Data[counter].Face_Direction = (int)((Holder_One >> 8) & 15) - 1;
                // The low 16 bits of the upper word restore X, and the high 16 bits restore Y. For
                // example, 19660900 gives X=100 and Y=300.
                Baddie_Data[counter].Coords.X = (UInt32)(NumberHold_Coords & 0xFFFF);
                Baddie_Data[counter].Coords.Y = (UInt32)(NumberHold_Coords >> 16);
            }
        }
    }
}
