/*
 * Per-frame update routines for one enemy kind each, all working on the shared Baddie_Data array
 * at the slot given by counter. Most routines follow the same sequence: copy the slot's position
 * and facing into locals, apply a gravity or snap step, walk or turn at walls, turn back at
 * ledges, optionally react to the player, advance the walk animation, handle death, test contact
 * with the player, and write the locals back. Map tests go through Check_Map_Collision, where a
 * result of 0 is treated as open space. Player position comes from Player_X and Player_Y, and
 * random choices come from G_Random. The kinds differ mainly in sprite number, walk and animation
 * speed, probe distances, attack or turning odds, and XP reward.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;


namespace Blaster
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /***************************************************************************/
        //void
        private void Update_Baddies_Robot_1(int counter)
        {
            // Position and facing are changed only in locals and written back at the end, so every
            // read of Baddie_Data[counter].Coords or Face_Direction before then still sees the
            // start-of-frame values.
            int tempImage = 1;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            // The facing is used as a sign that multiplies every probe and spawn offset, so the
            // distances below hold only when it is 1 or -1. This routine only ever negates it.
            int tempFace = Baddie_Data[counter].Face_Direction;
            // Horizontal pixels per frame. It is an int here, while the other kinds use float
            // speeds that can build up fractional coordinates.
            int tempWalkSpeed = 2;

            
            Vector2 tempDiff;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                // If the map is open at the foot point, the baddie drops 4 pixels this frame, for
                // example from Y 200 to Y 204. A baddie standing on a solid point does not fall.
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                // If the foot point is inside a block, the baddie rises 4 pixels only when the
                // point 4 pixels higher is open. It only lifts out when sunk 4 pixels or less. If
                // it is deeper, its Y does not change this frame.
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 30, (int)tempCoords.Y - 48) == 0)
            {
                // The probe sits 30 pixels ahead in the facing direction and 48 pixels above the
                // feet. The baddie steps only when that point is open. When the point is blocked
                // it reverses without moving, and it walks the other way from the next frame.
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }

            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                // The three probes step diagonally down ahead, at 5/15, 10/20 and 15/25. All three
                // must be open to count as a drop, so one solid sample keeps the baddie walking.
                // This runs after the wall step, so a wall turn is undone if the new direction
                // also faces a drop. In mid-air with open space below, it flips every frame.
                tempFace *= -1;
            }

            // The offset is baddie minus player, taken from the start-of-frame position. A
            // positive X means the baddie is to the right of the player. A positive Y means it is
            // lower on screen, since XNA's Y grows downward.
            tempDiff = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);

            // The attack window spans up to 48 pixels above the player to under 96 below, and
            // under 512 either side. For example, a baddie at (1000, 300) with the player at (700,
            // 320) gives (300, -20), which is inside the window.
            if (tempDiff.Y > -48 && tempDiff.Y < 96 && tempDiff.X > -512 && tempDiff.X < 512)
            {
                //If facing player
                if ((Baddie_Data[counter].Face_Direction < 0 && tempDiff.X > 0) || (Baddie_Data[counter].Face_Direction > 0 && tempDiff.X < 0))
                {
                    //Ramdom Fire Bullet
                    if (G_Random.Next(1000) < 200)
                    {
                        // Facing the player means pointing left while on the player's right, or
                        // pointing right while on the left. Each frame has an independent 20% roll
                        // (Next(1000) returns 0 to 999). The bullet spawns 68 pixels ahead and 56
                        // up, moving 10 pixels per frame in the facing direction.
                        Create_A_Particle_Bullet_Baddie_1(Baddie_Data[counter].Coords + new Vector2(tempFace * 68, -56),
                            new Vector2(tempFace * 10, 0));
                    }

                    //Create Muzzle
                    if (G_Random.Next(1000) < 700)
                    {
                        // This roll is separate from the bullet roll, so a flash can appear
                        // without a shot and a shot can appear without a flash. It has a 70%
                        // chance per frame, 68 pixels ahead and 52 up.
                        Create_A_Particle_GunFlash(Baddie_Data[counter].Coords + new Vector2(tempFace * 68, -52), tempFace, 64);
                    }

                    //Smoke
                    if (G_Random.Next(1000) < 400)
                    {
                        // Smoke has its own 40% roll and starts 48 pixels ahead, nearer the body
                        // than the muzzle flash.
                        Create_A_Particle_GunSmoke_1(Baddie_Data[counter].Coords + new Vector2(tempFace * 48, -56), tempFace);
                    }
                }
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += 0.5f;
            // The test is > where other kinds use >=.
            if (Baddie_Data[counter].Frame_Walk_Anim > 16)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                // Death needs Health strictly below zero, so a baddie at exactly 0 keeps its
                // sprite. Setting Image to 0 is the only change made to the slot itself. Movement
                // and the player collision test still run this frame.
                tempImage = 0;//destroy sprite
                // The split effect gets the slot index, not a position. At this point the slot
                // still holds the start-of-frame coordinates and the old Image, because the
                // write-back comes later.
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
            }

            // This uses the post-move position, so contact is tested where the baddie will be
            // drawn. The third argument varies by kind: 5 here, 20 for the track robots, 3 for
            // several others and 1 for slug and caterpillar.
            Check_Player_Collision(tempCoords, 48, 5);

            ////////////////////////////
            Baddie_Data[counter].Image = tempImage;
            // The slot takes the new position only here. Every earlier use of
            // Baddie_Data[counter].Coords in this routine saw the old value.
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //void
        private void Update_Baddies_Track_Robot_1(int counter)
        {
            // The flow is the same as Update_Baddies_Robot_1 with sprite 2, a slower walk, higher
            // firing odds, and muzzle effects placed higher on the body.
            int tempImage = 2;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            // At 0.5 pixels per frame, the X coordinate carries a fraction. The map probes
            // truncate it with (int), so a probe point moves one pixel every two frames.
            float tempWalkSpeed = 0.5f;


            Vector2 tempDiff;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 30, (int)tempCoords.Y - 48) == 0)
            {
                // The float speed times the int facing gives a float step, added straight to the
                // stored Vector2 coordinates.
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }

            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }

            tempDiff = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);

            // This uses the same window and the same start-of-frame offset as the other shooters.
            if (tempDiff.Y > -48 && tempDiff.Y < 96 && tempDiff.X > -512 && tempDiff.X < 512)
            {
                //If facing player
                if ((Baddie_Data[counter].Face_Direction < 0 && tempDiff.X > 0) || (Baddie_Data[counter].Face_Direction > 0 && tempDiff.X < 0))
                {
                    //Ramdom Fire Bullet
                    if (G_Random.Next(1000) < 600)
                    {
                        // A 60% chance per frame, with the bullet starting 96 pixels up to match
                        // this taller sprite.
                        Create_A_Particle_Bullet_Baddie_1(Baddie_Data[counter].Coords + new Vector2(tempFace * 68, -96),
                            new Vector2(tempFace * 10, 0));
                    }

                    //Create Muzzle
                    if (G_Random.Next(1000) < 800)
                    {
                        // An 80% flash, 84 pixels ahead, with 96 as the last argument instead of
                        // the 64 used by Robot 1.
                        Create_A_Particle_GunFlash(Baddie_Data[counter].Coords + new Vector2(tempFace * 84, -92), tempFace, 96);
                    }

                    //Smoke
                    if (G_Random.Next(1000) < 700)
                    {
                        // A single 70% roll emits three smoke puffs at slightly different offsets,
                        // so smoke comes in bursts of three or not at all.
                        Create_A_Particle_GunSmoke_1(Baddie_Data[counter].Coords + new Vector2(tempFace * 66, -92), tempFace);
                        Create_A_Particle_GunSmoke_1(Baddie_Data[counter].Coords + new Vector2(tempFace * 66, -84), tempFace);
                        Create_A_Particle_GunSmoke_1(Baddie_Data[counter].Coords + new Vector2(tempFace * 60, -92), tempFace);
                    }
                }
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += 0.5f;
            // With steps of 0.5 and a reset at 7 or more, the stored frame runs 0, 0.5, up to 6.5.
            // That makes a 14-frame cycle.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 7)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
            }

            // This kind passes 20 as the third argument, compared with 5 for Robot 1.
            Check_Player_Collision(tempCoords, 48, 20);

            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //Track Robot 2
        //void
        private void Update_Baddies_Track_Robot_2(int counter)
        {
            // This kind shoots flame particles instead of bullets. When the player is in range but
            // behind it, it may also turn around at random.
            int tempImage = 3;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            // 0.75 pixels per frame, between Track Robot 1's 0.5 and Robot 1's 2.
            float tempWalkSpeed = 0.75f;
           

            Vector2 tempDiff;
            // This holds the flame velocity, built fresh for each of the two flame particles
            // below.
            Vector2 tempFireSpeed;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 30, (int)tempCoords.Y - 48) == 0)
            {
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }


            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }


            tempDiff = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);

            if (tempDiff.Y > -48 && tempDiff.Y < 96 && tempDiff.X > -512 && tempDiff.X < 512)
            {
                //If facing player
                if ((Baddie_Data[counter].Face_Direction < 0 && tempDiff.X > 0) || (Baddie_Data[counter].Face_Direction > 0 && tempDiff.X < 0))
                {
                    //Ramdom Fire UP
                    if (G_Random.Next(1000) < 800)
                    {
                        // The velocity takes its sign from the stored start-of-frame facing, while
                        // the spawn offset uses tempFace. The first flame moves 25 pixels per
                        // frame sideways and drifts 2 pixels down.
                        tempFireSpeed = new Vector2(Baddie_Data[counter].Face_Direction * 25, 2f);
                        Create_A_Particle_Fire_3(Baddie_Data[counter].Coords + new Vector2(tempFace * 68, -96), tempFireSpeed);
                        // The second flame starts at the same point but is slower, at 20 sideways
                        // and 1 down. The pair spreads apart as they travel.
                        tempFireSpeed = new Vector2(Baddie_Data[counter].Face_Direction * 20, 1f);
                        Create_A_Particle_Fire_3(Baddie_Data[counter].Coords + new Vector2(tempFace * 68, -96), tempFireSpeed);
                    }
                }
                else//MIGHT TURN AROUND
                {
                    // This branch is reached only inside the player window while not facing the
                    // player. It has a 6.4% chance per frame to turn, which is about one turn
                    // every 16 frames on average.
                    if (G_Random.Next(1000) < 64 )
                    {
                        tempFace *= -1;
                    }
                }
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += 0.5f;
            // Same 14-frame cycle as Track Robot 1.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 7)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
            }

            // Contact uses the post-move position and 20 as the third argument.
            Check_Player_Collision(tempCoords, 48, 20);


            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //Alien Runner
        private void Update_Baddies_Alien_Runner_1(int counter)
        {
            // This kind never fires. Near the player, its only reaction is a random chance to turn
            // toward them.
            int tempImage = 4;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            // Four pixels per frame, the fastest walk in this group along with Green Soldier 1. At
            // this speed a 30-pixel wall probe gives about seven frames of warning.
            float tempWalkSpeed = 4;
            // Animation step per frame, stored separately from the walk speed.
            float tempAnimSpeed = 0.75f;


            Vector2 tempDiff;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 30, (int)tempCoords.Y - 48) == 0)
            {
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }

            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }

            tempDiff = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);

            if (tempDiff.Y > -48 && tempDiff.Y < 96 && tempDiff.X > -512 && tempDiff.X < 512)
            {
                //If facing away from player, might turn around
                if ((Baddie_Data[counter].Face_Direction > 0 && tempDiff.X > 0) || (Baddie_Data[counter].Face_Direction < 0 && tempDiff.X < 0))
                {
                    // Facing away means pointing right while on the player's right, or pointing
                    // left while on the left. There is a 6% chance per frame to turn, about one
                    // turn every 17 frames. Once it faces the player, no more rolls are made.
                    if (G_Random.Next(1000) < 60)
                    {
                        tempFace *= -1;
                    }
                }
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += tempAnimSpeed;
            // With steps of 0.75 and a reset at 17 or more, the frame runs 0 to 16.5 in 23 steps.
            // The 24th step reaches 17.25 and resets to 0.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 17)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
            }

            // Contact is tested with 3 as the third argument.
            Check_Player_Collision(tempCoords, 48, 3);

            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //Slug
        //void
        private void Update_Baddies_Alien_Slug_1(int counter)
        {
            // This is a pure patrol with no player check and no attack. Only gravity, walls,
            // ledges, animation and death apply.
            int tempImage = 5;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            float tempWalkSpeed = 0.75f;
            // 0.25 per frame, so each animation frame is held for about four updates.
            float tempAnimSpeed = 0.25f;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 30, (int)tempCoords.Y - 48) == 0)
            {
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }


            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += tempAnimSpeed;
            // With steps of 0.25 and a reset at 27 or more, the frame runs 0 to 26.75. That makes
            // a cycle of 108 updates.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 27)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                // The slug gives the 20 XP particle, the smallest reward among these kinds.
                Create_A_Particle_XP(Class_Particles.PARTICLE_20XP, Baddie_Data[counter].Coords);
            }

            // Passes 1 as the third argument, the lowest value used here.
            Check_Player_Collision(tempCoords, 48, 1);

            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }


        //Catapillar
        //void
        private void Update_Baddies_Alien_Catapillar_1(int counter)
        {
            // The flow is the same as the slug, with no player awareness. It differs in its
            // extremely slow walk, its animation timing, and a 50 XP reward.
            int tempImage = 6;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            // At 0.00075 pixels per frame, it takes 1000 updates to move 0.75 pixels. The
            // (int)-truncated wall and ledge probes therefore shift very rarely.
            float tempWalkSpeed = 0.00075f;
            float tempAnimSpeed = 0.1f;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 30, (int)tempCoords.Y - 48) == 0)
            {
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }


            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += tempAnimSpeed;
            // Steps of 0.1 reach 25 after about 250 updates. Since 0.1 is not exact in binary
            // floating point, the accumulated sum can make the reset land one update off.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 25)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                // A 50 XP reward, between the slug's 20 and the 100 given by most other kinds.
                Create_A_Particle_XP(Class_Particles.PARTICLE_50XP, Baddie_Data[counter].Coords);
            }

            Check_Player_Collision(tempCoords, 48, 1);

            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //Drop Ship
        //void
        private void Update_Baddies_Drop_Ship(int counter)
        {
            // This routine only sets sprite 7 and writes back the unchanged position and facing.
            // No gravity, movement, death check or player collision runs here, so Health has no
            // effect in this routine.
            int tempImage = 7;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;

            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //Scorpion Alien
        //void
        private void Update_Baddies_Alien_Scorpion_1(int counter)
        {
            // This kind uses the standard patrol with a much longer wall probe, and has no player
            // reaction.
            int tempImage = 8;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            float tempWalkSpeed = 1.25f;
            float tempAnimSpeed = 0.5f;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 128, (int)tempCoords.Y - 64) == 0)
            {
                // The wall probe sits 128 pixels ahead and 64 up, so this kind turns well before
                // reaching a wall, unlike the 30-pixel kinds. At 1.25 pixels per frame, that is
                // about 100 frames of warning.
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }

            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += tempAnimSpeed;
            // With steps of 0.5 and a reset at 9 or more, the frame runs 0 to 8.5, an 18-update
            // cycle.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 9)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                // Awards the 100 XP particle and plays no sound, unlike the spider and green
                // soldiers.
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
            }

            Check_Player_Collision(tempCoords, 48, 3);

            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //Robot Spider
        //void
        private void Update_Baddies_Robot_Spider_1(int counter)
        {
            // This is a fast patrol with a wall probe 64 pixels ahead and 80 up. It has no player
            // reaction and the largest XP reward in this group.
            int tempImage = 9;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            float tempWalkSpeed = 2.75f;
            float tempAnimSpeed = 0.5f;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 64, (int)tempCoords.Y - 64 - 16) == 0)
            {
                // The step of 2.75 pixels gives about 23 frames between the probe first finding a
                // wall and reaching its point.
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }

            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += tempAnimSpeed;
            // Steps of 0.5 up to 16.5 make a 34-update walk cycle.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 17)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                // The death sound plays before the XP particle is created. The green soldiers do
                // it the other way round.
                GameAudio.Play(Audio.BADDIE_DEATH_1);
                // Awards the 200 XP particle, the largest reward among these kinds.
                Create_A_Particle_XP(Class_Particles.PARTICLE_200XP, Baddie_Data[counter].Coords);
            }

            Check_Player_Collision(tempCoords, 48, 3);

            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //Alien Green Soldier
        //void
        private void Update_Baddies_Alien_Green_1(int counter)
        {
            // This kind patrols at 4 pixels per frame and may turn toward a nearby player, but it
            // never fires.
            int tempImage = 10;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            float tempWalkSpeed = 4;
            float tempAnimSpeed = 0.6f;


            Vector2 tempDiff;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 30, (int)tempCoords.Y - 48) == 0)
            {
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }

            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }

            tempDiff = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);

            if (tempDiff.Y > -48 && tempDiff.Y < 96 && tempDiff.X > -512 && tempDiff.X < 512)
            {
                //If facing away from player, might turn around
                if ((Baddie_Data[counter].Face_Direction > 0 && tempDiff.X > 0) || (Baddie_Data[counter].Face_Direction < 0 && tempDiff.X < 0))
                {
                    // When facing away inside the window, it has a 3% chance per frame to turn.
                    // That is about one turn every 33 frames, half the Alien Runner's rate.
                    if (G_Random.Next(1000) < 30)
                    {
                        tempFace *= -1;
                    }
                }
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += tempAnimSpeed;
            // Steps of 0.6 give stored frames 0, 0.6, up to about 15.6, which is 27 updates before
            // the sum reaches 16 or more. Float rounding can shift the reset by one update.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 16)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
                // The death sound plays after the XP particle here. The spider plays it first.
                GameAudio.Play(Audio.BADDIE_DEATH_1);
            }

            Check_Player_Collision(tempCoords, 48, 3);

            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //Alien Green Soldier 2
        //void
        private void Update_Baddies_Alien_Green_2(int counter)
        {
            // Identical to Green Soldier 1 apart from sprite 11, a walk of 3 pixels per frame and
            // an animation step of 0.5.
            int tempImage = 11;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            float tempWalkSpeed = 3;
            float tempAnimSpeed = 0.5f;


            Vector2 tempDiff;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 30, (int)tempCoords.Y - 48) == 0)
            {
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }

            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }

            tempDiff = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);

            if (tempDiff.Y > -48 && tempDiff.Y < 96 && tempDiff.X > -512 && tempDiff.X < 512)
            {
                //If facing away from player, might turn around
                if ((Baddie_Data[counter].Face_Direction > 0 && tempDiff.X > 0) || (Baddie_Data[counter].Face_Direction < 0 && tempDiff.X < 0))
                {
                    // This uses the same 3% turn roll, again only while facing away inside the
                    // player window.
                    if (G_Random.Next(1000) < 30)
                    {
                        tempFace *= -1;
                    }
                }
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += tempAnimSpeed;
            // Steps of 0.5 with a reset at 16 or more give a 32-update cycle.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 16)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
                GameAudio.Play(Audio.BADDIE_DEATH_1);
            }

            // Contact is tested with the same third argument, 3, as the other green soldiers.
            Check_Player_Collision(tempCoords, 48, 3);

            //////////////
            Baddie_Data[counter].Image = tempImage;
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }

        //Alien Green Soldier 3
        //void
        private void Update_Baddies_Alien_Green_3(int counter)
        {
            // Identical to Green Soldier 2 apart from sprite 12 and a slower animation step of
            // 0.4.
            int tempImage = 12;
            Vector2 tempCoords = Baddie_Data[counter].Coords;
            int tempFace = Baddie_Data[counter].Face_Direction;
            float tempWalkSpeed = 3;
            float tempAnimSpeed = 0.4f;


            Vector2 tempDiff;

            //Apply Gravity
            if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y) == 0)
            {
                tempCoords.Y += 4;
            }
            else//Snap to top if in side block
            {
                if (Check_Map_Collision((int)tempCoords.X, (int)tempCoords.Y - 4) == 0)
                {
                    tempCoords.Y -= 4;
                }
            }

            //check in front of me, if block found change direction
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 30, (int)tempCoords.Y - 48) == 0)
            {
                tempCoords.X += tempFace * tempWalkSpeed;
            }
            else
            {
                tempFace *= -1;
            }

            //Fall off edge
            if (Check_Map_Collision((int)tempCoords.X + tempFace * 5, (int)tempCoords.Y + 15) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 10, (int)tempCoords.Y + 20) == 0
            && Check_Map_Collision((int)tempCoords.X + tempFace * 15, (int)tempCoords.Y + 25) == 0)
            {
                tempFace *= -1;
            }

            tempDiff = Baddie_Data[counter].Coords - new Vector2(Player_X, Player_Y);

            if (tempDiff.Y > -48 && tempDiff.Y < 96 && tempDiff.X > -512 && tempDiff.X < 512)
            {
                //If facing away from player, might turn around
                if ((Baddie_Data[counter].Face_Direction > 0 && tempDiff.X > 0) || (Baddie_Data[counter].Face_Direction < 0 && tempDiff.X < 0))
                {
                    // This uses the same 3% turn roll as the other green soldiers.
                    if (G_Random.Next(1000) < 30)
                    {
                        tempFace *= -1;
                    }
                }
            }

            //Animate
            Baddie_Data[counter].Frame_Walk_Anim += tempAnimSpeed;
            // Steps of 0.4 reach 16 after about 40 updates. Since 0.4 is not exact in binary, the
            // reset can land one update either side.
            if (Baddie_Data[counter].Frame_Walk_Anim >= 16)
                Baddie_Data[counter].Frame_Walk_Anim = 0;

            //Die
            if (Baddie_Data[counter].Health < 0)
            {
                tempImage = 0;//destroy sprite
                Create_A_Particle_Baddie_Split_1(counter);
                Create_A_Particle_XP(Class_Particles.PARTICLE_100XP, Baddie_Data[counter].Coords);
                // Plays the shared death sound after the XP particle, as Green Soldiers 1 and 2
                // do.
                GameAudio.Play(Audio.BADDIE_DEATH_1);
            }

            Check_Player_Collision(tempCoords, 48, 3);

            //////////////
            Baddie_Data[counter].Image = tempImage;
            // The post-move position and the possibly flipped facing are written back only here,
            // and the next frame starts from these values.
            Baddie_Data[counter].Coords = tempCoords;
            Baddie_Data[counter].Face_Direction = tempFace;
        }
    }
}
