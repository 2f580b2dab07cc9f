/*
 * Handles the power-up bubbles and the per-frame collision rules of the two-player match as part
 * of the partial Game1 class. CheckBubbleCollision hands a bubble's power to whichever player
 * touches it, or lets a platkill bubble destroy a platform. spawnBubble launches a bubble from one
 * of three screen edges, and the bubblePoof and bubblePops helpers place the spawn and pop
 * effects. CheckPlayerCollision lands players on platforms, grabs ropes, applies shield and body
 * bumps, and awards victory for hazards and falls. The shared recheck flag is set by the platkill
 * branch or by a player's needsCheck, and CheckPlayerCollision consumes it; network peers stay in
 * step through packets written to packetWriter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Microsoft.Xna.Framework.Net;

namespace mduel
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region "Bubble Stufff"

        /// <summary>
        /// Tests each bubble against both players and each platkill bubble against the platforms.
        /// Nothing is tested while the player-death effect is active. A player who touches a bubble
        /// gets its power, or gets a skull or freeze result, and the outcome goes to network peers
        /// where needed.
        /// </summary>
        private void CheckBubbleCollision()
        {
            if (!playerDeath.active)
            {
                for (int i = 0; i < bubbleArray.Length; i++)
                {
                    // Platkill bubbles never go to players. Only the else branch below handles
                    // them, and it tests them against platforms.
                    if (bubbleArray[i] != null && bubbleArray[i].name != "platkill" && bubbleArray[i].active)
                    {
                        // The && operators bind tighter than ||, so this reads as two cases. A
                        // player who is ducking or duck-rolling is tested with the crouch box, and
                        // any other player with the full colBox.
                        if (bubbleArray[i].colBox.Intersects(player1.colBox) && player1.state != "duck" && player1.state != "duckRoll" ||
                            bubbleArray[i].colBox.Intersects(player1.colBoxCrouch) && (player1.state == "duck" || player1.state == "duckRoll"))
                        {
                            // Touching any bubble ends the lightning and sparkle effects. This
                            // happens before the branches below, so it also happens when a shield
                            // blocks a skull or freeze.
                            p1lightning.active = false;
                            p1sparkle.active = false;
                            // A skull ends the round in player 2's favour, but only if player 1
                            // has no shield and is not already dying.
                            if (bubbleArray[i].name == "skull" && !p1shield.active && !player1.dying)
                            {
                                victory(2);
                                // Renaming the bubble to "none" stops it from matching the skull
                                // branch on the next pass.
                                bubbleArray[i].name = "none";
                            }
                            else if (bubbleArray[i].name == "freeze" && !p1shield.active)
                            {
                                soundHandeler("iceSound");
                                // Freezing stops the player at once by zeroing both velocity
                                // components. The ice effect is placed at the player's current
                                // position.
                                player1.freeze = true;
                                player1.Vel.X = 0;
                                player1.Vel.Y = 0;
                                bubbleArray[i].name = "none";
                                p1ice.Pos = player1.Pos;
                                p1ice.active = true;
                            }
                            else if (!(p1shield.active && (bubbleArray[i].name == "skull" || bubbleArray[i].name == "freeze")))
                            {
                                // A lightning pickup restarts the lightning effect at the player's
                                // position. It was switched off a few lines above.
                                if (bubbleArray[i].name == "lightning")
                                {
                                    p1lightning.active = true;
                                    p1lightning.Pos = player1.Pos;
                                }
                                
                                soundHandeler("bubblePop");
                                // bubblePops reads the bubble's current position. It has to run
                                // before the bubble is moved off screen further down.
                                bubblePops(i);
                                // The new power replaces any power the player already held. The
                                // name string is copied straight into player1.power.
                                player1.power = bubbleArray[i].name;
                                // Only the host writes player 1's pickups, and only a non-host
                                // peer writes player 2's pickups, so each pickup is reported by
                                // one side only.
                                if (networkSession != null && networkSession.IsHost)
                                {
                                    // The packet holds the PowerUpPickUp type, then the ePowNames
                                    // code that matches the power string. A string that matches
                                    // none of the listed names writes no code after the type.
                                    packetWriter.Write((int)PacketTypes.PowerUpPickUp);
                                    if (player1.power == "gun")
                                        packetWriter.Write((int)ePowNames.gun);
                                    else if (player1.power == "lightning")
                                        packetWriter.Write((int)ePowNames.lightning);
                                    else if (player1.power == "grenade")
                                        packetWriter.Write((int)ePowNames.grenade);
                                    else if (player1.power == "pMine")
                                        packetWriter.Write((int)ePowNames.pMine);
                                    else if (player1.power == "sPuck")
                                        packetWriter.Write((int)ePowNames.sPuck);
                                    else if (player1.power == "aStrike")
                                        packetWriter.Write((int)ePowNames.aStrike);
                                    else if (player1.power == "tnt")
                                        packetWriter.Write((int)ePowNames.tnt);
                                    else if (player1.power == "parachute")
                                        packetWriter.Write((int)ePowNames.parachute);
                                    else if (player1.power == "pShield")
                                        packetWriter.Write((int)ePowNames.pShield);
                                    else if (player1.power == "transport")
                                        packetWriter.Write((int)ePowNames.transport);
                                    else if (player1.power == "invisible")
                                        packetWriter.Write((int)ePowNames.invisible);
                                    else if (player1.power == "abilitykill")
                                        packetWriter.Write((int)ePowNames.abilitykill);
                                    else if (player1.power == "jumpboots")
                                        packetWriter.Write((int)ePowNames.jumpboots);
                                    else if (player1.power == "platkill")
                                        packetWriter.Write((int)ePowNames.platkill);
                                    else if (player1.power == "nuke")
                                        packetWriter.Write((int)ePowNames.nuke);
                                    else if (player1.power == "skull")
                                        packetWriter.Write((int)ePowNames.skull);
                                    else if (player1.power == "freeze")
                                        packetWriter.Write((int)ePowNames.freeze);
                                    else if (player1.power == "swap")
                                        packetWriter.Write((int)ePowNames.swap);
                                    else if (player1.power == "none")
                                        packetWriter.Write((int)ePowNames.none);
                                }
                                // Picking up a gun loads exactly 3 bullets. Any other power leaves
                                // bullets unchanged.
                                if (player1.power == "gun")
                                    player1.bullets = 3;

                                // A pickup makes the player visible again and closes an open
                                // parachute, whatever the new power is.
                                player1.visible = true;
                                p1parachute.active = false;
                                // The held-item icon takes the bubble's name and is spawned before
                                // bubblePoof(3). Id 3 tells bubblePoof to place the poof at
                                // ply1Has.Pos.
                                ply1Has.name = bubbleArray[i].name;
                                ply1Has.spawn();
                                bubblePoof(3);
                                // The bubble leaves play by being renamed "none" and parked at
                                // (-100, -100). Its active flag stays as it is.
                                bubbleArray[i].name = "none";
                                bubbleArray[i].Pos = new Vector2(-100, -100);
                            }
                        }
                        else if (bubbleArray[i].colBox.Intersects(player2.colBox) && player2.state != "duck" && player2.state != "duckRoll" ||
                                bubbleArray[i].colBox.Intersects(player2.colBoxCrouch) && (player2.state == "duck" || player2.state == "duckRoll"))
                        {
                            // Player 2 is tested only when player 1 is not touching this bubble,
                            // so if both touch it in the same frame, player 1 gets it.
                            p2lightning.active = false;
                            p2sparkle.active = false;
                            // A skull hit on an unshielded player 2 who is not dying gives the win
                            // to player 1.
                            if (bubbleArray[i].name == "skull" && !p2shield.active && !player2.dying)
                                victory(1);
                            else if (bubbleArray[i].name == "freeze" && !p2shield.active)
                            {
                                soundHandeler("iceSound");
                                player2.freeze = true;
                                player2.Vel.X = 0;
                                player2.Vel.Y = 0;
                                bubbleArray[i].name = "none";
                                p2ice.Pos = player2.Pos;
                                p2ice.active = true;
                            }
                            else if (!(p2shield.active && (bubbleArray[i].name == "skull" || bubbleArray[i].name == "freeze")))
                            {
                                if (bubbleArray[i].name == "lightning")
                                {
                                    p2lightning.active = true;
                                    p2lightning.Pos = player2.Pos;
                                }
                                
                                // Here the power is set and sent before the pop sound plays.
                                // Player 1's branch does these in the other order, but both
                                // branches finish in the same state.
                                player2.power = bubbleArray[i].name;
                                if (networkSession != null && !networkSession.IsHost)
                                {
                                    packetWriter.Write((int)PacketTypes.PowerUpPickUp);
                                    // The packet layout matches player 1's: the PowerUpPickUp
                                    // type, then the ePowNames code for player 2's new power.
                                    if (player2.power == "gun")
                                        packetWriter.Write((int)ePowNames.gun);
                                    else if (player2.power == "lightning")
                                        packetWriter.Write((int)ePowNames.lightning);
                                    else if (player2.power == "grenade")
                                        packetWriter.Write((int)ePowNames.grenade);
                                    else if (player2.power == "pMine")
                                        packetWriter.Write((int)ePowNames.pMine);
                                    else if (player2.power == "sPuck")
                                        packetWriter.Write((int)ePowNames.sPuck);
                                    else if (player2.power == "aStrike")
                                        packetWriter.Write((int)ePowNames.aStrike);
                                    else if (player2.power == "tnt")
                                        packetWriter.Write((int)ePowNames.tnt);
                                    else if (player2.power == "parachute")
                                        packetWriter.Write((int)ePowNames.parachute);
                                    else if (player2.power == "pShield")
                                        packetWriter.Write((int)ePowNames.pShield);
                                    else if (player2.power == "transport")
                                        packetWriter.Write((int)ePowNames.transport);
                                    else if (player2.power == "invisible")
                                        packetWriter.Write((int)ePowNames.invisible);
                                    else if (player2.power == "abilitykill")
                                        packetWriter.Write((int)ePowNames.abilitykill);
                                    else if (player2.power == "jumpboots")
                                        packetWriter.Write((int)ePowNames.jumpboots);
                                    else if (player2.power == "platkill")
                                        packetWriter.Write((int)ePowNames.platkill);
                                    else if (player2.power == "nuke")
                                        packetWriter.Write((int)ePowNames.nuke);
                                    else if (player2.power == "skull")
                                        packetWriter.Write((int)ePowNames.skull);
                                    else if (player2.power == "freeze")
                                        packetWriter.Write((int)ePowNames.freeze);
                                    else if (player2.power == "swap")
                                        packetWriter.Write((int)ePowNames.swap);
                                    else if (player2.power == "none")
                                        packetWriter.Write((int)ePowNames.none);
                                }
                                soundHandeler("bubblePop");
                                bubblePops(i);
                                if (player2.power == "gun")
                                    player2.bullets = 3;

                                player2.visible = true;
                                p2parachute.active = false;
                                ply2Has.name = bubbleArray[i].name;
                                ply2Has.spawn();
                                // Id 4 places the poof at player 2's held-item icon.
                                bubblePoof(4);
                                bubbleArray[i].name = "none";
                                bubbleArray[i].Pos = new Vector2(-100, -100);
                            }
                        }
                    }
                    else if(bubbleArray[i].name == "platkill")
                    {
                        // A platkill bubble, active or not, is tested against every non-null
                        // platform.
                        for (int b = 0; b < platArray.Length; b++)
                        {
                            if(platArray[b] != null)
                            {
                                if(bubbleArray[i].colBox.Intersects(platArray[b].colBox))
                                {
                                    soundHandeler("bubblePop");
                                    bubblePops(i);
                                    soundHandeler("platKillSound");
                                    // The explosion is drawn 20 units right of and 10 units above
                                    // the platform's position.
                                    player1Explotion(new Vector2(platArray[b].Pos.X + 20, platArray[b].Pos.Y - 10));
                                    platKill(b, false, false);
                                    bubbleArray[i].name = "none";
                                    bubbleArray[i].Pos = new Vector2(-100, -100);
                                    // A platform was removed, so recheck asks CheckPlayerCollision
                                    // to put players back into "falling", because they may have
                                    // been standing on it.
                                    recheck = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries to launch bubble slot id at random and returns without change when the roll fails.
        /// On success it sets position, velocity and kind, then sends the spawn to network peers.
        /// bubbleOnOff and bubbleNames are indexed up to 24, so both need at least 25 entries.
        /// </summary>
        public void spawnBubble(int id)
        {
            // totOn is twice the number of enabled bubble kinds. If every kind is off, nothing
            // spawns.
            int totOn = 0;
            for (int i = 0; i < bubbleOnOff.Length; i++)
            {
                if (bubbleOnOff[i])
                    totOn += 2;
            }
            if (totOn != 0)
            {
                // rnd.Next(1, totOn) returns a value from 1 to totOn - 1, so a spawn happens with
                // chance 1/(totOn - 1). With 5 kinds enabled, totOn is 10 and the chance is 1 in
                // 9. With only 1 kind enabled, totOn is 2 and every call succeeds.
                int chance = rnd.Next(1, totOn);
                if (chance == 1)
                {
                    // pNum is 1, 2 or 3, and picks the top, left or right edge as the start.
                    int pNum = rnd.Next(1, 4);
                    if (pNum == 1)
                    {
                        // From the top centre, the bubble moves with X speed from -4 to 3 and Y
                        // speed 1 or 2, so it always starts moving downward. The Scalef + 12 inset
                        // keeps it inside the screen edge.
                        bubbleArray[id].Pos = new Vector2(screenW / 2, bubbleArray[id].Scalef + 12);
                        bubbleArray[id].Vel = new Vector2(rnd.Next(-4, 4), rnd.Next(1, 3));
                    }
                    else if (pNum == 2)
                    {
                        bubbleArray[id].Pos = new Vector2(bubbleArray[id].Scalef + 12, screenH / 2);
                        // From the left edge at mid-height, X speed is 1 or 2, so the bubble moves
                        // right, and Y speed is from -2 to 1.
                        bubbleArray[id].Vel = new Vector2(rnd.Next(1, 3), rnd.Next(-2, 2));
                    }
                    else if (pNum == 3)
                    {
                        bubbleArray[id].Pos = new Vector2(screenW - (bubbleArray[id].Scalef + 12), screenH / 2);
                        // From the right edge at mid-height, X speed is -3 or -2, so the bubble
                        // moves left, and Y speed is from -2 to 1.
                        bubbleArray[id].Vel = new Vector2(rnd.Next(-3, -1), rnd.Next(-2, 2));
                    }
                    // A zero component is pushed to -1 for X or +1 for Y, so a launched bubble
                    // never has a zero speed on either axis. For example, velocity (0, -2) from
                    // the top roll becomes (-1, -2).
                    if (bubbleArray[id].Vel.X == 0)
                        bubbleArray[id].Vel.X -= 1;
                    if (bubbleArray[id].Vel.Y == 0)
                        bubbleArray[id].Vel.Y += 1;

                    // The bubble is marked active and its wall-hit count is reset here, before its
                    // kind is chosen.
                    bubbleArray[id].wallhits = 0;
                    bubbleArray[id].active = true;
                    // A second roll from 1 to 25 picks a kind at index 0 to 24. If that kind is
                    // switched off, the bubble stays active with its old name, and no spawn,
                    // sound, packet or poof follows.
                    pNum = rnd.Next(1, 26);
                    if (bubbleOnOff[pNum - 1])
                    {
                        bubbleArray[id].name = bubbleNames[pNum - 1];
                        soundHandeler("bubbleSpawnSound");
                        bubbleArray[id].spawn();

                        //sync bubbles over net
                        if (networkSession != null)
                        {
                            // The SpawnBubble packet holds the slot id, position, velocity and
                            // kind code, in that order. Any peer in a session writes it, not only
                            // the host. This list has no entry for "none".
                            packetWriter.Write((int)PacketTypes.SpawnBubble);
                            packetWriter.Write(id);
                            packetWriter.Write(bubbleArray[id].Pos);
                            packetWriter.Write(bubbleArray[id].Vel);
                            if (bubbleArray[id].name == "gun")
                                packetWriter.Write((int)ePowNames.gun);
                            else if (bubbleArray[id].name == "lightning")
                                packetWriter.Write((int)ePowNames.lightning);
                            else if (bubbleArray[id].name == "grenade")
                                packetWriter.Write((int)ePowNames.grenade);
                            else if (bubbleArray[id].name == "pMine")
                                packetWriter.Write((int)ePowNames.pMine);
                            else if (bubbleArray[id].name == "sPuck")
                                packetWriter.Write((int)ePowNames.sPuck);
                            else if (bubbleArray[id].name == "aStrike")
                                packetWriter.Write((int)ePowNames.aStrike);
                            else if (bubbleArray[id].name == "tnt")
                                packetWriter.Write((int)ePowNames.tnt);
                            else if (bubbleArray[id].name == "parachute")
                                packetWriter.Write((int)ePowNames.parachute);
                            else if (bubbleArray[id].name == "pShield")
                                packetWriter.Write((int)ePowNames.pShield);
                            else if (bubbleArray[id].name == "transport")
                                packetWriter.Write((int)ePowNames.transport);
                            else if (bubbleArray[id].name == "invisible")
                                packetWriter.Write((int)ePowNames.invisible);
                            else if (bubbleArray[id].name == "abilitykill")
                                packetWriter.Write((int)ePowNames.abilitykill);
                            else if (bubbleArray[id].name == "jumpboots")
                                packetWriter.Write((int)ePowNames.jumpboots);
                            else if (bubbleArray[id].name == "platkill")
                                packetWriter.Write((int)ePowNames.platkill);
                            else if (bubbleArray[id].name == "nuke")
                                packetWriter.Write((int)ePowNames.nuke);
                            else if (bubbleArray[id].name == "skull")
                                packetWriter.Write((int)ePowNames.skull);
                            else if (bubbleArray[id].name == "freeze")
                                packetWriter.Write((int)ePowNames.freeze);
                            else if (bubbleArray[id].name == "swap")
                                packetWriter.Write((int)ePowNames.swap);
                        }
                        // A spawned slot id from 0 to 2 puts the poof at the bubble itself.
                        bubblePoof(id);
                    }
                }
            }
        }

        /// <summary>
        /// Starts one poof effect, using the first of poof01, poof02 and poof03 that is idle. If
        /// all three are busy, the call does nothing. Id 0 to 2 places the poof at that bubble, 3
        /// at player 1's held-item icon and 4 at player 2's icon. Any other id does nothing.
        /// </summary>
        public void bubblePoof(int id)
        {
            if (id == 0 || id == 1 || id == 2)
            {
                if (!poof01.active)
                {
                    poof01.Pos = bubbleArray[id].Pos;
                    poof01.active = true;
                }
                else if (!poof02.active)
                {
                    poof02.Pos = bubbleArray[id].Pos;
                    poof02.active = true;
                }
                else if (!poof03.active)
                {
                    poof03.Pos = bubbleArray[id].Pos;
                    poof03.active = true;
                }
            }
            else if (id == 3)
            {
                if (!poof01.active)
                {
                    poof01.Pos = ply1Has.Pos;
                    poof01.active = true;
                }
                else if (!poof02.active)
                {
                    poof02.Pos = ply1Has.Pos;
                    poof02.active = true;
                }
                else if (!poof03.active)
                {
                    poof03.Pos = ply1Has.Pos;
                    poof03.active = true;
                }
            }
            else if (id == 4)
            {
                if (!poof01.active)
                {
                    poof01.Pos = ply2Has.Pos;
                    poof01.active = true;
                }
                else if (!poof02.active)
                {
                    poof02.Pos = ply2Has.Pos;
                    poof02.active = true;
                }
                else if (!poof03.active)
                {
                    poof03.Pos = ply2Has.Pos;
                    poof03.active = true;
                }
            }
        }

        /// <summary>
        /// Starts a pop effect at bubble id's position.
        /// </summary>
        public void bubblePops(int id)
        {
            if (!bPop01.active)
            {
                bPop01.active = true;
                bPop01.Pos = bubbleArray[id].Pos;
            }
            // These are separate ifs, not else-ifs, so every idle pop effect starts at once at the
            // same spot. Effects that are already playing keep their position.
            if (!bPop02.active)
            {
                bPop02.active = true;
                bPop02.Pos = bubbleArray[id].Pos;
            }
            if (!bPop03.active)
            {
                bPop03.active = true;
                bPop03.Pos = bubbleArray[id].Pos;
            }
        }
        #endregion

        #region "Collisions" 

        /// <summary>
        /// Runs the collision rules for one frame in a fixed order: the recheck setup, platform
        /// landing, bottom platforms or marsh hazards, ropes, and then shield or body contact. It
        /// ends by checking whether a player has fallen out of the arena. Several steps can call
        /// victory in the same call.
        /// </summary>
        private void CheckPlayerCollision()
        {
            // A player's pending needsCheck becomes the shared recheck flag, unless that player is
            // frozen in ice. In that case the request waits until the ice effect ends.
            if (player1.needsCheck && !p1ice.active)
            {
                recheck = true;
                player1.needsCheck = false;
            }
            if (player2.needsCheck && !p2ice.active)
            {
                recheck = true;
                player2.needsCheck = false;
            }

            #region "Platform Collision"
            // Each non-null platform collision box can land a player. A player can only land while
            // moving downward, is not kam, and is not dying.
            for (int i = 0; i < platColArray.Length; i++)
            {
                if (platColArray[i] != null)
                {
                    if (player1.Vel.Y > 0 && !player1.kam && !player1.dying)
                    {
                        if (player1.playerCol.Intersects(platColArray[i].colBox))
                        {
                            player1.Vel.Y = 0;
                            // On landing, downward speed is cancelled and the player is lifted
                            // half a unit, so the feet box sits just above the platform.
                            player1.Pos.Y -= 0.5f;
                            // With the parachute power, landing closes the parachute and stops
                            // sideways drift, unless the player lands in a duck roll.
                            if (player1.power == "parachute" && player1.state != "duckRoll")
                            {
                                p1parachute.active = false;
                                player1.Vel.X = 0;
                            }
                            // Landing from any state other than standing, ducking, firing or
                            // duck-rolling switches the player to "standing" and starts a
                            // vibration of 1 for CheckVibration to fade.
                            if (player1.state != "standing" && player1.state != "duck" && player1.state != "gunFire" && player1.state != "duckRoll")
                            {
                                ply1Vib = 1;
                                player1.state = "standing";
                            }
                        }
                        // When recheck is set, player 1 is switched to "falling" unless on a rope.
                        // This only happens inside the downward-moving test.
                        if (recheck && player1.state != "onRope")
                            player1.state = "falling";
                    }
                    if (player2.Vel.Y > 0 && !player2.kam && !player2.dying)
                    {
                        if (player2.playerCol.Intersects(platColArray[i].colBox))
                        {
                            player2.Vel.Y = 0;
                            player2.Pos.Y -= 0.5f;
                            if (player2.power == "parachute" && player2.state != "duckRoll")
                            {
                                p2parachute.active = false;
                                player2.Vel.X = 0;
                            }
                            if (player2.state != "standing" && player2.state != "duck" && player2.state != "gunFire" && player2.state != "duckRoll")
                            {
                                ply2Vib = 1;
                                player2.state = "standing";
                            }
                        }
                    }
                    // Player 2's forced fall runs for this platform whatever player 2's velocity
                    // is.
                    if(recheck && player2.state != "onRope")
                    {
                        player2.state = "falling";
                    }
                    // recheck is cleared at the end of the first non-null platform. The forced
                    // fall therefore acts on that entry only, once per call.
                    recheck = false;
                }
            }
            #endregion

            #region "bottomPlatforms"
            // Without a marsh, the bottom platforms work like the ones above with two differences.
            // They do not handle recheck, and the parachute closes even during a duck roll.
            if (noMarsh)
            {
                for (int i = 0; i < bottomPlatColArray.Length; i++)
                {
                    if (bottomPlatColArray[i] != null)
                    {
                        if (player1.Vel.Y > 0 && !player1.kam && !player1.dying)
                        {
                            if (player1.playerCol.Intersects(bottomPlatColArray[i].colBox))
                            {
                                player1.Vel.Y = 0;
                                player1.Pos.Y -= 0.5f;
                                if (player1.power == "parachute")
                                {
                                    p1parachute.active = false;
                                    player1.Vel.X = 0;
                                }
                                if (player1.state != "standing" && player1.state != "duck" && player1.state != "gunFire" && player1.state != "duckRoll")
                                {
                                    ply1Vib = 1;
                                    player1.state = "standing";
                                }
                            }
                        }
                        if (player2.Vel.Y > 0 && !player2.kam && !player2.dying)
                        {
                            if (player2.playerCol.Intersects(bottomPlatColArray[i].colBox))
                            {
                                player2.Vel.Y = 0;
                                player2.Pos.Y -= 0.5f;
                                if (player2.power == "parachute")
                                {
                                    p2parachute.active = false;
                                    player2.Vel.X = 0;
                                }
                                if (player2.state != "standing" && player2.state != "duck" && player2.state != "gunFire" && player2.state != "duckRoll")
                                {
                                    ply2Vib = 1;
                                    player2.state = "standing";
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region "Flaming Marsh"
            else if (flamingMarsh)
            {
                // With a flaming marsh, each active hopper that touches an unshielded player gives
                // the win to the other player, sets fdeath, and switches the hopper off. Player 1
                // is tested first for each hopper.
                if (hopper01.active)
                {
                    if (hopper01.colBox.Intersects(player1.colBox) && !p1shield.active)
                    {
                        fdeath = true;
                        victory(2);
                        hopper01.active = false;
                    }
                    else if (hopper01.colBox.Intersects(player2.colBox) && !p2shield.active)
                    {
                        fdeath = true;
                        victory(1);
                        hopper01.active = false;
                    }
                }
                if (hopper02.active)
                {
                    if (hopper02.colBox.Intersects(player1.colBox) && !p1shield.active)
                    {
                        fdeath = true;
                        victory(2);
                        hopper02.active = false;
                    }
                    else if (hopper02.colBox.Intersects(player2.colBox) && !p2shield.active)
                    {
                        fdeath = true;
                        victory(1);
                        hopper02.active = false;
                    }
                }
                if (hopper03.active)
                {
                    if (hopper03.colBox.Intersects(player1.colBox) && !p1shield.active)
                    {
                        fdeath = true;
                        victory(2);
                        hopper03.active = false;
                    }
                    else if (hopper03.colBox.Intersects(player2.colBox) && !p2shield.active)
                    {
                        fdeath = true;
                        victory(1);
                        hopper03.active = false;
                    }
                }
            }
            #endregion
            
            #region "Rope Collision"
            // Rope grabs are skipped for both players while either player is bumped.
            if (!noRopes)
            {
                if (player1.state != "bump" && player2.state != "bump")
                {
                    for (int i = 0; i < ropeArray.Length; i++)
                    {
                        if (ropeArray[i] != null)
                        {
                            if (player1.state == "standing")
                            {
                                if (player1.playerRopeCol.Intersects(ropeArray[i].colBox))
                                {
                                    player1.state = "rope";
                                    // A standing player whose rope box touches a rope goes to the
                                    // "rope" state. ropeX stores the rope's X position, truncated
                                    // to an int.
                                    player1.ropeX = (int)ropeArray[i].Pos.X;
                                }
                            }
                            if (player2.state == "standing")
                            {
                                if (player2.playerRopeCol.Intersects(ropeArray[i].colBox))
                                {
                                    player2.state = "rope";
                                    player2.ropeX = (int)ropeArray[i].Pos.X;
                                }
                            }
                        }
                    }
                }
                // This loop walks ropeTopArray but tests ropeArray[i] for null and also reads
                // ropeBottomArray[i]. The three arrays must line up index by index, and
                // ropeBottomArray must be at least as long as ropeTopArray.
                for (int i = 0; i < ropeTopArray.Length; i++)
                {
                    if(ropeArray[i] != null)
                    {
                        // A player in "onRope" who reaches the top box switches to "ropeTop". The
                        // bottom box is tested only when the top box is not touched.
                        if (player1.playerRopeCol.Intersects(ropeTopArray[i].colBox) && player1.state == "onRope")
                            player1.state = "ropeTop";
                        else if (player1.playerRopeCol.Intersects(ropeBottomArray[i].colBox) && player1.state == "onRope")
                        {
                            player1.state = "ropeBottom";
                            // Reaching the bottom switches the player to "ropeBottom" and lifts
                            // them 4 units.
                            player1.Pos.Y -= 4;
                        }

                        if (player2.playerRopeCol.Intersects(ropeTopArray[i].colBox) && player2.state == "onRope")
                            player2.state = "ropeTop";
                        else if (player2.playerRopeCol.Intersects(ropeBottomArray[i].colBox) && player2.state == "onRope")
                        {
                            player2.state = "ropeBottom";
                            player2.Pos.Y -= 4;
                        }
                    }
                }
            }
            #endregion

            #region "vsShield"
            // When exactly one shield is up, a shield touching the other player's right-side box
            // bumps that player left (X -4) and up (Y -5). A touch on the left-side box bumps them
            // right. Both tests skip a player already bumped, so only the first match applies.
            if (p1shield.active && !p2shield.active)
            {
                if (p1shield.colBox.Intersects(player2.playerColRight) && player2.state != "bump")
                {
                    player2.state = "bump";
                    player2.Vel.X = -4;
                    player2.Vel.Y = -5;
                }
                if (p1shield.colBox.Intersects(player2.playerColLeft) && player2.state != "bump")
                {
                    player2.state = "bump";
                    player2.Vel.X = 4;
                    player2.Vel.Y = -5;
                }
            }
            else if (!p1shield.active && p2shield.active)
            {
                if (p2shield.colBox.Intersects(player1.playerColRight) && player1.state != "bump")
                {
                    player1.state = "bump";
                    player1.Vel.X = -4;
                    player1.Vel.Y = -5;
                }
                if (p2shield.colBox.Intersects(player1.playerColLeft) && player1.state != "bump")
                {
                    player1.state = "bump";
                    player1.Vel.X = 4;
                    player1.Vel.Y = -5;
                }
            }
            else if(p1shield.active && p2shield.active)
            {
                // When both shields are up and they overlap, both players lose their horizontal
                // speed and neither is bumped.
                if(p1shield.colBox.Intersects(p2shield.colBox))
                {
                    if (player1.Vel.X != 0)
                        player1.Vel.X = 0;
                    if (player2.Vel.X != 0)
                        player2.Vel.X = 0;
                }
            }
            #endregion

            #region "player2player col"
            else if (player1.colBox.Intersects(player2.colBox) && !player1.dying && !player2.dying)
            {
                // This block continues the else-if chain of the shield tests, so body contact
                // counts only when neither shield is up. Contact also needs overlapping colBoxes
                // and neither player dying. A lightning holder wins on contact against a player
                // without lightning.
                if (player1.power == "lightning" && player2.power != "lightning")
                {
                    victory(1);
                }
                else if (player2.power == "lightning" && player1.power != "lightning")
                {
                    victory(2);
                }
                else if (player1.power == "lightning" && player2.power == "lightning")
                {
                    // When both players hold lightning, both lose the power and the effect, and
                    // nobody wins.
                    player1.power = "none";
                    p1lightning.active = false;
                    player2.power = "none";
                    p2lightning.active = false;
                }
                else if ((player1.state != "duck" && player1.state != "duckRoll") && (player2.state != "duck" && player2.state != "duckRoll"))
                {
                    // When neither player ducks, they bounce apart. The one on the right gets X +4
                    // and the one on the left X -4, and both get Y -5. Equal X counts player 1 as
                    // the left one. A player already bumped keeps their current motion.
                    if (player1.Pos.X > player2.Pos.X)
                    {
                        if (player1.state != "bump")
                        {
                            player1.Vel.X = 4;
                            player1.Vel.Y = -5;
                            player1.state = "bump";
                        }
                        if (player2.state != "bump")
                        {
                            player2.Vel.X = -4;
                            player2.Vel.Y = -5;
                            player2.state = "bump";
                        }
                    }
                    else if (player1.Pos.X <= player2.Pos.X)
                    {
                        if (player1.state != "bump")
                        {
                            player1.Vel.X = -4;
                            player1.Vel.Y = -5;
                            player1.state = "bump";
                        }
                        if (player2.state != "bump")
                        {
                            player2.Vel.X = 4;
                            player2.Vel.Y = -5;
                            player2.state = "bump";
                        }
                    }
                }
                else
                {
                    // When exactly one player ducks, only the standing player is bumped, toward
                    // the ducking player's side with Y -5. For example, if player 1 ducks at X 300
                    // and player 2 stands at 200, player 2 gets X +4. If both duck, nothing
                    // happens.
                    if ((player1.state == "duck" || player1.state == "duckRoll") && (player2.state != "duck" && player2.state != "duckRoll"))
                    {
                        if (player1.Pos.X > player2.Pos.X)
                        {
                            if (player2.state != "bump")
                            {
                                player2.Vel.X = 4;
                                player2.Vel.Y = -5;
                                player2.state = "bump";
                            }
                        }
                        else if (player1.Pos.X <= player2.Pos.X)
                        {
                            if (player2.state != "bump")
                            {
                                player2.Vel.X = -4;
                                player2.Vel.Y = -5;
                                player2.state = "bump";
                            }
                        }
                    }
                    else if ((player1.state != "duck" && player1.state != "duckRoll") && (player2.state == "duck" || player2.state == "duckRoll"))
                    {
                        if (player2.Pos.X > player1.Pos.X)
                        {
                            if (player1.state != "bump")
                            {
                                player1.Vel.X = 4;
                                player1.Vel.Y = -5;
                                player1.state = "bump";
                            }
                        }
                        else if (player2.Pos.X <= player1.Pos.X)
                        {
                            if (player1.state != "bump")
                            {
                                player1.Vel.X = -4;
                                player1.Vel.Y = -5;
                                player1.state = "bump";
                            }
                        }
                    }
                }
            }
            #endregion

            // With a marsh, and while no victory effect is active, a player below 6/7 of the
            // screen height loses and gets a splash. For example, with a screenH of 700 the line
            // is at 600.
            if (!noMarsh && !playerVic.active)
            {
                if (player1.Pos.Y > (screenH / 7) * 6 && !player1.dying)
                {
                    victory(2);
                    splash(player1.Pos);
                }
                if (player2.Pos.Y > (screenH / 7) * 6 && !player2.dying)
                {
                    victory(1);
                    splash(player2.Pos);
                }
                
            }
            else
            {
                // With no marsh, or while the victory effect is active, a player loses only after
                // falling past the bottom edge. Both players are tested, so both can trigger
                // victory in the same call.
                if(player1.Pos.Y > screenH && !player1.dying)
                    victory(2);
                if(player2.Pos.Y > screenH && !player2.dying)
                    victory(1);
            }
        }

        /// <summary>
        /// Fades each player's vibration strength by 0.1 per call while it is positive. A landing
        /// value of 1 fades out over about ten calls.
        /// </summary>
        private void CheckVibration()
        {
            if (ply1Vib > 0)
                ply1Vib -= 0.1f;
            if (ply2Vib > 0)
                ply2Vib -= 0.1f;
        }
        #endregion
    }
}
