/*
 * Spawns game particles by taking a slot index from Find_Particle_Space and filling that slot of
 * Particle_Data with a type, image, position, countdown, facing, size, velocity and alpha. The
 * player's weapon paths choose a spread from Player_Weapon_BulletType and send each pellet
 * direction to Create_A_Particle_Bullet_MultiDirection, which places the bullet relative to
 * Player_X, Player_Y and Player_Direction_X. Compound effects such as baddie splits, fireballs and
 * dust puffs loop over the single-particle creators, so one call can fill many slots at once. Most
 * random jitter comes from the shared G_Random field.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Blaster
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Adds two muzzle flashes, then builds pellet directions from Player_Gun_Angle in
        /// 45-degree steps. The X component is mirrored by Player_Direction_X, so the same angle
        /// aims left or right with facing. For example, angle 1 facing left gives X = -cos 45° ≈
        /// -0.707 and Y = sin 45° ≈ 0.707. Bullet types above 3 get only the flashes from this
        /// method.
        /// </summary>
        private void Create_A_Particle_Bullet_Player()
        {
            // The two flashes sit two units apart on both axes, so they overlap into one thicker
            // flash in front of the player.
            Create_A_Particle_GunFlash(new Vector2(Player_X, Player_Y) + new Vector2(Player_Direction_X * 70, -49), Player_Direction_X, 64);
            Create_A_Particle_GunFlash(new Vector2(Player_X, Player_Y) + new Vector2(Player_Direction_X * 68, -51), Player_Direction_X, 64);

            Vector2 Mouse_WorldAngle = new Vector2(0, 0);

            // Any value of 1 or less, including 0 and negatives, takes the single straight pellet
            // path.
            if (Player_Weapon_BulletType <= 1) // pistol
            {
                Mouse_WorldAngle.X = (Player_Direction_X * (float)Math.Cos(MathHelper.ToRadians(Player_Gun_Angle * 45)));//45 degree intervals
                Mouse_WorldAngle.Y = (float)Math.Sin(MathHelper.ToRadians(Player_Gun_Angle * 45));//45 degree intervals

                Create_A_Particle_Bullet_MultiDirection(Mouse_WorldAngle);

                // Next(1000) returns 0 to 999, so smoke appears on about 90% of shots.
                if (G_Random.Next(1000) < 900)
                {
                    // The smoke is placed 24 units along the aim direction from a point just
                    // behind and above the player. Both calls pass identical arguments, so the two
                    // puffs start together.
                    Create_A_Particle_GunSmoke_1(((Mouse_WorldAngle * 24)) + new Vector2(Player_X, Player_Y) + new Vector2(Player_Direction_X * -6, -56), Player_Direction_X);
                    Create_A_Particle_GunSmoke_1(((Mouse_WorldAngle * 24)) + new Vector2(Player_X, Player_Y) + new Vector2(Player_Direction_X * -6, -56), Player_Direction_X);
                }
            }

            if (Player_Weapon_BulletType == 2)//Riffle
            {
                // X uses a -5 degree offset but Y uses -3, so the vector is slightly off unit
                // length. At angle 0 it is about (0.996, -0.052). Its spawn offset and speed are
                // therefore marginally below those of a true unit vector.
                Mouse_WorldAngle.X = (Player_Direction_X * (float)Math.Cos(MathHelper.ToRadians(-5 + Player_Gun_Angle * 45)));//45 degree intervals
                Mouse_WorldAngle.Y = (float)Math.Sin(MathHelper.ToRadians(-3 + Player_Gun_Angle * 45));//45 degree intervals
                Create_A_Particle_Bullet_MultiDirection(Mouse_WorldAngle);

                // Mirror of the first rifle pellet with +5 and +3 offsets, giving two pellets that
                // fan out slightly above and below the aim line.
                Mouse_WorldAngle.X = (Player_Direction_X * (float)Math.Cos(MathHelper.ToRadians(5 + Player_Gun_Angle * 45)));//45 degree intervals
                Mouse_WorldAngle.Y = (float)Math.Sin(MathHelper.ToRadians(3 + Player_Gun_Angle * 45));//45 degree intervals
                Create_A_Particle_Bullet_MultiDirection(Mouse_WorldAngle);
                if (G_Random.Next(1000) < 900)
                {
                    // Mouse_WorldAngle still holds the second pellet's direction here, so the
                    // smoke lines up with that pellet and not with the centre of the spread.
                    Create_A_Particle_GunSmoke_1(((Mouse_WorldAngle * 24)) + new Vector2(Player_X, Player_Y) + new Vector2(Player_Direction_X * -6, -56), Player_Direction_X);
                    Create_A_Particle_GunSmoke_1(((Mouse_WorldAngle * 24)) + new Vector2(Player_X, Player_Y) + new Vector2(Player_Direction_X * -6, -56), Player_Direction_X);
                }
            }

            if (Player_Weapon_BulletType == 3)//shotgun
            {
                Mouse_WorldAngle.X = (Player_Direction_X * (float)Math.Cos(MathHelper.ToRadians(Player_Gun_Angle * 45)));//45 degree intervals
                Mouse_WorldAngle.Y = (float)Math.Sin(MathHelper.ToRadians(Player_Gun_Angle * 45));//45 degree intervals
                Create_A_Particle_Bullet_MultiDirection(Mouse_WorldAngle);

                // Shotgun pellets use -5, 0 and +5 degrees applied to both components, so each
                // pellet direction is a unit vector.
                Mouse_WorldAngle.X = (Player_Direction_X * (float)Math.Cos(MathHelper.ToRadians(-5 + Player_Gun_Angle * 45)));//45 degree intervals
                Mouse_WorldAngle.Y = (float)Math.Sin(MathHelper.ToRadians(-5 + Player_Gun_Angle * 45));//45 degree intervals
                Create_A_Particle_Bullet_MultiDirection(Mouse_WorldAngle);

                Mouse_WorldAngle.X = (Player_Direction_X * (float)Math.Cos(MathHelper.ToRadians(5 + Player_Gun_Angle * 45)));//45 degree intervals
                Mouse_WorldAngle.Y = (float)Math.Sin(MathHelper.ToRadians(5 + Player_Gun_Angle * 45));//45 degree intervals
                Create_A_Particle_Bullet_MultiDirection(Mouse_WorldAngle);
                if (G_Random.Next(1000) < 900)
                {
                    // As with the rifle, the smoke follows the last (+5 degree) pellet's
                    // direction.
                    Create_A_Particle_GunSmoke_1(((Mouse_WorldAngle * 24)) + new Vector2(Player_X, Player_Y) + new Vector2(Player_Direction_X * -6, -56), Player_Direction_X);
                    Create_A_Particle_GunSmoke_1(((Mouse_WorldAngle * 24)) + new Vector2(Player_X, Player_Y) + new Vector2(Player_Direction_X * -6, -56), Player_Direction_X);
                }

            }
        }

        // Create A Particle - Bullet_Player
        private void Create_A_Particle_Bullet()//use leftmouse clicked
        {
            // Uses fixed direction vectors that ignore Player_Gun_Angle, and adds no flashes or
            // smoke. A type above 4 fires nothing.
            if (Player_Weapon_BulletType <= 1) // pistol
            {
                Create_A_Particle_Bullet_MultiDirection(new Vector2(Player_Direction_X, 0));
            }
            else if (Player_Weapon_BulletType == 2) // riffle
            {
                // (±1, 0.115) has a length of about 1.0066, so these pellets spawn a little
                // farther out and travel a little faster than a (±1, 0) pellet.
                Create_A_Particle_Bullet_MultiDirection(new Vector2(Player_Direction_X, -0.115f));
                Create_A_Particle_Bullet_MultiDirection(new Vector2(Player_Direction_X, 0.115f));
            }
            else if (Player_Weapon_BulletType == 3) //shotgun
            {
                Create_A_Particle_Bullet_MultiDirection(new Vector2(Player_Direction_X, -0.155f));
                Create_A_Particle_Bullet_MultiDirection(new Vector2(Player_Direction_X, 0));
                Create_A_Particle_Bullet_MultiDirection(new Vector2(Player_Direction_X, 0.155f));
            }
            else if (Player_Weapon_BulletType == 4) //Machine Gun
            {
                // The machine gun also fires straight up and straight down whatever the facing,
                // plus three forward pellets, five bullets in all.
                Create_A_Particle_Bullet_MultiDirection(new Vector2(0, -1));
                Create_A_Particle_Bullet_MultiDirection(new Vector2(Player_Direction_X, -0.125f));
                Create_A_Particle_Bullet_MultiDirection(new Vector2(Player_Direction_X, 0));
                Create_A_Particle_Bullet_MultiDirection(new Vector2(Player_Direction_X, 0.125f));
                Create_A_Particle_Bullet_MultiDirection(new Vector2(0, 1));
            }
        }

        /// <summary>
        /// Shared spawner for player bullets. Direction sets both the spawn offset (times 22) and
        /// the per-tick velocity (times 32), so a longer vector moves the start point out and
        /// speeds the bullet up together. For example, with Player_X 100, facing right and
        /// Direction (1, 0.115), Coords become (86 + 22, Y - 53 + 2.53) = (108, Y - 50.47) and
        /// Velocity becomes (32, 3.68).
        /// </summary>
        private void Create_A_Particle_Bullet_MultiDirection(Vector2 Direction)
        {
            // Each call claims one slot index and overwrites the fields below in that slot.
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_BULLET_1;
            // The existing comment lists 25 and 26 as alternatives. Only 27 is used here.
            Particle_Data[Px].Image = 27;//25 large red blaze, 26 large blue blaze 27 standard blaze

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = new Vector2(Player_X + (Player_Direction_X * -14), Player_Y - 53);

            // Add Extra Coord Movement to allow for rifle / shotgun expansion // 
            Particle_Data[Px].Coords += (Direction * 22);
            // Bullets get a countdown of 30, far shorter than the grenade's 200.
            Particle_Data[Px].CountDown = 30;
            // Facing comes from the player and not from Direction, so the machine gun's vertical
            // pellets still carry the player's facing.
            Particle_Data[Px].DirectionX = Player_Direction_X;
            Particle_Data[Px].Size = 80;
            Particle_Data[Px].Velocity = Direction * 32;
            Particle_Data[Px].AlphaValue = 1.0f;
        }//End Function
        #region Create_A_Particle_Bullet_Baddie

        //Create A Particle - Bullet - Baddie - 1 = Blue Light
        private void Create_A_Particle_Bullet_Baddie_1(Vector2 Coords, Vector2 BulletDirection)
        {
            // The facing sign is taken from the bullet's X velocity. An X of exactly 0 counts as
            // facing right (+1).
            int Direction = 1;
            if (BulletDirection.X < 0) Direction = -1;
            int Px = Find_Particle_Space();
            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_BULLET_BADDIE_1;
            Particle_Data[Px].Image = 4;
            Particle_Data[Px].Coords = Coords;
            // Baddie bullets get a countdown of 80.
            Particle_Data[Px].CountDown = 80;
            Particle_Data[Px].DirectionX = Direction;
            Particle_Data[Px].Size = 12f;
            // The caller's vector is stored unscaled, so its length is the bullet's movement per
            // tick.
            Particle_Data[Px].Velocity = BulletDirection;
            Particle_Data[Px].AlphaValue = 1.0f;
        }//End function

        #endregion Create_A_Particle_Bullet_Baddie
        #region Create_A_Particle_Baddie_Hit_Bullet

        /// <summary>
        /// A stationary hit marker placed 40 units above the given point.
        /// </summary>
        private void Create_A_Particle_Baddie_Hit_Bullet(Vector2 Coord_pxpy)
        {
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_BADDIE_HIT_1;
            Particle_Data[Px].Image = 1;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = Coord_pxpy + new Vector2(0, -40);
            Particle_Data[Px].CountDown = 30;
            // The marker takes its facing from the player, not from the baddie that was hit.
            Particle_Data[Px].DirectionX = Player_Direction_X;
            Particle_Data[Px].Size = 32;
            Particle_Data[Px].Velocity = new Vector2(0, 0);
            Particle_Data[Px].AlphaValue = 1.0f;
        }//End function
        #endregion Create_A_Particle_Baddie_Hit_Bullet
        #region Create_A_Particle_Circualr_Saw

        /// <summary>
        /// The saw contact spark sits 40 units ahead of the player at gun height and does not move.
        /// </summary>
        private void Create_A_Particle_Circular_Saw_ContactPoint() //use leftmouse clicked
        {
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_CRCULAR_SAW_1;
            Particle_Data[Px].Image = 11;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = new Vector2(Player_X + (Player_Direction_X) * 40, Player_Y - 56);
            // A countdown of 3 is the shortest in this file, so the spark is very short-lived.
            Particle_Data[Px].CountDown = 3;
            Particle_Data[Px].DirectionX = Player_Direction_X;
            Particle_Data[Px].Size = 16;
            Particle_Data[Px].Velocity = new Vector2(0, 0);
            Particle_Data[Px].AlphaValue = 1.0f;
        }
        #endregion Create_A_Particle_Circualr_Saw

        //Create A Particle - Fire
        private void Create_A_Particle_Fire_1(Vector2 Start_Coords)
        {
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_FIRE_1;
            Particle_Data[Px].Image = 14;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = Start_Coords;
            // Fire_1 velocity: Next(10) - 5 gives X from -5 to 4, and Next(8) - 20 gives Y from
            // -20 to -13, so the flame mostly rises with a little sideways scatter.
            Particle_Data[Px].CountDown = 50;
            Particle_Data[Px].DirectionX = 1;
            Particle_Data[Px].Size = 64;
            Particle_Data[Px].Velocity = new Vector2(G_Random.Next(10) - 5, G_Random.Next(8) - 20);
            Particle_Data[Px].AlphaValue = 1.0f;
        }

        //Create A Particle - Fire
        private void Create_A_Particle_Fire_2(Vector2 Start_Coords)
        {
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_FIRE_2;
            Particle_Data[Px].Image = 14;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = Start_Coords;
            Particle_Data[Px].CountDown = 50;
            Particle_Data[Px].DirectionX = 1;
            // Same motion and countdown as Fire_1 but size 96 instead of 64, with its own particle
            // type.
            Particle_Data[Px].Size = 96;
            Particle_Data[Px].Velocity = new Vector2(G_Random.Next(10) - 5, G_Random.Next(8) - 20);
            Particle_Data[Px].AlphaValue = 1.0f;
        }

        //Create A Particle - Fire
        private void Create_A_Particle_Fire_3(Vector2 Start_Coords, Vector2 Velocity)
        {
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_FIRE_3;
            Particle_Data[Px].Image = 14;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = Start_Coords;
            Particle_Data[Px].CountDown = 50;
            Particle_Data[Px].DirectionX = 1;
            Particle_Data[Px].Size = 24;
            // Keeps the caller's velocity and adds Y jitter from -2 to 1 only.
            Particle_Data[Px].Velocity = (Velocity) + new Vector2(0, G_Random.Next(4) - 2);
            Particle_Data[Px].AlphaValue = 1.0f;
        }

        /// <summary>
        /// Reuses the PARTICLE_FIRE_3 type but with image 3 and size 64.
        /// </summary>
        private void Create_A_Particle_Fire_4_BaddieFire(Vector2 Start_Coords, Vector2 Velocity)
        {
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_FIRE_3;
            Particle_Data[Px].Image = 3;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = Start_Coords;
            Particle_Data[Px].CountDown = 50;
            Particle_Data[Px].DirectionX = 1;
            Particle_Data[Px].Size = 64;
            // Adds jitter from -4 to 3 on both axes to the caller's velocity.
            Particle_Data[Px].Velocity = (Velocity) + new Vector2(G_Random.Next(8) - 4, G_Random.Next(8) - 4);
            Particle_Data[Px].AlphaValue = 1.0f;
        }

        //Create A Particle - Bunsen Blue Fire
        private void Create_A_Particle_Fire_Bunsen(Vector2 Start_Coords)
        {
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_FIRE_BUNSEN;
            Particle_Data[Px].Image = 13;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = Start_Coords;
            Particle_Data[Px].CountDown = 20;
            Particle_Data[Px].DirectionX = 1;
            Particle_Data[Px].Size = 48;
            // Next(5) + 5 is 5 to 9, and negating it gives a straight upward speed of 5 to 9 with
            // no sideways drift.
            Particle_Data[Px].Velocity = new Vector2(0, -(G_Random.Next(5) + 5));
            Particle_Data[Px].AlphaValue = 1.0f;
        }

        //Create A Particle - Grenade Launcher_Bullet
        private void Create_A_Particle_GrenadeLauncher_Bullet() //use leftmouse clicked
        {
            // The grenade starts 28 units ahead of the player and 65 up.
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_BULLET_2;
            Particle_Data[Px].Image = 2;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = new Vector2(Player_X + (Player_Direction_X * 28), Player_Y - 65);
            // A countdown of 200 is far longer than a normal bullet's 30.
            Particle_Data[Px].CountDown = 200;
            Particle_Data[Px].DirectionX = Player_Direction_X;
            Particle_Data[Px].Size = 20;
            // The launch velocity is 8 forward and 7 upward, so the grenade leaves on an upward
            // slant.
            Particle_Data[Px].Velocity = new Vector2(Player_Direction_X * 8, -7);
            Particle_Data[Px].AlphaValue = 1.0f;
        }

        //Create A Particle - Grenade Launcher_Bullet_Trail
        private void Create_A_Particle_GrenadeLauncher_Bullet_Trail(Vector2 Start_Coords) //use leftmouse clicked
        {
            // Each trail puff is a small PARTICLE_FIRE_1 with a countdown of 10 that drifts
            // straight up at 2 per tick.
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_FIRE_1;
            Particle_Data[Px].Image = 14;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = new Vector2(Start_Coords.X, Start_Coords.Y);
            Particle_Data[Px].CountDown = 10;
            // DirectionX is 0 here, unlike most creators, which use 1 or the player's facing.
            Particle_Data[Px].DirectionX = 0;
            Particle_Data[Px].Size = 20;
            Particle_Data[Px].Velocity = new Vector2(0, -2);
            Particle_Data[Px].AlphaValue = 1.0f;
        }
        //Create A Particle - Orb_1
        private void Create_A_Particle_Orb_1(Vector2 Coord_pxpy)
        {
            // A stationary orb with a countdown of 130 that takes its facing from the player.
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_ORB_1;
            Particle_Data[Px].Image = 1;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = Coord_pxpy;
            Particle_Data[Px].CountDown = 130;
            Particle_Data[Px].DirectionX = Player_Direction_X;
            Particle_Data[Px].Size = 64;
            Particle_Data[Px].Velocity = new Vector2(0, 0);
            Particle_Data[Px].AlphaValue = 1.0f;
        }
        /// <summary>
        /// The caller supplies the particle type directly, so one creator serves every XP type
        /// value.
        /// </summary>
        private void Create_A_Particle_XP(int Particle_Class_XP_Value, Vector2 Coords)
        {
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Particle_Class_XP_Value;
            Particle_Data[Px].Image = 1;

            // Above a CountDown of 70 it rises and grows, then slows and fades.
            Particle_Data[Px].Coords = Coords;
            // Starts at 100, which gives 30 ticks above the 70 threshold named in the comment
            // above.
            Particle_Data[Px].CountDown = 100;
            Particle_Data[Px].DirectionX = 1;
            Particle_Data[Px].Size = 64;
            Particle_Data[Px].Velocity = new Vector2(0, 0);
            Particle_Data[Px].AlphaValue = 1.0f;
        }//End function

        /// <summary>
        /// Coords are passed by value, so snapping them here does not change the caller's vector.
        /// </summary>
        private void Create_A_Particle_Switch_1(Vector2 Coords)
        {
            //Switches are rounded into panel x/y's
            int c = (int)(Coords.X / 64);
            // Snaps X to the centre of its 64-unit cell. For example, 130 gives 130 / 64 = 2, then
            // 2 * 64 + 32 = 160.
            c = c * 64 + 32;
            Coords.X = c;

            // The int cast truncates toward zero, so a negative coordinate such as -10 gives 0 and
            // snaps to the first cell's centre.
            c = (int)((Coords.Y) / 64);
            // The cell centre is lifted by 12. For example, Y 200 gives 3 * 64 + 32 - 12 = 212.
            c = c * 64 + 32 - 12;
            Coords.Y = c;

            Create_A_Particle_Dust_1(Coords);
        } //End function

        private void Create_A_Particle_Dust_1(Vector2 Coords)
        {
            // A local Random is created here and hides the G_Random field for the rest of this
            // method.
            Random G_Random = new Random();
            int Px = 0;

            // Ten smoke puffs are placed at the same point and told apart only by their random
            // velocities.
            for (int Loop = 0; Loop < 10; Loop++)
            {
                Px = Find_Particle_Space();

                Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_GUN_SMOKE_1;
                Particle_Data[Px].Image = 1;

                // do the bullet spawn x/y starting pos
                Particle_Data[Px].Coords = Coords;
                Particle_Data[Px].CountDown = 40;
                Particle_Data[Px].DirectionX = 1;
                Particle_Data[Px].Size = 24;
                // Next(100) / 100f is 0 to 0.99, giving X from 0.5 down to -0.49. Next(200) / 100f
                // gives Y from -0.25 down to -2.24, so the puffs spread sideways and drift upward.
                Particle_Data[Px].Velocity = new Vector2(0.5f - (float)(G_Random.Next(100) / 100f), -0.25f - (float)(G_Random.Next(200) / 100f));
                // The puffs start at 0.7 alpha instead of 1.0.
                Particle_Data[Px].AlphaValue = 0.7f;
            }
            
        }//End function

        private void Create_A_Particle_Player_Bullet_Trail(Vector2 Coords, Vector2 Velocity)
        {
            int Px = 0;

            // All ten particles get identical coords and velocity, so they stack exactly on top of
            // each other.
            for (int Loop = 0; Loop < 10; Loop++)
            {
                Px = Find_Particle_Space();

                Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_GUN_SMOKE_1;
                Particle_Data[Px].Image = 1;

                // do the bullet spawn x/y starting pos
                Particle_Data[Px].Coords = Coords;
                Particle_Data[Px].CountDown = 40;
                Particle_Data[Px].DirectionX = 1;
                Particle_Data[Px].Size = 24;
                Particle_Data[Px].Velocity = Velocity;
                Particle_Data[Px].AlphaValue = 0.7f;
            }
        }//End function

        /// <summary>
        /// Each of the 80 passes always adds one Fire_1 at the baddie's position and has a
        /// 100-in-1000 chance of adding a body fragment. That makes 80 flames and about 8 fragments
        /// on average.
        /// </summary>
        private void Create_A_Particle_Baddie_Split_1(int Baddie_Ref)
        {
            for (int Loop = 0; Loop < 80; Loop++)
            {
                if (G_Random.Next(1000) < 100) Create_A_Particle_Baddie_Split_1_Part_1(Baddie_Ref);
                Create_A_Particle_Fire_1(Baddie_Data[Baddie_Ref].Coords);
            }
        }

        private void Create_A_Particle_FireBall_2(Vector2 Start_Coords)
        {
            // Forty Fire_2 particles start at one point, and their random velocities spread them
            // into a ball.
            for (int Loop = 0; Loop < 40; Loop++)
            {
                Create_A_Particle_Fire_2(Start_Coords);
            }
        }//End function

        /// <summary>
        /// A fragment copies the baddie's own image and position so the pieces look like the baddie
        /// breaking apart.
        /// </summary>
        private void Create_A_Particle_Baddie_Split_1_Part_1(int Baddie_Ref)
        {
            int Px = Find_Particle_Space();

            Particle_Data[Px].TypeOfParticle = Class_Particles.PARTICLE_BADDIE_PARTS_1;
            Particle_Data[Px].Image = Baddie_Data[Baddie_Ref].Image;

            // do the bullet spawn x/y starting pos
            Particle_Data[Px].Coords = Baddie_Data[Baddie_Ref].Coords;
            Particle_Data[Px].CountDown = 130;
            Particle_Data[Px].DirectionX = 0;
            Particle_Data[Px].Size = 32;
            // Next(8) - 4 gives X from -4 to 3, and Next(6) - 10 gives Y from -10 to -5, so
            // fragments are thrown upward with some sideways scatter.
            Particle_Data[Px].Velocity = new Vector2(G_Random.Next(8) - 4, G_Random.Next(6) - 10);
            Particle_Data[Px].AlphaValue = 0.8f;
        }

    }//End Class
}//End Namespace
