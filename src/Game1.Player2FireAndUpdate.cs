/*
 * Handles player two's use of the held power and runs the per-frame game update. When
 * player2.firing is set, player2Fire first writes a packet describing the shot if this machine is
 * a networked non-host. It then picks a branch by comparing player2.power as a string and starts
 * the effect by positioning and activating shared sprite objects such as the bullet, mine,
 * grenade, puck, missiles, tnt, shield and effects, which other update code then moves. Most
 * branches clear the power to "none" so it is used once, and firing is cleared at the end.
 * startLocal begins a local match, and Update routes each frame to menu, lobby, network or local
 * gameplay handling.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Net;

/*
 * v1.0.0.0 - initial distribition version of the game i thought was bug free or close to it.  lol
 * 
 * 
 * 
 * */

namespace mduel
{
    ///////////////////
    /// MT STUFF ////
    /////////////////

    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Does nothing unless player2.firing is true. The effect is chosen by exact string match
        /// on player2.power, and a power that matches no branch (including "none") only gets firing
        /// cleared at the end. The gamer argument is not read in this method.
        /// </summary>
        public void player2Fire(LocalNetworkGamer gamer)
        {
            // this is what will happen when the second player fires

            if (player2.firing == true)
            {

                // send a packet if this comp isn't the server
                if (networkSession != null && !networkSession.IsHost && player2.power != "none")
                {
                    // Field order in the packet is this int 8, then the firing bool, then the
                    // facing string, then one int power code, so whatever reads the packet must
                    // consume them in the same order and types.
                    packetWriter.Write(8);

                    packetWriter.Write(player2.firing);
                    packetWriter.Write(player2.facing);
                    // These are exact, case-sensitive comparisons and at most one can match, so at
                    // most one power code is written. A power string not in this list, such as
                    // "kam" or "fillin", writes no code, and the packet then ends after the facing
                    // string.
                    if (player2.power == "gun")
                    {
                        packetWriter.Write((int)ePowNames.gun);
                    }
                    if (player2.power == "lightning")
                    {
                        packetWriter.Write((int)ePowNames.lightning);
                    }
                    if (player2.power == "grenade")
                    {
                        packetWriter.Write((int)ePowNames.grenade);
                    }
                    if (player2.power == "pMine")
                    {
                        packetWriter.Write((int)ePowNames.pMine);
                    }
                    if (player2.power == "sPuck")
                    {
                        packetWriter.Write((int)ePowNames.sPuck);
                    }
                    if (player2.power == "aStrike")
                    {
                        packetWriter.Write((int)ePowNames.aStrike);
                    }
                    if (player2.power == "tnt")
                    {
                        packetWriter.Write((int)ePowNames.tnt);
                    }
                    if (player2.power == "parachute")
                    {
                        packetWriter.Write((int)ePowNames.parachute);
                    }
                    if (player2.power == "pShield")
                    {
                        packetWriter.Write((int)ePowNames.pShield);
                    }
                    if (player2.power == "transport")
                    {
                        packetWriter.Write((int)ePowNames.transport);
                    }
                    if (player2.power == "invisible")
                    {
                        packetWriter.Write((int)ePowNames.invisible);
                    }
                    if (player2.power == "abilitykill")
                    {
                        packetWriter.Write((int)ePowNames.abilitykill);
                    }
                    if (player2.power == "jumpboots")
                    {
                        packetWriter.Write((int)ePowNames.jumpboots);
                    }
                    if (player2.power == "platkill")
                    {
                        packetWriter.Write((int)ePowNames.platkill);
                    }
                    if (player2.power == "nuke")
                    {
                        packetWriter.Write((int)ePowNames.nuke);
                    }
                    if (player2.power == "skull")
                    {
                        packetWriter.Write((int)ePowNames.skull);
                    }
                    if (player2.power == "freeze")
                    {
                        packetWriter.Write((int)ePowNames.freeze);
                    }
                    if (player2.power == "swap")
                    {
                        packetWriter.Write((int)ePowNames.swap);
                    }
                }
                // end sending packet


                if (player2.power == "gun")
                {
                    // The laser sound plays before the bullet count is checked, so it sounds even
                    // when no bullets remain.
                    soundHandeler("laserSound");

                    // Each shot costs one bullet, and the power reverts to "none" when the count
                    // reaches zero. For example, with 3 bullets the third shot sets bullets to 0
                    // and clears the power.
                    if (player2.bullets > 0)
                    {
                        player2.bullets -= 1;
                        if (player2.facing == "right")
                        {
                            // Facing right, the bullet starts scaleX - 10 pixels to the right of
                            // the player's X and 15 pixels above Pos.Y.
                            bull02.Pos = new Vector2(player2.scaleX + player2.Pos.X - 10, player2.Pos.Y - 15);
                        }
                        else if (player2.facing == "left")
                        {
                            bull02.Pos = new Vector2(player2.Pos.X - screenW - 5, player2.Pos.Y - 15);
                        }
                        // so i dont want to modify the animated1 fire code that was used on the second player
                        // and like i said i have to get another play test in before the mdss deadline
                        if (player2.bullets == 0)
                        {
                            player2.power = "none";
                        }
                        // Hits are tested right here against bull02.colBox within this same call,
                        // so the shot resolves in the frame it is fired.
                        bull02.active = true;

                        // Any bubble that is not already "none" and overlaps the bullet's box is
                        // popped by renaming it to "none". Entries already named "none" are
                        // skipped.
                        for (int i = 0; i < bubbleArray.Length; i++)
                        {
                            if (bubbleArray[i].name != "none")
                            {
                                if (bull02.colBox.Intersects(bubbleArray[i].colBox))
                                {
                                    // gun Bullet will attempt to trip all bubbles as it passes by, 
                                    // slightly higher resolution than left bullet, I have to blame the distance to travel and can't seem to smooth out my code.
                                    bubbleArray[i].name = "none";
                                }
                            }
                        }

                        // A standing player 1 is tested with the full-height colBox and a ducking
                        // or duck-rolling one with colBoxCrouch. In both cases an active p1shield
                        // stops the hit, and otherwise victory(2) is called.
                        if (player1.state != "duck" && player1.state != "duckRoll")
                        {
                            if (bull02.colBox.Intersects(player1.colBox))
                            {
                                if (!p1shield.active)
                                {
                                    // this victory will always be for player 2.. soon to be mulitplayer cuz i know how to do that now.
                                    victory(2);
                                }
                            }
                        } // end not angeled or crouchin
                        else if (player1.state == "duck" || player1.state == "duckRoll")
                        {
                            if (bull02.colBox.Intersects(player1.colBoxCrouch))
                            {
                                if (!p1shield.active)
                                {
                                    // this victory will always be for player 2.. soon to be mulitplayer cuz i know how to do that now.
                                    victory(2);
                                }

                            }
                        }
                        // other wise it uses regular height

						// if they are jumpin with this weapon it will still be in jump mode.. but i really only want it to look if standing or onRope
						// roll, falling, duckroll
						// it will block a shot if jump.. but on rope you both can shoot sometimes.
                        player2.state = "standing";

                        // Firing is also cleared at the end of the method, so this line and the
                        // one at the end leave the same result for a gun shot.
                        player2.firing = false;
                        // so that in update it knows this shiz is clear and we're good to go for the program to show a single shot happened
                        player2.fired = false;
                    }            // end firing at bull02
                }
                else if (player2.power == "pMine" && player2.state != "sJump" && player2.state != "jump")
                {
                    // don't drop a mine if in the air.. too f(inn) hard to move and b not nec's on the target push.

                    soundHandeler("mineBeep");

                    // This branch is taken only when player 2 is not in "jump" or "sJump". In the
                    // air the else-if chain matches nothing else, so the mine power is kept and
                    // only firing is cleared.
                    player2.power = "none";
                    // Each player has one mine object. If it is still active, it is detonated at
                    // its old position through player1Explotion before being moved to the new
                    // spot.
                    if (p2mine.active == true)
                    {
                        player1Explotion(p2mine.Pos);
                    }

                    // The mine lands 22 pixels below Pos.Y and 20 pixels toward the facing side.
                    // For example, a player at (300,200) facing left places it at (280,222).
                    p2mine.Pos = player2.Pos;
                    p2mine.Pos.Y += 22;
                    if (player2.facing == "right")
                    {
                        p2mine.Pos.X += 20;
                    }
                    if (player2.facing == "left")
                    {
                        p2mine.Pos.X -= 20;
                    }

                    // If the mine overlaps a platform, it is snapped to 4 pixels above that
                    // platform's Pos.Y. Null entries are skipped, and when several platforms
                    // overlap, the last one in array order wins.
                    for (int i = 0; i < platArray.Length; i++)
                    {
                        if (platArray[i] != null)
                        {
                            if (p2mine.colBox.Intersects(platArray[i].colBox))
                            {
                                p2mine.Pos.Y = platArray[i].Pos.Y - 4;
                            }
                        }

                    }

                    // Bottom platforms are searched only when noMarsh is true.
                    if (noMarsh == true)
                    {
                        for (int i = 0; i < bottomPlatArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p2mine.colBox.Intersects(bottomPlatArray[i].colBox))
                                {
                                    p2mine.Pos.Y = bottomPlatArray[i].Pos.Y - 4;
                                }
                            }

                        }
                    }

                    p2mine.active = true;

                }
                else if (player2.power == "grenade")
                {
                    // The grenade starts at the player's position with an upward speed of 8 and a
                    // horizontal speed of 4 toward the facing side. An active grenade is simply
                    // repositioned, with no detonation first.
                    player2.power = "none";

                    p2grenade.Pos = player2.Pos;

                    p2grenade.Vel.Y = -8;

                    if (player2.facing == "right")
                    {
                        p2grenade.Vel.X = 4;
                    }
                    if (player2.facing == "left")
                    {
                        p2grenade.Vel.X = -4;
                    }

                    p2grenade.active = true;
                }
                else if (player2.power == "sPuck")
                {
                    player2.power = "none";
                    // As with the mine, an earlier puck that is still active is detonated before
                    // it is reused.
                    if (p2puck.active == true)
                    {
                        player1Explotion(p2puck.Pos);
                    }

                    // The puck slides flat from the player's position at 5 pixels per step toward
                    // the facing side, with Vel.Y zeroed.
                    p2puck.Pos = player2.Pos;

                    if (player2.facing == "right")
                    {
                        p2puck.Vel.X = 5;
                    }

                    if (player2.facing == "left")
                    {
                        p2puck.Vel.X = -5;
                    }
                    p2puck.Vel.Y = 0;

                    p2puck.active = true;
                }
                else if (player2.power == "aStrike")
                {
                    soundHandeler("airSound");

                    player2.power = "none";
                    // Each of the three missiles that is still active is detonated at its current
                    // position before the strike is relaunched.
                    if (p2missle.active == true)
                    {
                        player1Explotion(p2missle.Pos);
                    }
                    if (p2missle02.active == true)
                    {
                        player1Explotion(p2missle02.Pos);
                    }
                    if (p2missle03.active == true)
                    {
                        player1Explotion(p2missle03.Pos);
                    }

                    // All three missiles start above the top of the screen around its centre,
                    // spread 25 pixels apart in X and staggered in Y from -175 to -225.
                    p2missle.Pos = new Vector2(screenW / 2, -200);
                    p2missle02.Pos = new Vector2(screenW / 2 + 25, -225);
                    p2missle03.Pos = new Vector2(screenW / 2 - 25, -175);

                    // Velocity is the lead missile's offset from player 1 divided by 100. For
                    // example, with screenW 800 the lead missile sits at (400,-200), and with
                    // player 1 at (100,300) this gives Vel (3,-5).
                    p2missle.Vel.X = (p2missle.Pos.X - player1.Pos.X) / 100;
                    p2missle.Vel.Y = (p2missle.Pos.Y - player1.Pos.Y) / 100;

                    // Both other missiles copy the lead velocity, so all three move in parallel
                    // and keep their spacing.
                    p2missle02.Vel = p2missle.Vel;
                    p2missle03.Vel = p2missle.Vel;

                    p2missle.active = true;
                    p2missle02.active = true;
                    p2missle03.active = true;

                    // All three rotations use the lead missile's angle to player 1, given in
                    // radians by Atan2 of the Y then X differences.
                    p2missle.setRotation((float)Math.Atan2(p2missle.Pos.Y - player1.Pos.Y, p2missle.Pos.X - player1.Pos.X));
                    p2missle02.setRotation((float)Math.Atan2(p2missle.Pos.Y - player1.Pos.Y, p2missle.Pos.X - player1.Pos.X));
                    p2missle03.setRotation((float)Math.Atan2(p2missle.Pos.Y - player1.Pos.Y, p2missle.Pos.X - player1.Pos.X));
                }
                else if (player2.power == "tnt")
                {
                    // The tnt starts at the player's position and moves 2 pixels per step toward
                    // the facing side. No earlier tnt is detonated first.
                    soundHandeler("tntFuse");

                    player2.power = "none";

                    p2tnt.Pos = player2.Pos;

                    if (player2.facing == "right") { p2tnt.Vel.X = 2; }
                    if (player2.facing == "left") { p2tnt.Vel.X = -2; }

                    p2tnt.active = true;
                }
                else if (player2.power == "kam")
                {
                    // Player 2 becomes the projectile. Velocity is the gap to player 1 divided by
                    // 15. For example, p2 at (100,100) and p1 at (400,250) give Vel (20,10), which
                    // covers the gap in 15 steps of that velocity.
                    player2.power = "none";

                    player2.kam = true;

                    player2.Vel.X = (player2.Pos.X - player1.Pos.X) / -15;
                    player2.Vel.Y = (player2.Pos.Y - player1.Pos.Y) / -15;
                    player2.setRotation((float)Math.Atan2(player2.Pos.Y - player1.Pos.Y, player2.Pos.X - player1.Pos.X));
                }
                else if (player2.power == "parachute")
                {
                    soundHandeler("parachuteSound");
                    // The sound always plays, but the canopy opens only when player 2 is not
                    // standing, ducking, duck-rolling or "onRope". The power is not cleared in
                    // this branch.
                    if (player2.state != "standing" && player2.state != "duck" && player2.state != "duckRoll" && player2.state != "onRope")
                    {

                        // The canopy is drawn 25 pixels above the player.
                        p2parachute.active = true;
                        p2parachute.Pos.X = player2.Pos.X;
                        p2parachute.Pos.Y = player2.Pos.Y - 25;

                        // The fall is slowed to Vel.Y 1 and the state is forced to "jump". Frame 2
                        // or 9 selects the right- or left-facing sprite, and a moving player has
                        // horizontal speed set to 4.
                        player2.Vel.Y = 1;
                        player2.state = "jump";

                        if (player2.Vel.X != 0)
                        {
                            if (player2.facing == "right")
                            {
                                player2.currentFrame = 2;
                                player2.Vel.X = 4;
                            }
                            else if (player2.facing == "left")
                            {
                                player2.currentFrame = 9;
                                player2.Vel.X = -4;
                            }

                        }
                        else
                        {
                            if (player2.facing == "right")
                            {
                                player2.currentFrame = 2;
                            }
                            else if (player2.facing == "left")
                            {
                                player2.currentFrame = 9;
                            }
                        }
                    }
                }
                else if (player2.power == "pShield")
                {
                    // The shield is placed on player 2 with counter 3.
                    soundHandeler("sheildSound");


                    player2.power = "none";
                    p2shield.active = true;
                    p2shield.counter = 3;
                    p2shield.Pos = player2.Pos;
                }
                else if (player2.power == "transport")
                {
                    soundHandeler("transportSound");


                    // A puff is left at the old position. The player then drops from Y 50 at a
                    // random X between 100 and screenW - 100, excluding the upper bound because
                    // Random.Next excludes it.
                    player2.power = "none";
                    p2puff.active = true;
                    p2puff.Pos = player2.Pos;

                    player2.Pos.X = rnd.Next(100, screenW - 100);
                    player2.Pos.Y = 50;
                    player2.state = "falling";
                    // lastState is set to "left" just before the check below, so the frame that
                    // results is 7.
                    player2.lastState = "left";
                    player2.currentFrame = 7;

                    if (player2.lastState == "right")
                    {
                        player2.currentFrame = 0;
                    }
                    else if (player2.lastState == "left")
                    {
                        player2.currentFrame = 7;
                    }

                }
                else if (player2.power == "invisible")
                {
                    // Each fire toggles visibility, and the power is not cleared. The sparkle is
                    // placed at player 1's position when player 2 goes invisible and is switched
                    // off when player 2 reappears.
                    if (player2.visible == true)
                    {
                        player2.visible = false;
                        soundHandeler("invisSound");


                        p2sparkle.active = true;
                        p2sparkle.Pos = player1.Pos;
                    }
                    else if (player2.visible == false)
                    {
                        player2.visible = true;
                        soundHandeler("invisSound");


                        p2sparkle.active = false;
                    }
                }
                else if (player2.power == "abilitykill")
                {
                    //  crud 
                    // inherent bug worth mentioning.  If this is called when player 1 doesn't have the power they will FOREVER have no power.
                    // This will not call if they have no power... active poweruup bubble.. i change to the name=name statment that is used in bubble poof
                    // this will work for playing the sound cuz player 2 is sendign the command

                    soundHandeler("killSound");

                    // set both to none just so player 2 doesn't display their power.  ya know.. same as 1 has and swap uses..

                    player2.power = "none";
                    // Player 1 loses the held power here, and the lines below switch off player
                    // 1's sparkle and lightning effects.
                    player1.power = "none";

                    // The kill effect is shown on player 1, and bubblePoof(3) is called with it.
                    p2abkill.Pos = player1.Pos;
                    p2abkill.active = true;
                    bubblePoof(3);
                    p1sparkle.active = false;
                    p1lightning.active = false;
                }
                else if (player2.power == "jumpboots")
                {
                    // The boots fire only from "standing" or "rope" and give an upward speed of 9.
                    // A player with no horizontal speed becomes "sJump" with frame 27. The power
                    // is kept, so the boots can be reused.
                    if (player2.state == "standing" || player2.state == "rope")
                    {
                        player2.Vel.Y = -9;
                        player2.state = "jump";

                        if (player2.Vel.X == 0)
                        {
                            player2.currentFrame = 27;
                            player2.state = "sJump";
                        }

                        soundHandeler("jumpBootSound");

                    }
                }
                else if (player2.power == "nuke")
                {
                    player2.power = "none";

                    soundHandeler("nukeSound");

                    nukeWhite.active = true;


                    // Each platform collision entry that overlaps neither player is destroyed with
                    // chance 4 in 5, because rnd.Next(1,6) returns 1 to 5 and only a 5 spares it.
                    // recheck is set whenever one is destroyed.
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (!platColArray[i].colBox.Intersects(player1.colBox))
                            {
                                if (!platColArray[i].colBox.Intersects(player2.colBox))
                                {
                                    if (rnd.Next(1, 6) != 5)
                                    {
                                        platKill(i, false, false);
                                        recheck = true; // bug fix for stupid marsh addition
                                    }
                                }


                            }
                        }

                    }

                    // Bottom platforms are culled only when noMarsh is true. rnd.Next(1,3) returns
                    // 1 or 2, so each clear one survives with chance 1 in 2. The null check is on
                    // bottomPlatArray, while the overlap test uses bottomPlatColArray at the same
                    // index.
                    if (noMarsh == true)
                    {
                        for (int i = 0; i < bottomPlatArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (!bottomPlatColArray[i].colBox.Intersects(player1.colBox))
                                {
                                    if (!bottomPlatColArray[i].colBox.Intersects(player2.colBox))
                                    {
                                        if (rnd.Next(1, 3) != 2)
                                        {
                                            platKill(i, true, false);
                                            recheck = true; // bug fix for stupid marsh addition
                                        }
                                    }


                                }
                            }
                        }
                    }

                }
                else if (player2.power == "fillin")
                {
                    // This branch only consumes the power.
                    player2.power = "none";
                }
                else if (player2.power == "swap")
                {
                    soundHandeler("swapSound");

                    // When player 1 holds no power, an active player 1 shield is the only thing
                    // that can be taken. It is switched off and player 2 is given pShield to use
                    // on a later fire. Otherwise player 2 simply loses the swap.
                    if (player1.power == "none")
                    {
                        if (p1shield.active)
                        {
                            p1shield.active = false;
                            player2.power = "pShield";

                            // p1 will call the pShield command so it can do sound and do i really need shield anim? no, ill programm
                            // the color

                        }
                        else
                        {
                            player2.power = "none";
                        }
                    }
                    else
                    {

                        // Player 1's power is kept in swapEffect.power while both players' powers
                        // are cleared. The swap sprite then launches from ply1Has's position at
                        // Vel.X 17 with swapOn set.
                        swapEffect.power = player1.power;
                        player1.visible = true;
                        player1.power = "none";
                        player2.power = "none";
                        if (swapEffect.power == "gun")
                        {
                            // For a gun, player 2 takes over player 1's remaining bullet count.
                            player2.bullets = player1.bullets;
                        }
                        else if (p1parachute.active)
                        {
                            p1parachute.active = false;
                        }
                        if (swapEffect.power == "invisible")
                        {
                            player1.visible = true;
                            p1sparkle.active = false;
                        }
                        else if (swapEffect.power == "lightning")
                        {
                            // Lightning is moved by turning off player 1's effect and turning on
                            // player 2's.
                            p1lightning.active = false;

                            p2lightning.active = true;
                        }

                        swapEffect.active = true;
                        swapEffect.Pos = ply1Has.Pos;
                        swapEffect.Vel.X = 17;
                        swapOn = true;
                    }
                }

                // Firing is cleared on every path, so one press is handled once even when its
                // branch did nothing.
                player2.firing = false;

            } // end what happends when the dick decides to fire


        }


        /// <summary>
        /// Starts a local match by turning the game on and unpausing, switching menu music off,
        /// showing timed screen 1 and building the level with populateWorld. Both scores are reset
        /// after the world is populated.
        /// </summary>
        public void startLocal()
        {
            gameOn = true;
            paused = false;

            backgroundMusic("MenuOff");
            timedScreen(1);
            populateWorld();
            plyr1Score = 0;
            plyr2Score = 0;
        }

        /// <summary>
        /// Input is read first each frame. Then exactly one route runs: with no session, the menu
        /// animates and takes input only while the game is off; in the lobby, lobby input is
        /// handled; otherwise the network session is updated. base.Update runs last.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            UpdateInput();


            // handel the menu and lobby updates etc for screen 1

            if (networkSession == null)
            {
                // i shouldn't have to do a thing here except have a wait for MP mode..  there is
                // no fighting in the lobby
                if (gameOn == false)
                {
                    // These menu sprites are animated only on the menu, while no session exists
                    // and gameOn is false.
                    select.handleSpriteMovement(gameTime);
                    fp1.handleSpriteMovement(gameTime);
                    fp2.handleSpriteMovement(gameTime);
                    fp3.handleSpriteMovement(gameTime);

                    // The easter sprite moves only while it is active.
                    if (easter01.active == true)
                    {
                        easter01.handleSpriteMovement(gameTime);
                    }

                    for (int i = 0; i < menuBubbles.Length; i++)
                    {
                        menuBubbles[i].handleSpriteMovement(gameTime);
                    }
                    handelMenuInput();

                }
            }
            else if (networkSession.SessionState == NetworkSessionState.Lobby)
            {
                HandleLobbyInput();
            }
            else
            {
                // During a networked game, play is driven from updateNetworkSession. Menu input is
                // still handled while the game is off or paused.
                updateNetworkSession(gameTime);

                if (gameOn == false || paused)
                {
                    handelMenuInput();
                }
            }

            // Update player

            if (networkSession == null && gameOn == true && paused == false)
            {
                // Local gameplay runs only with no session, the game on and not paused. It passes
                // null where a network gamer would go.
                UpdateGameStuff(gameTime, null);
            }

            base.Update(gameTime);

        }

    }
}
