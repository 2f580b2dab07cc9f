/*
 * Ends rounds and carries out power-ups for a two-player duel inside the partial Game1 class,
 * working on shared Game1 fields such as player1, player2, the effect objects, the platform arrays
 * and packetWriter. player1Fire runs once per fire request and branches on the string in
 * player1.power; a gun hit calls victory, and nuke calls platKill. victory scores the round,
 * starts the winner and loser animations, clears powers and bubbles, and finishes with
 * deactiveAll. splash and splashUp pick a water column and pass its index to SplashW, while the
 * two explosion helpers fill the first free of three effect slots per player. In a network
 * session, round ends, platform removals and host fire events are written to packetWriter as an
 * int message code followed by their data.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using System;

namespace mduel
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Scores a round for player (1 or 2), hides both fighters and starts the end-of-round
        /// effects; any other value skips both scoring branches but still clears powers, bubbles
        /// and effects and, in a network session, writes the message.
        /// </summary>
        public void victory(int player)
        {
            // The whole method does nothing unless neither player's state is "dead" or "dying", so
            // a call made while a death is already under way is ignored.
            if (player1.state != "dead" && player1.state != "dying" &&  player2.state != "dead" && player2.state != "dying")
            {
                // Both fighters are hidden because the playerVic and playerDeath sprites set up
                // below take their place on screen.
                player1.visible = false;
                player2.visible = false;
                // Player 1 wins only while playerVic is not already running; the loser is marked
                // through player2.dying rather than by changing its state.
                if (player == 1 && playerVic.active == false && player1.state != "dead" && player1.state != "dying" && player2.state != "dead" && player2.state != "dying")
                {
                    plyr1Score++;
                    player2.dying = true;
                    // With a network session the pH color and model fields dress player 1's winner
                    // sprite, otherwise p1Col and p1Mod do; the chosen index must be within
                    // pColors.
                    if (networkSession != null)
                    {
                        playerVic.setColor(pColors[pHCol]);
                        playerVic.setModelNum(pHMod);
                    }
                    else
                    {
                        playerVic.setColor(pColors[p1Col]);
                        playerVic.setModelNum(p1Mod);
                    }
                    playerVic.currentFrame = 0;
                    playerVic.active = true;
                    playerVic.Pos = player1.Pos;
                    // The death animation plays only with the marsh present (noMarsh false) and
                    // the loser above the lower seventh of the screen, since smaller Y is higher
                    // in XNA screen space; for example screenH 700 gives a limit of 600, so a
                    // loser at Y 650 gets no death animation.
                    if (noMarsh == false && player2.Pos.Y < (screenH / 7) * 6)
                    {
                        if (networkSession != null)
                        {
                            playerDeath.setColor(pColors[pCCol]);
                            playerDeath.setModelNum(pCMod);
                        }
                        else
                        {
                            playerDeath.setColor(pColors[p2Col]);
                            playerDeath.setModelNum(p2Mod);
                        }
                        playerDeath.currentFrame = 0;
                        playerDeath.active = true;
                        playerDeath.Pos = player2.Pos;
                        // fdeath is a one-shot flag: it adds playerFDeath on top of the death
                        // animation at the same spot and is cleared, so later rounds skip it
                        // unless it is set again.
                        if (fdeath == true)
                        {
                            playerFDeath.setModelNum(p2Mod);
                            playerFDeath.currentFrame = 0;
                            playerFDeath.active = true;
                            playerFDeath.Pos = playerDeath.Pos;
                            fdeath = false;
                        }
                        soundHandeler("deadSound");
                    }
                    else if (player2.power == "lightning")
                    {
                        p2puff.Pos = player2.Pos;
                        p2puff.Pos.Y += 10;
                        p2puff.active = true;
                    }
                }
                else if (player == 2 && playerDeath.active == false)
                {
                    plyr2Score++;
                    player1.dying = true;
                    // In a network session the pC fields dress player 2's winner sprite, otherwise
                    // p2Col and p2Mod.
                    if (networkSession != null)
                    {
                        playerVic.setModelNum(pCMod);
                        playerVic.setColor(pColors[pCCol]);
                    }
                    else
                    {
                        playerVic.setModelNum(p2Mod);
                        playerVic.setColor(pColors[p2Col]);
                    }
                    playerVic.currentFrame = 0;
                    playerVic.active = true;
                    playerVic.Pos = player2.Pos;
                    // Same lower-seventh test as in player 1's branch, applied to player 1's
                    // position as the loser.
                    if (noMarsh == false && player1.Pos.Y < (screenH / 7) * 6)
                    {
                        if (networkSession != null)
                        {
                            playerDeath.setColor(pColors[pHCol]);
                            playerDeath.setModelNum(pHMod);
                        }
                        else
                        {
                            playerDeath.setColor(pColors[p1Col]);
                            playerDeath.setModelNum(p1Mod);
                        }
                        playerDeath.currentFrame = 0;
                        playerDeath.active = true;
                        playerDeath.Pos = player1.Pos;
                        if (fdeath == true)
                        {
                            playerFDeath.setModelNum(p1Mod);
                            playerFDeath.currentFrame = 0;
                            playerFDeath.active = true;
                            playerFDeath.Pos = playerDeath.Pos;
                            fdeath = false;
                        }
                        soundHandeler("deadSound");

                    }
                    else if (player1.power == "lightning")
                    {
                        p1puff.Pos = player1.Pos;
                        p1puff.Pos.Y += 10;
                        p1puff.active = true;
                    }
                }
                // Powers and every bubble are cleared whichever branch ran, so no item carries
                // over into the next round.
                player1.power = "none";
                player2.power = "none";
                for (int i = 0; i < bubbleArray.Length; i++)
                {
                    bubbleArray[i].active = false;
                }
                // Message code 10 is followed by the winner number; only a non-host sends it from
                // here, reliably and in order to the host, while on the host the values are only
                // written to packetWriter.
                if (networkSession != null)
                {
                    packetWriter.Write(10);
                    packetWriter.Write(player);
                    if (networkSession.IsHost == false)
                    {
                        LocalNetworkGamer gamer = networkSession.LocalGamers[0];
                        gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder, networkSession.Host);
                    }
                }
                // Effects that follow the players, such as shields and parachutes, are switched
                // off last.
                deactiveAll();
            }
        }
        /// <summary>
        /// Switches off the shield, parachute, mine, ice, lightning and sparkle objects of both
        /// players; grenades, pucks, tnt, missiles and explosions are left as they are.
        /// </summary>
        public void deactiveAll()
        {
            p1shield.active = false;
            p1parachute.active = false;
            p1mine.active = false;
            p1ice.active = false;
            p1lightning.active = false;
            p1sparkle.active = false;

            p2shield.active = false;
            p2parachute.active = false;
            p2mine.active = false;
            p2ice.active = false;
            p2lightning.active = false;
            p2sparkle.active = false;
        }

        /// <summary>
        /// Removes platform id from the upper arrays, or from the bottom arrays when lowerLevel is
        /// true, by setting both the sprite entry and the collision entry to null; loops in
        /// player1Fire skip null entries, and an id outside the array makes SetValue throw.
        /// </summary>
        public void platKill(int id, bool lowerLevel, bool called)
        {
            // The host writes message code 9 with the id and the level flag into packetWriter;
            // nothing is sent from this method.
            if (networkSession != null)
            {
                if (networkSession.IsHost == true)
                {
                    packetWriter.Write(9);
                    packetWriter.Write(id);
                    packetWriter.Write(lowerLevel);
                }
            }
            // Local removal happens on the host, in a local game without a session, or whenever
            // called is true; a client calling with called false changes nothing here, which is
            // how nuke in player1Fire calls it.
            if ((networkSession != null && networkSession.IsHost == true ) || called == true || networkSession == null)
            {
                if (lowerLevel == false)
                {
                    platArray.SetValue(null, id);
                    platColArray.SetValue(null, id);
                }
                else if (lowerLevel == true)
                {
                    bottomPlatArray.SetValue(null, id);
                    bottomPlatColArray.SetValue(null, id);
                }
            }
        }
        /// <summary>
        /// Pushes one water column near pos with speed 50, raised to 100 while the winner animation
        /// plays, and plays splashSound; with noMarsh true there is no water effect and no sound.
        /// </summary>
        public void splash(Vector2 pos)
        {
            
            if (noMarsh == false)
            {
                // Picks the first column in array order whose X exceeds pos.X, which is the
                // nearest one to the right when waterArray is ordered by X; for columns at X 0, 10
                // and 20 and pos.X 15, index 2 is picked. If no column lies to the right, nothing
                // splashes and no sound plays.
                for (int i = 0; i < waterArray.Length; i++)
                {
                    if (pos.X < waterArray[i].Pos.X)
                    {
                        
                        if (playerVic.active == false)
                        {
                            SplashW(i, 50);
                        }
                        else
                        {
                            SplashW(i, 100);
                        }

                        splashSound.Play();
                        // Setting i to the length ends the loop after the first match.
                        i = waterArray.Length;
                    }
                }
            }
           
        }
        /// <summary>
        /// xPosition is an index into waterArray, not a coordinate; only the column's vertical
        /// velocity is set, and how it moves afterwards depends on the code that updates
        /// waterArray.
        /// </summary>
        public void SplashW(int xPosition, float speed)
        {
            waterArray[xPosition].Vel.Y = speed;
        }
        /// <summary>
        /// Same column search as splash but with speed -50, the opposite sign, and with no sound
        /// and no noMarsh check.
        /// </summary>
        public void splashUp(Vector2 pos)
        {
            for (int i = 0; i < waterArray.Length; i++)
            {
                if (pos.X < waterArray[i].Pos.X)
                {
                    SplashW(i, -50);
                    i = waterArray.Length;
                }
            }
        }
        /// <summary>
        /// pos is a copy of the Vector2 struct, so lifting it 10 pixels does not move the caller's
        /// value; the first inactive of player 1's three explosion slots is used, and when all
        /// three are active the request is dropped.
        /// </summary>
        public void player1Explotion(Vector2 pos)
        {
            pos.Y -= 10;
            if (p1explosion.active == false)
            {
                p1explosion.active = true;
                p1explosion.Pos = pos;
            }
            else if (p1explosion02.active == false)
            {
                p1explosion02.active = true;
                p1explosion02.Pos = pos;
            }
            else if (p1explosion03.active == false)
            {
                p1explosion03.active = true;
                p1explosion03.Pos = pos;
            }
        }

        /// <summary>
        /// Player 2 counterpart of player1Explotion, using the p2 explosion slots with the same
        /// 10-pixel lift and the same drop-when-full rule.
        /// </summary>
        public void player2Explotion(Vector2 pos)
        {
            pos.Y -= 10;
            if (p2explosion.active == false)
            {
                p2explosion.active = true;
                p2explosion.Pos = pos;
            }
            else if (p2explosion02.active == false)
            {
                p2explosion02.active = true;
                p2explosion02.Pos = pos;
            }
            else if (p2explosion03.active == false)
            {
                p2explosion03.active = true;
                p2explosion03.Pos = pos;
            }
        }

        /// <summary>
        /// Carries out player1's held power when player1.firing is true, branching on the power
        /// string; most branches use the item up by setting power to "none", while parachute,
        /// invisible and jumpboots keep it so the same power can be fired again.
        /// </summary>
        public void player1Fire()
        {
            if (player1.firing == true)
            {
                if (networkSession != null)
                {
                    // Only the host reports fires, as message code 3 followed by firing, the
                    // facing string and the power as an ePowNames int; with no power held nothing
                    // is written.
                    if (networkSession.IsHost == true)
                    {
                        if (player1.power != "none")
                        {
                            packetWriter.Write(3);
                            packetWriter.Write(player1.firing);
                            packetWriter.Write(player1.facing);
                            if (player1.power == "gun")
                            {
                                packetWriter.Write((int)ePowNames.gun);
                            }
                            else if (player1.power == "lightning")
                            {
                                packetWriter.Write((int)ePowNames.lightning);
                            }
                            else if (player1.power == "grenade")
                            {
                                packetWriter.Write((int)ePowNames.grenade);
                            }
                            else if (player1.power == "pMine")
                            {
                                packetWriter.Write((int)ePowNames.pMine);
                            }
                            else if (player1.power == "sPuck")
                            {
                                packetWriter.Write((int)ePowNames.sPuck);
                            }
                            else if (player1.power == "aStrike")
                            {
                                packetWriter.Write((int)ePowNames.aStrike);
                            }
                            else if (player1.power == "tnt")
                            {
                                packetWriter.Write((int)ePowNames.tnt);
                            }
                            else if (player1.power == "parachute")
                            {
                                packetWriter.Write((int)ePowNames.parachute);
                            }
                            else if (player1.power == "pShield")
                            {
                                packetWriter.Write((int)ePowNames.pShield);
                            }
                            else if (player1.power == "transport")
                            {
                                packetWriter.Write((int)ePowNames.transport);
                            }
                            else if (player1.power == "invisible")
                            {
                                packetWriter.Write((int)ePowNames.invisible);
                            }
                            else if (player1.power == "abilitykill")
                            {
                                packetWriter.Write((int)ePowNames.abilitykill);
                            }
                            else if (player1.power == "jumpboots")
                            {
                                packetWriter.Write((int)ePowNames.jumpboots);
                            }
                            else if (player1.power == "platkill")
                            {
                                packetWriter.Write((int)ePowNames.platkill);
                            }
                            else if (player1.power == "nuke")
                            {
                                packetWriter.Write((int)ePowNames.nuke);
                            }
                            else if (player1.power == "skull")
                            {
                                packetWriter.Write((int)ePowNames.skull);
                            }
                            else if (player1.power == "freeze")
                            {
                                packetWriter.Write((int)ePowNames.freeze);
                            }
                            else if (player1.power == "swap")
                            {
                                packetWriter.Write((int)ePowNames.swap);
                            }
                        }
                    }
                }
                // The laser sound plays on every gun fire, even with no bullets left; a shot is
                // taken only when bullets is above zero.
                if (player1.power == "gun")
                {
                    soundHandeler("laserSound");
                    if (player1.bullets > 0)
                    {
                        player1.bullets--;
                        // Facing right, the bullet is placed past player 1 using scaleX; facing
                        // left, its X is moved a full screen width left of the player, e.g. Pos.X
                        // 300 with screenW 800 gives 300 - 800 - 10 = -510.
                        if (player1.facing == "right")
                        {
                            bull01.Pos = new Vector2(player1.scaleX + player1.Pos.X - 10, player1.Pos.Y - 5);
                        }
                        else if (player1.facing == "left")
                        {
                            bull01.Pos = new Vector2((player1.Pos.X - screenW) - 10, player1.Pos.Y - 5);
                        }
                        // Spending the last bullet also drops the gun power.
                        if (player1.bullets == 0)
                        {
                            player1.power = "none";
                        }
                        bull01.active = true;
                        // The shot resolves at once instead of travelling: every named bubble
                        // overlapping the bullet's box is cleared by setting its name to "none".
                        for (int i = 0; i < bubbleArray.Length; i++)
                        {
                            if (bubbleArray[i].name != "none")
                            {
                                if (bull01.colBox.Intersects(bubbleArray[i].colBox) == true)
                                {
                                    bubbleArray[i].name = "none";
                                }
                            }
                        }
                        // A ducking or duck-rolling player 2 is tested with the crouch box instead
                        // of the full box, and an active p2shield blocks the hit; a hit ends the
                        // round through victory(1).
                        if (player2.state != "duck" && player2.state != "duckRoll")
                        {
                            if (bull01.colBox.Intersects(player2.colBox) == true)
                            {
                                if (p2shield.active == false)
                                {
                                    victory(1);
                                }
                            }
                        }
                        else if (player2.state == "duck" || player2.state == "duckRoll")
                        {
                            if (bull01.colBox.Intersects(player2.colBoxCrouch) == true)
                            {
                                if (p2shield.active == false)
                                {
                                    victory(1);
                                }
                            }
                        }
                        // After a shot, player 1 returns to standing and both firing flags are
                        // cleared.
                        player1.state = "standing";
                        player1.firing = false;
                        player1.fired = false;
                    }
                }
                else if (player1.power == "pMine" && player1.state != "sJump" && player1.state != "jump")
                {
                    soundHandeler("mineBeep");
                    player1.power = "none";
                    // A mine already placed explodes at its old spot, so only one player 1 mine
                    // exists at a time.
                    if (p1mine.active == true)
                    {
                        player1Explotion(p1mine.Pos);
                    }
                    // The new mine sits 22 pixels below player1.Pos and 20 pixels ahead in the
                    // facing direction.
                    p1mine.Pos = player1.Pos;
                    p1mine.Pos.Y += 22;
                    if (player1.facing == "right")
                    {
                        p1mine.Pos.X += 20;
                    }
                    else if (player1.facing == "left")
                    {
                        p1mine.Pos.X -= 20;
                    }
                    // Any upper platform whose box overlaps the mine sets the mine's Y to 4 less
                    // than that platform's Y; when several overlap, the last one in the array
                    // wins. Bottom platforms count only when noMarsh is true.
                    for (int i = 0; i < platArray.Length; i++)
                    {
                        if (platArray[i] != null)
                        {
                            if (p1mine.colBox.Intersects(platArray[i].colBox) == true)
                            {
                                p1mine.Pos.Y = platArray[i].Pos.Y - 4;
                            }
                        }
                    }
                    if (noMarsh == true)
                    {
                        for (int i = 0; i < bottomPlatArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p1mine.colBox.Intersects(bottomPlatArray[i].colBox) == true)
                                {
                                    p1mine.Pos.Y = bottomPlatArray[i].Pos.Y - 4;
                                }
                            }
                        }
                    }
                    p1mine.active = true;
                }
                else if (player1.power == "grenade")
                {
                    // The grenade starts at the player with Vel.Y -8 and a sideways speed of 4
                    // toward the facing side; a facing that is neither right nor left keeps the
                    // previous Vel.X.
                    player1.power = "none";
                    p1grenade.Pos = player1.Pos;
                    p1grenade.Vel.Y = -8;
                    if (player1.facing == "right")
                    {
                        p1grenade.Vel.X = 4;
                    }
                    else if (player1.facing == "left")
                    {
                        p1grenade.Vel.X = -4;
                    }
                    p1grenade.active = true;
                }
                else if (player1.power == "sPuck")
                {
                    // An active puck is exploded where it is before the new one is launched flat,
                    // with Vel.Y 0, at speed 5 toward the facing side.
                    player1.power = "none";
                    if (p1puck.active == true)
                    {
                        player1Explotion(p1puck.Pos);
                    }
                    p1puck.Pos = player1.Pos;
                    if (player1.facing == "right")
                    {
                        p1puck.Vel.X = 5;
                    }
                    else if (player1.facing == "left")
                    {
                        p1puck.Vel.X = -5;
                    }
                    p1puck.Vel.Y = 0;
                    p1puck.active = true;
                }
                else if (player1.power == "aStrike")
                {
                    // Any missiles still in flight are exploded first, so all three can be reused
                    // for the new strike.
                    soundHandeler("airSound");
                    player1.power = "none";
                    if (p1missle.active == true)
                    {
                        player1Explotion(p1missle.Pos);
                    }
                    if (p1missle02.active == true)
                    {
                        player1Explotion(p1missle02.Pos);
                    }
                    if (p1missle03.active == true)
                    {
                        player1Explotion(p1missle03.Pos);
                    }

                    // The three missiles start above the top of the screen around its horizontal
                    // centre, 25 pixels apart sideways and staggered by 25 in height.
                    p1missle.Pos = new Vector2(screenW / 2, -200);
                    p1missle02.Pos = new Vector2(screenW / 2 + 25, -225);
                    p1missle03.Pos = new Vector2(screenW / 2 - 25, -175);
                    // Velocity is the first missile's position minus player 2's, divided by 100,
                    // and the other two copy it so all three move in parallel and keep their
                    // spacing; e.g. a missile at (400, -200) and player 2 at (400, 500) gives Vel
                    // (0, -7).
                    p1missle.Vel.X = (p1missle.Pos.X - player2.Pos.X) / 100;
                    p1missle.Vel.Y = (p1missle.Pos.Y - player2.Pos.Y) / 100;
                    p1missle02.Vel = p1missle.Vel;
                    p1missle03.Vel = p1missle.Vel;
                    p1missle.active = true;
                    p1missle02.active = true;
                    p1missle03.active = true;
                    // All three rotations use the Atan2 angle of that same first-missile offset,
                    // matching the shared velocity.
                    p1missle.setRotation((float)Math.Atan2(p1missle.Pos.Y - player2.Pos.Y, p1missle.Pos.X - player2.Pos.X));
                    p1missle02.setRotation((float)Math.Atan2(p1missle.Pos.Y - player2.Pos.Y, p1missle.Pos.X - player2.Pos.X));
                    p1missle03.setRotation((float)Math.Atan2(p1missle.Pos.Y - player2.Pos.Y, p1missle.Pos.X - player2.Pos.X));
                }
                else if (player1.power == "tnt")
                {
                    // TNT starts at the player and slides at speed 2 toward the facing side; its
                    // vertical velocity is not set here.
                    soundHandeler("tntFuse");
                    player1.power = "none";
                    p1tnt.Pos = player1.Pos;
                    if (player1.facing == "right")
                    {
                        p1tnt.Vel.X = 2;
                    }
                    else if (player1.facing == "left")
                    {
                        p1tnt.Vel.X = -2;
                    }
                    p1tnt.active = true;
                }
                else if (player1.power == "kam")
                {
                    // kam sets player 1's velocity to the offset from player 1 to player 2 divided
                    // by 15, e.g. player 1 at (100, 400) and player 2 at (400, 100) gives (20,
                    // -20), and rotates the sprite by Atan2 of player 1's position minus player
                    // 2's.
                    player1.power = "none";
                    player1.kam = true;
                    player1.Vel.X = (player1.Pos.X - player2.Pos.X) / -15;
                    player1.Vel.Y = (player1.Pos.Y - player2.Pos.Y) / -15;
                    player1.setRotation((float)Math.Atan2(player1.Pos.Y - player2.Pos.Y, player1.Pos.X - player2.Pos.X));
                }
                else if (player1.power == "parachute")
                {
                    // The parachute opens only in a state other than standing, duck, duckRoll or
                    // onRope; the power is kept for later use.
                    if (player1.state != "standing" && player1.state != "duck" && player1.state != "duckRoll" && player1.state != "onRope")
                    {
                        soundHandeler("parachuteSound");
                        p1parachute.active = true;
                        p1parachute.Pos.X = player1.Pos.X;
                        p1parachute.Pos.Y = player1.Pos.Y - 25;
                        // Fall speed is set to 1 and the state to jump; frame 2 or 9 shows the
                        // facing, and horizontal speed is snapped to 4 only if player 1 was
                        // already moving.
                        player1.Vel.Y = 1;
                        player1.state = "jump";
                        if (player1.Vel.X != 0)
                        {
                            if (player1.facing == "right")
                            {
                                player1.currentFrame = 2;
                                player1.Vel.X = 4;
                            }
                            else if (player1.facing == "left")
                            {
                                player1.currentFrame = 9;
                                player1.Vel.X = -4;
                            }
                        }
                        else
                        {
                            if (player1.facing == "right")
                            {
                                player1.currentFrame = 2;
                            }
                            else if (player1.facing == "left")
                            {
                                player1.currentFrame = 9;
                            }
                        }
                    }
                }
                else if (player1.power == "pShield")
                {
                    soundHandeler("sheildSound");
                    player1.power = "none";
                    p1shield.active = true;
                    // The shield starts at player 1's position with counter 3.
                    p1shield.counter = 3;
                    p1shield.Pos = player1.Pos;
                }
                else if (player1.power == "transport")
                {
                    // Teleports player 1 to a random X from 100 up to but not including screenW -
                    // 100, at Y 50, leaving a puff at the old spot and setting recheck, as nuke
                    // also does after removing platforms.
                    soundHandeler("transportSound");
                    player1.power = "none";
                    p1puff.active = true;
                    p1puff.Pos = player1.Pos;
                    player1.Pos.X = rnd.Next(100, screenW - 100);
                    player1.Pos.Y = 50;
                    player1.state = "standing";
                    recheck = true;
                    // lastState is set to "left" before the facing check, so player 1 always lands
                    // showing frame 7.
                    player1.lastState = "left";
                    player1.currentFrame = 7;
                    if (player1.lastState == "right")
                    {
                        player1.currentFrame = 0;
                    }
                    else if (player1.lastState == "left")
                    {
                        player1.currentFrame = 7;
                    }
                }
                else if (player1.power == "invisible")
                {
                    // Each fire toggles visibility, with the sparkle shown at player 1's position
                    // while hidden and removed when visible again; the power is not used up.
                    if (player1.visible == false)
                    {
                        player1.visible = true;
                        soundHandeler("invisSound");
                        p1sparkle.active = false;
                    }
                    else if (player1.visible == true)
                    {
                        player1.visible = false;
                        soundHandeler("invisSound");
                        p1sparkle.active = true;
                        p1sparkle.Pos = player1.Pos;
                    }
                }
                else if (player1.power == "abilitykill")
                {
                    // Strips both players' powers, plays p1abkill on player 2, calls
                    // bubblePoof(4), and ends player 1's sparkle and player 2's lightning effect;
                    // player1.visible is left as it is.
                    soundHandeler("killSound");
                    player1.power = "none";
                    player2.power = "none";
                    p1abkill.Pos = player2.Pos;
                    p1abkill.active = true;
                    bubblePoof(4);
                    p1sparkle.active = false;
                    p2lightning.active = false;
                }
                else if (player1.power == "jumpboots")
                {
                    // Boots jump only from "standing" or "rope" with Vel.Y -9, and a jump with no
                    // horizontal speed becomes sJump with frame 27; the power stays for further
                    // jumps.
                    if (player1.state == "standing" || player1.state == "rope")
                    {
                        player1.Vel.Y = -9;
                        player1.state = "jump";
                        if (player1.Vel.X == 0)
                        {
                            player1.currentFrame = 27;
                            player1.state = "sJump";
                        }
                        soundHandeler("jumpBootSound");
                    }
                }
                else if (player1.power == "nuke")
                {
                    // Flashes nukeWhite, then removes upper platforms touching neither player by
                    // chance: rnd.Next(1, 6) yields 1 to 5, so each goes with chance 4 in 5.
                    player1.power = "none";
                    soundHandeler("nukeSound");
                    nukeWhite.active = true;
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (platColArray[i].colBox.Intersects(player1.colBox) == false)
                            {
                                if (platColArray[i].colBox.Intersects(player2.colBox) == false)
                                {
                                    if (rnd.Next(1, 6) != 5)
                                    {
                                        // called is false, so on a client that is not the host the
                                        // platform is not removed by this call; recheck marks that
                                        // the platform layout changed.
                                        platKill(i,false,false);
                                        recheck = true;
                                    }
                                }
                            }
                        }
                    }
                    // Bottom platforms are only considered with noMarsh true; rnd.Next(1, 3)
                    // yields 1 or 2, so each goes with chance 1 in 2. platKill nulls
                    // bottomPlatArray and bottomPlatColArray together at the same index.
                    if (noMarsh == true)
                    {
                        for (int i = 0; i < bottomPlatArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (bottomPlatColArray[i].colBox.Intersects(player1.colBox) == false)
                                {
                                    if (bottomPlatColArray[i].colBox.Intersects(player2.colBox) == false)
                                    {
                                        if (rnd.Next(1, 3) != 2)
                                        {
                                            platKill(i,true,false);
                                            recheck = true;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                else if (player1.power == "fillin")
                {
                    // fillin only discards the power.
                    player1.power = "none";
                }
                else if (player1.power == "swap")
                {
                    // With player 2 holding nothing, swap can still take an active shield, turning
                    // it into a pShield power that player 1 must fire again to raise; with
                    // neither, the swap is used up for nothing.
                    if (player2.power == "none")
                    {
                        if (p2shield.active == true)
                        {
                            p2shield.active = false;
                            player1.power = "pShield";
                            soundHandeler("swapSound");
                        }
                        else
                        {
                            player1.power = "none";
                        }
                    }
                    else
                    {
                        // Player 2's power is moved into swapEffect.power and both powers are
                        // cleared, so player 1 receives nothing directly here; player 2 is made
                        // visible.
                        soundHandeler("swapSound");
                        swapEffect.power = player2.power;
                        player1.power = "none";
                        player2.power = "none";
                        player2.visible = true;
                        // Gun bullets are copied so a taken gun keeps player 2's remaining count;
                        // for any other power, an open p2parachute is closed.
                        if (swapEffect.power == "gun")
                        {
                            player1.bullets = player2.bullets;
                        }
                        else if (p2parachute.active == true)
                        {
                            p2parachute.active = false;
                        }
                        // A taken invisibility removes player 2's sparkle, and a taken lightning
                        // moves the lightning effect from player 2 to player 1.
                        if (swapEffect.power == "invisible")
                        {
                            player2.visible = true;
                            p2sparkle.active = false;
                        }
                        else if (swapEffect.power == "lightning")
                        {
                            p2lightning.active = false;
                            p1lightning.active = true;
                        }
                        // swapEffect starts at ply2Has.Pos with Vel.X -17, and swapOn is set.
                        swapEffect.active = true;
                        swapEffect.Pos = ply2Has.Pos;
                        swapEffect.Vel.X = -17;
                        swapOn = true;
                    }
                    
                }
                // Cleared whatever branch ran, including when a power's conditions blocked it, so
                // the same request is not handled twice.
                player1.firing = false;
            }

        }
    }
}
