/*
 * Advances one frame of a two-player match. Both players move under gravity, then the marsh water,
 * critters and bubbles run, and every thrown, fired or laid weapon flies and resolves its hits.
 * Effect sprites are kept on their players, and control then passes to the shared collision,
 * firing and vibration routines before each player's own sprite movement. All state lives in
 * fields of the partial Game1 class. The same body serves local play, a network host and a network
 * client, and branches on networkSession and IsHost to decide which machine drives which player.
 * Order matters: weapons and attachments move before CheckPlayerCollision and CheckBubbleCollision
 * see them, and the round-end packet goes out only after both players' movement has run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace mduel
{
    public partial class Game1
    {
        /// <summary>
        /// Called once per frame. gamer is read only on a network client, as the sender of the
        /// round-end packet, and is passed to player2Fire when a session exists; in local play
        /// player2Fire gets null instead.
        /// </summary>
        private void UpdateGameStuff(GameTime gameTime, LocalNetworkGamer gamer)
        {
            // The match runs when gameOn is set, or when a network session is in the Playing state
            // and not paused. paused is tested only in the network half, so a local game is
            // stopped by clearing gameOn, as the unplugged-pad branch below does.
            if (gameOn || (networkSession != null && networkSession.SessionState == NetworkSessionState.Playing && !paused))
            {
                // This music call repeats every running frame; the unplugged-pad branch switches
                // it to "pause", and clearing gameOn keeps this line from running again.
                backgroundMusic("play");
                // The host applies the edge bounce only to player1 and the client only to player2.
                // This matches the block near the end where each machine drives that same player
                // with handleSpriteMovement, and the other with handleSpriteMovementMP.
                if (networkSession != null && networkSession.IsHost)
                {
                    // Position is advanced with last frame's velocity before gravity is added, so
                    // a change to Vel made anywhere this frame shows up in Pos only on the next
                    // frame.
                    player1.Pos += player1.Vel;
                    // The speed is replaced, not added to, so touching the left margin always
                    // leaves the player moving right at exactly 3 whatever its earlier horizontal
                    // speed.
                    if (player1.Pos.X < 10)//ply1 Keep on screen
                    {
                        player1.Vel.X = 3;
                    }
                    // The right test adds 28 to X, so with screenW 1280 any X above 1252 forces a
                    // leftward speed of 3.
                    if ((player1.Pos.X + 28) > screenW)
                    {
                        player1.Vel.X = -3;
                    }
                    // Gravity is added only while Vel.Y is under 9, so falling speed stops growing
                    // once it reaches 9 and can overshoot it by at most one gravity step. While
                    // the victory animation plays no gravity is added, but Pos still moves by
                    // whatever Vel holds.
                    if (player1.Vel.Y < 9 && !playerVic.active) //Gravity
                    {
                        player1.Vel += gravity;
                    }
                    // On the host, player2's position and gravity are still advanced here, with no
                    // edge bounce.
                    player2.Pos += player2.Vel;
                    if (player2.Vel.Y < 9 && !playerVic.active)//Gravity Ply2
                    {
                        player2.Vel += gravity;
                    }
                }
                else if (networkSession != null && !networkSession.IsHost)
                {
                    // Mirror of the host branch with the roles swapped: player2 gets the edge
                    // bounce and gravity, and player1 only position and gravity.
                    player2.Pos += player2.Vel;
                    if (player2.Pos.X < 10)//ply2 Keep on screen
                    {
                        player2.Vel.X = 3;
                    }
                    if ((player2.Pos.X + 28) > screenW)
                    {
                        player2.Vel.X = -3;
                    }
                    if (player2.Vel.Y < 9 && !playerVic.active)//Gravity Ply2
                    {
                        player2.Vel += gravity;
                    }
                    player1.Pos += player1.Vel;
                    if (player1.Vel.Y < 9 && !playerVic.active) //Gravity
                    {
                        player1.Vel += gravity;
                    }
                }
                else
                {
                    // With no session, both players run on this machine, so both get the margin
                    // bounce and capped gravity.
                    player1.Pos += player1.Vel;
                    if (player1.Pos.X < 10)//ply1 Keep on screen
                    {
                        player1.Vel.X = 3;
                    }
                    if ((player1.Pos.X + 28) > screenW)
                    {
                        player1.Vel.X = -3;
                    }
                    if (player1.Vel.Y < 9 && !playerVic.active) //Gravity
                    {
                        player1.Vel += gravity;
                    }
                    player2.Pos += player2.Vel;
                    if (player2.Pos.X < 10)//ply2 Keep on screen
                    {
                        player2.Vel.X = 3;
                    }
                    if ((player2.Pos.X + 28) > screenW)
                    {
                        player2.Vel.X = -3;
                    }
                    if (player2.Vel.Y < 9 && !playerVic.active)//Gravity Ply2
                    {
                        player2.Vel += gravity;
                    }
                }//end if host
                // A "none" power means nothing is held, so the held-power sprite for that player
                // is animated only when a power has been assigned, for example by the swap
                // finalization below.
                if (player1.power != "none")
                {
                    ply1Has.handleSpriteMovement(gameTime);
                }
                if (player2.power != "none")
                {
                    ply2Has.handleSpriteMovement(gameTime);
                }
                //check to make sure player isn't controlling while unplugged
                if (secondaryFound)
                {
                    // Both pads are polled only after a second pad has been found. If either one
                    // reports disconnected, the match is stopped in place: a menu sound plays,
                    // music pauses, gameOn is cleared and paused set, so the guard at the top of
                    // this method fails from the next frame on.
                    if (!GamePad.GetState(primary).IsConnected || !GamePad.GetState(secondary).IsConnected)
                    {
                        soundHandeler("menuASound");
                        backgroundMusic("pause");
                        gameOn = false;
                        paused = true;
                        // The pause menu goes into the first null slot of activeMenuArray with its
                        // first item selected. Setting z to Length ends the loop after that one
                        // insert, so later null slots stay empty. If no slot is null, no menu is
                        // pushed, though the game is still halted and message 6 still shown.
                        for (int z = 0; z < activeMenuArray.Length; z++)
                        {
                            if (activeMenuArray[z] == null)
                            {
                                activeMenuArray.SetValue(pause, z);
                                activeMenuArray[z].menuItems[0].selected = true;
                                z = activeMenuArray.Length;
                            }

                        }
                        allMessageArray[6].active = true;
                    }
                }//end if second connected
                // Everything in this block, water, hoppers and floaters, runs only when the level
                // has a marsh. Bubbles and weapons below run either way.
                if (!noMarsh) //run random critters and bubbles in marsh
                {
                    // Each water point receives the shared frame counter and its own index; the
                    // bound Length - 1 leaves the final point out of this call.
                    for (int i = 0; i < waterArray.Length - 1; i++) //update each water point
                    {
                        waterArray[i].update(count, i);

                    }
                    //increment count
                    count++;

                    // Spreads height differences between neighbouring water points so a
                    // disturbance travels along the surface. For point i, the difference from each
                    // neighbour, scaled by Spread, is added to that neighbour's speed and
                    // position. Example: Spread 0.1, point 5 at Y 110 and point 4 at Y 100 gives
                    // leftDeltas[5] = 0.1 × 10 = 1, so point 4 gains 1 in Vel.Y now and 1 in Pos.Y
                    // in the second loop.
                    float[] leftDeltas = new float[waterArray.Length];
                    float[] rightDeltas = new float[waterArray.Length];
                    // Two full passes per frame make the ripple travel twice as far per frame. The
                    // delta arrays are reused across both passes; leftDeltas[0] and the last
                    // rightDeltas entry are never written and never applied.
                    for (int j = 0; j < 2; j++) //run twice because it does two points per interval
                    {
                        for (int i = 0; i < waterArray.Length; i++)
                        {
                            //check left point
                            if (i > 0)
                            {
                                // The first inner loop changes only velocities, and positions stay
                                // untouched until the second loop. So every delta in one pass is
                                // computed from heights taken at the same moment, and the order of
                                // i does not bias the spread.
                                leftDeltas[i] = waterArray[i].Spread * (waterArray[i].Pos.Y - waterArray[i - 1].Pos.Y);
                                waterArray[i - 1].Vel.Y += leftDeltas[i];
                            }
                            if (i < waterArray.Length - 1)
                            {
                                rightDeltas[i] = waterArray[i].Spread * (waterArray[i].Pos.Y - waterArray[i + 1].Pos.Y);
                                waterArray[i + 1].Vel.Y += rightDeltas[i];
                            }
                        }//end waterarray
                        // Applying all position deltas after they are all computed keeps one
                        // point's move from feeding into its neighbour's delta within the same
                        // pass.
                        for (int i = 0; i < waterArray.Length; i++)
                        {
                            if (i > 0)
                                waterArray[i - 1].Pos.Y += leftDeltas[i];
                            if (i < waterArray.Length - 1)
                                waterArray[i + 1].Pos.Y += rightDeltas[i];
                        }//end waterarray
                    }//end run twice
                    // Hoppers are small critters that leap out of the marsh and fall back. Each of
                    // the three is handled by the same spawn-then-move pattern, and only in a
                    // marsh flagged flamingMarsh.
                    if (flamingMarsh)
                    {
                        // rndNum is reused by all three spawn rolls; each roll overwrites it
                        // before it is compared.
                        int rndNum = 0;
                        //hopper animals
                        if (!hopper01.active)
                        {
                            // An idle hopper spawns when a roll hits 15. That is a 1 in 500 chance
                            // per frame under lowGrav and 1 in 250 otherwise, which keeps leaps
                            // about as frequent when the slower gravity keeps each one airborne
                            // longer.
                            if (lowGrav)
                            {
                                rndNum = rnd.Next(0, 500);
                            }
                            else
                            {
                                rndNum = rnd.Next(0, 250);
                            }
                            if (rndNum == 15)
                            {
                                // Spawns at the marsh line screenH - 50, at an X at least 50 from
                                // either edge. The X speed is -5 to 5 and the Y speed -12 to -6,
                                // since Random.Next excludes its upper bound, so the hopper always
                                // starts upward.
                                hopper01.active = true;
                                hopper01.Pos.Y = screenH - 50;
                                hopper01.Pos.X = rnd.Next(50, screenW - 50);
                                hopper01.Vel.X = rnd.Next(-5, 6);
                                hopper01.Vel.Y = rnd.Next(-12, -5);
                                // The splash at launch pairs with the splash in the landing check
                                // below.
                                splashUp(hopper01.Pos);
                            }
                        }//end generate hopper01
                        // Each hopper rolls independently, so two or three may launch in the same
                        // frame.
                        if (!hopper02.active)
                        {
                            if (lowGrav)
                            {
                                rndNum = rnd.Next(0, 500);
                            }
                            else
                            {
                                rndNum = rnd.Next(0, 250);
                            }
                            if (rndNum == 15)
                            {
                                hopper02.active = true;
                                hopper02.Pos.Y = screenH - 50;
                                hopper02.Pos.X = rnd.Next(50, screenW - 50);
                                hopper02.Vel.X = rnd.Next(-5, 6);
                                hopper02.Vel.Y = rnd.Next(-12, -5);
                                splashUp(hopper02.Pos);
                            }
                        }//end generate hopper02
                        // Same spawn roll and launch ranges as the first two hoppers.
                        if (!hopper03.active)
                        {
                            if (lowGrav)
                            {
                                rndNum = rnd.Next(0, 500);
                            }
                            else
                            {
                                rndNum = rnd.Next(0, 250);
                            }
                            if (rndNum == 15)
                            {
                                hopper03.active = true;
                                hopper03.Pos.Y = screenH - 50;
                                hopper03.Pos.X = rnd.Next(50, screenW - 50);
                                hopper03.Vel.X = rnd.Next(-5, 6);
                                hopper03.Vel.Y = rnd.Next(-12, -5);
                                splashUp(hopper03.Pos);
                            }
                        }//end generate hopper03
                        // Position moves before gravity is added, with no cap on falling speed.
                        // The landing test uses > rather than >=, so a hopper placed exactly on
                        // screenH - 50 at spawn survives its first frame: its negative Y speed
                        // lifts it first. Example: with screenH 720 it starts at 670 and with
                        // Vel.Y -9 moves to 661 before any check.
                        if (hopper01.active)
                        {
                            hopper01.Pos += hopper01.Vel;
                            hopper01.Vel += gravity;
                            hopper01.handleSpriteMovement(gameTime);
                            // Crossing back below the marsh line ends the leap with a splash at
                            // the entry point; the hopper stays idle until its spawn roll succeeds
                            // again.
                            if (hopper01.Pos.Y > screenH - 50)
                            {
                                hopper01.active = false;
                                splash(hopper01.Pos);
                            }
                        }//end run hopper01
                        // Same flight and landing as hopper01.
                        if (hopper02.active)
                        {
                            hopper02.Pos += hopper02.Vel;
                            hopper02.Vel += gravity;
                            hopper02.handleSpriteMovement(gameTime);
                            if (hopper02.Pos.Y > screenH - 50)
                            {
                                hopper02.active = false;
                                splash(hopper02.Pos);
                            }
                        }//end run hopper02
                        // Same flight and landing as hopper01.
                        if (hopper03.active)
                        {
                            hopper03.Pos += hopper03.Vel;
                            hopper03.Vel += gravity;
                            hopper03.handleSpriteMovement(gameTime);
                            if (hopper03.Pos.Y > screenH - 50)
                            {
                                hopper03.active = false;
                                splash(hopper03.Pos);
                            }
                        }//end run hopper03
                    }
                    // Floaters ride the water surface: their counter picks the water point they
                    // sit on, and null slots are skipped.
                    for (int i = 0; i < floaters.Length; i++)
                    {
                        if (floaters[i] != null)
                        {
                            floaters[i].handleSpriteMovement(gameTime);
                            // Height is half the water point's Y offset by half the screen height,
                            // which halves the ripple amplitude for floaters. Example: water Y 500
                            // and screenH 720 give 250 + 360 = 610.
                            floaters[i].Pos.Y = (waterArray[floaters[i].counter].Pos.Y / 2) + (screenH / 2);
                            // This code changes only Y; any horizontal drift comes from elsewhere.
                            // Once a floater is more than 20 pixels past the left edge, it is
                            // moved 115 to 269 pixels beyond the right edge so it re-enters later.
                            if (floaters[i].Pos.X < -20)
                            {
                                floaters[i].Pos.X = screenW + rnd.Next(115, 270);
                            }
                        }

                    }//end for floating animals
                }
                // Bubbles are processed in two passes: every live bubble is animated first, then
                // updated or respawned. A bubble spawned this frame therefore gets its first
                // update but no animation until next frame. A name of "none" marks a free slot.
                for (int i = 0; i < bubbleArray.Length; i++)
                {
                    if (bubbleArray[i].name != "none")
                    {
                        bubbleArray[i].handleSpriteMovement(gameTime);
                    }
                }
                for (int i = 0; i < bubbleArray.Length; i++)
                {

                    // Update receives the screen size and noMarsh flag, so bubble movement bounds
                    // follow the level type.
                    if (bubbleArray[i].name != "none")
                    {
                        bubbleArray[i].Update(screenW, screenH, noMarsh);
                    }
                    else
                    {
                        // Free slots are refilled only while no victory animation plays, and only
                        // by a host or a local game. A network client never spawns bubbles in this
                        // method.
                        if (!playerVic.active)
                        {
                            if ((networkSession != null && networkSession.IsHost) || networkSession == null)
                            {
                                spawnBubble(i);
                            }
                        }
                    }
                }//end bubble loop
                // Bubble-pop effects advance only while active and are not moved here.
                if (bPop01.active)
                {
                    bPop01.handleSpriteMovementSingle(gameTime);
                }
                if (bPop02.active)
                {
                    bPop02.handleSpriteMovementSingle(gameTime);
                }
                if (bPop03.active)
                {
                    bPop03.handleSpriteMovementSingle(gameTime);
                }
                // While the swap effect is active it animates and travels by its own velocity. The
                // frame it turns inactive with swapOn still set, the carried power is delivered
                // once.
                if (swapEffect.active)
                {
                    swapEffect.handleSpriteMovementSingle(gameTime);
                    swapEffect.Pos += swapEffect.Vel;
                }
                else
                {
                    if (!swapEffect.active && swapOn)
                    {//finalize the swap of bubble
                        // The receiving player is chosen by which half of the screen the effect
                        // ended in, using whole-number division. With screenW 1280, X below 640
                        // goes to player1 and above 640 to player2. At exactly 640 neither branch
                        // runs, but swapOn is still cleared and the power reset, so nobody
                        // receives it.
                        if (swapEffect.Pos.X < (screenW / 2))//goes to ply1
                        {
                            // The player's power, the held-icon name and its spawn are kept in
                            // step, so the held-power check near the top animates the new icon
                            // from the next frame on.
                            player1.power = swapEffect.power;
                            ply1Has.name = player1.power;
                            ply1Has.spawn();
                            bubblePoof(3);
                        }
                        else if (swapEffect.Pos.X > (screenW / 2))//goes to ply2
                        {
                            player2.power = swapEffect.power;
                            ply2Has.name = player2.power;
                            ply2Has.spawn();
                            bubblePoof(4);
                        }
                        // Clearing swapOn makes the delivery happen once. Resetting power to
                        // "none" keeps a stale power from being delivered by a later swap that
                        // never set one.
                        swapOn = false;
                        swapEffect.power = "none";
                    }//end finalize

                }
                // The three wand sprites animate every running frame with no active check.
                wandL.handleSpriteMovement(gameTime);
                wandR.handleSpriteMovement(gameTime);
                wandT.handleSpriteMovement(gameTime);
                // Poof effects, like the bubble pops, advance only while active.
                if (poof01.active)
                {
                    poof01.handleSpriteMovementSingle(gameTime);
                }
                if (poof02.active)
                {
                    poof02.handleSpriteMovementSingle(gameTime);
                }
                if (poof03.active)
                {
                    poof03.handleSpriteMovementSingle(gameTime);
                }
                #region Player1&2 holds
                // A grenade flies under gravity capped at a falling speed of 9. It explodes on any
                // top platform only while falling, so one thrown upward passes through platforms
                // from below. The loop does not stop at the first hit, so every platform it
                // overlaps that frame is passed to platKill.
                if (p1grenade.active)
                {
                    p1grenade.handleSpriteMovement(gameTime);
                    p1grenade.Pos += p1grenade.Vel;
                    if (p1grenade.Vel.Y < 9)
                    {
                        p1grenade.Vel += gravity;
                    }
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            // The Vel.Y > 0 condition applies only to top platforms; bottom
                            // platforms below take a hit at any speed.
                            if (p1grenade.colBox.Intersects(platColArray[i].colBox) && p1grenade.Vel.Y > 0)
                            {
                                p1grenade.active = false;
                                player1Explotion(p1grenade.Pos);
                                soundHandeler("grenadeSound");
                                platKill(i, false, false);
                                // recheck is raised after each platKill here and in every other
                                // weapon block that removes a platform.
                                recheck = true;
                            }
                        }
                    }
                    // A level without a marsh has bottom platforms the grenade can destroy. With a
                    // marsh it sinks instead, ending with a splash once below screenH - 30, with
                    // no explosion or platform loss. The loop bound comes from bottomPlatColArray
                    // while the null test reads bottomPlatArray.
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p1grenade.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p1grenade.active = false;
                                    player1Explotion(p1grenade.Pos);
                                    soundHandeler("grenadeSound");
                                    platKill(i, true, false);
                                    recheck = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (p1grenade.Pos.Y > screenH - 30)
                        {
                            splash(p1grenade.Pos);
                            p1grenade.active = false;
                        }
                    }//end not no marsh
                }
                // Same flight and hit rules as p1grenade, but explosions go through
                // player2Explotion.
                if (p2grenade.active)
                {
                    p2grenade.handleSpriteMovement(gameTime);
                    p2grenade.Pos += p2grenade.Vel;
                    if (p2grenade.Vel.Y < 9)
                    {
                        p2grenade.Vel += gravity;
                    }
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p2grenade.colBox.Intersects(platColArray[i].colBox) && p2grenade.Vel.Y > 0)
                            {
                                p2grenade.active = false;
                                player2Explotion(p2grenade.Pos);
                                soundHandeler("grenadeSound");
                                platKill(i, false, false);
                                recheck = true;
                            }
                        }
                    }
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p2grenade.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p2grenade.active = false;
                                    player2Explotion(p2grenade.Pos);
                                    soundHandeler("grenadeSound");
                                    platKill(i, true, false);
                                    recheck = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (p2grenade.Pos.Y > screenH - 30)
                        {
                            splash(p2grenade.Pos);
                            p2grenade.active = false;
                        }
                    }//end if no marsh
                }
                // TNT falls with capped gravity but sticks instead of exploding on contact:
                // touching any platform zeroes both speeds, and it remembers which platform it
                // rests on. It goes off only once it turns inactive.
                if (p1tnt.active)
                {
                    p1tnt.handleSpriteMovementSingle(gameTime);
                    p1tnt.Pos += p1tnt.Vel;
                    if (p1tnt.Vel.Y < 9)
                    {
                        p1tnt.Vel += gravity;
                    }
                    // plat is -1 for none, 0 for a top platform and 1 for a bottom one; platPos is
                    // the index in that array. If several platforms overlap, the last index
                    // checked wins, and a bottom hit overrides a top one since that loop runs
                    // second.
                    int platPos = 0, plat = -1;
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p1tnt.colBox.Intersects(platColArray[i].colBox))
                            {
                                p1tnt.Vel.Y = 0;
                                p1tnt.Vel.X = 0;
                                platPos = i;
                                plat = 0;//top platform
                            }
                        }
                    }//end for platform check
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p1tnt.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p1tnt.Vel.Y = 0;
                                    p1tnt.Vel.X = 0;
                                    platPos = i;
                                    plat = 1;//bottom platform
                                }
                            }
                        }
                    }//end for bottom platform check
                    // The block was entered with p1tnt.active true and nothing between clears it,
                    // so this branch runs only on the frame the animation call at the top turned
                    // it off. The resting platform, if any, is then destroyed; with plat still -1
                    // the explosion happens without platform loss.
                    if (!p1tnt.active)
                    {
                        player1Explotion(p1tnt.Pos);
                        soundHandeler("grenadeSound");
                        if (plat == 0)
                        {
                            platKill(platPos, false, false);
                            recheck = true;
                        }
                        else if (plat == 1)
                        {
                            platKill(platPos, true, false);
                            recheck = true;
                        }
                    }
                    else if (p1tnt.Pos.Y > screenH - 30 && !noMarsh)
                    {
                        // In a marsh level, a still-active TNT that drops below screenH - 30 sinks
                        // with a splash and never explodes. The else keeps this from running on
                        // the frame it detonated.
                        splash(p1tnt.Pos);
                        p1tnt.active = false;
                    }//end running tnt
                }
                // Same stick-then-detonate logic as p1tnt, credited to player2Explotion.
                if (p2tnt.active)
                {
                    p2tnt.handleSpriteMovementSingle(gameTime);
                    p2tnt.Pos += p2tnt.Vel;
                    if (p2tnt.Vel.Y < 9)
                    {
                        p2tnt.Vel += gravity;
                    }
                    int platPos = 0, plat = -1;
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p2tnt.colBox.Intersects(platColArray[i].colBox))
                            {
                                p2tnt.Vel.Y = 0;
                                p2tnt.Vel.X = 0;
                                platPos = i;
                                plat = 0;
                            }
                        }

                    }//end for tnt platform coll
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p2tnt.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p2tnt.Vel.Y = 0;
                                    p2tnt.Vel.X = 0;
                                    platPos = i;
                                    plat = 1;
                                }
                            }
                        }
                    }//end for tnt collision with bottom plat
                    if (!p2tnt.active)
                    {
                        player2Explotion(p2tnt.Pos);
                        soundHandeler("grenadeSound");
                        if (plat == 0)
                        {
                            platKill(platPos, false, false);
                            recheck = true;
                        }
                        else if (plat == 1)
                        {
                            platKill(platPos, true, false);
                            recheck = true;
                        }
                    }
                    else if (p2tnt.Pos.Y > screenH - 30 && !noMarsh)
                    {
                        splash(p2tnt.Pos);
                        p2tnt.active = false;
                    }
                }
                // A puck falls with gravity capped at 8 and slides along platforms rather than
                // exploding on them. It explodes on a shield or the opposing player, and destroys
                // any mine or the other puck it touches.
                if (p1puck.active)
                {
                    p1puck.handleSpriteMovement(gameTime);
                    p1puck.Pos += p1puck.Vel;
                    //make grav a bit slower so it hits stuff lol.
                    if (p1puck.Vel.Y < 8)
                    {
                        p1puck.Vel += gravity;
                    }
                    //platform checks
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p1puck.colBox.Intersects(platColArray[i].colBox))
                            {
                                // Each frame of overlap zeroes the fall and lifts the puck by one
                                // pixel. Gravity pulls it back the next frame, so it rides the
                                // platform's top edge while keeping its horizontal speed.
                                p1puck.Vel.Y = 0;
                                p1puck.Pos.Y -= 1;
                            }
                        }
                    }//end for plat collision
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p1puck.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p1puck.Vel.Y = 0;
                                    p1puck.Pos.Y -= 1;
                                }
                            }
                        }
                    }//end check botttom platform
                    else
                    {
                        // In a marsh level the puck is lost to a splash below screenH - 30. The
                        // shield and player tests that follow still run this frame.
                        if (p1puck.Pos.Y > screenH - 30)
                        {
                            splash(p1puck.Pos);
                            p1puck.active = false;
                        }
                    }//end if no marsh
                    // shield and player collision
                    if (p1puck.colBox.Intersects(p2shield.colBox) && p2shield.active)
                    {
                        // The shield test comes first and the player test is an else, so a puck
                        // touching both p2shield and player2 in the same frame is absorbed without
                        // calling victory.
                        p1puck.active = false;
                        player1Explotion(p1puck.Pos);
                        soundHandeler("grenadeSound");
                    }
                    else if (p1puck.colBox.Intersects(player2.colBox))
                    {
                        p1puck.active = false;
                        player1Explotion(p1puck.Pos);
                        soundHandeler("grenadeSound");
                        // Throughout this method a hit on player2 passes 1 to victory and a hit on
                        // player1 passes 2, whichever player owned the weapon.
                        victory(1);
                    }
                    //collide with other pucks
                    if (p1puck.colBox.Intersects(p1mine.colBox) && p1mine.active)
                    {
                        // Mines touched by the puck are destroyed, but the puck itself stays
                        // active and keeps moving.
                        p1mine.active = false;
                        player1Explotion(p1mine.Pos);
                        soundHandeler("grenadeSound");
                    }
                    if (p1puck.colBox.Intersects(p2mine.colBox) && p2mine.active)
                    {
                        p2mine.active = false;
                        player1Explotion(p2mine.Pos);
                        soundHandeler("grenadeSound");
                    }
                    // Puck-against-puck is resolved only here, and destroys both with an explosion
                    // at each. The p2puck block has no matching test, so on this frame p2puck,
                    // already inactive, is skipped.
                    if (p1puck.colBox.Intersects(p2puck.colBox) && p2puck.active)
                    {
                        p2puck.active = false;
                        p1puck.active = false;
                        soundHandeler("grenadeSound");
                        player1Explotion(p1puck.Pos);
                        player2Explotion(p2puck.Pos);
                    }
                }//end puck1
                if (p2puck.active)
                {
                    // Mirror of the p1puck block against p1shield and player1, minus the
                    // puck-against-puck test handled above.
                    p2puck.handleSpriteMovement(gameTime);
                    p2puck.Pos += p2puck.Vel;
                    if (p2puck.Vel.Y < 8)
                    {
                        p2puck.Vel += gravity;
                    }
                    //platform checks
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p2puck.colBox.Intersects(platColArray[i].colBox))
                            {
                                p2puck.Vel.Y = 0;
                                p2puck.Pos.Y -= 1;
                            }
                        }//end check null in plat array
                    }//end for
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p2puck.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p2puck.Vel.Y = 0;
                                    p2puck.Pos.Y -= 1;
                                }
                            }//end check on null
                        }//end for evaluate bottom platforms
                    }//end if marsh
                    else
                    {
                        if (p2puck.Pos.Y > screenH - 30)
                        {
                            splash(p2puck.Pos);
                            p2puck.active = false;
                        }
                    }//end if no marsh
                    if (p2puck.colBox.Intersects(p1shield.colBox) && p1shield.active)
                    {
                        p2puck.active = false;
                        player2Explotion(p2puck.Pos);
                        soundHandeler("grenadeSound");
                    }
                    else if (p2puck.colBox.Intersects(player1.colBox))
                    {
                        p2puck.active = false;
                        player2Explotion(p2puck.Pos);
                        soundHandeler("grenadeSound");
                        victory(2);
                    }
                    //collide with mines
                    if (p2puck.colBox.Intersects(p1mine.colBox) && p1mine.active)
                    {
                        p1mine.active = false;
                        player2Explotion(p1mine.Pos);
                        soundHandeler("grenadeSound");
                    }
                    if (p2puck.colBox.Intersects(p2mine.colBox) && p2mine.active)
                    {
                        p2mine.active = false;
                        player2Explotion(p2mine.Pos);
                        soundHandeler("grenadeSound");
                    }
                }//end p2 puck
                // Lightning and sparkle effects are pinned to their player's position each frame
                // and stop following and animating during the victory animation.
                if (p1lightning.active && !playerVic.active)
                {
                    p1lightning.handleSpriteMovement(gameTime);
                    p1lightning.Pos = player1.Pos;
                }
                if (p2lightning.active && !playerVic.active)
                {
                    p2lightning.handleSpriteMovement(gameTime);
                    p2lightning.Pos = player2.Pos;
                }
                if (p1sparkle.active && !playerVic.active)
                {
                    p1sparkle.handleSpriteMovement(gameTime);
                    p1sparkle.Pos = player1.Pos;
                }
                if (p2sparkle.active && !playerVic.active)
                {
                    p2sparkle.handleSpriteMovement(gameTime);
                    p2sparkle.Pos = player2.Pos;
                }
                // Mines are not moved here; they stay where placed and are tested against both
                // players and both shields. The four tests are not chained with else, so after one
                // hit deactivates the mine, later tests can still match in the same frame and
                // explode again.
                if (p1mine.active)
                {
                    p1mine.handleSpriteMovement(gameTime);
                    //check player collide
                    if (p1mine.colBox.Intersects(player1.playerCol))
                    {
                        // Touching its own layer, player1, counts as a hit on player1 and passes
                        // 2, while touching player2 passes 1.
                        player1Explotion(p1mine.Pos);
                        p1mine.active = false;
                        soundHandeler("grenadeSound");
                        victory(2);
                    }
                    // Shield contact destroys the mine without calling victory; these shield tests
                    // do not look at the shield's active flag.
                    if (p1mine.colBox.Intersects(p2shield.colBox))
                    {
                        p1mine.active = false;
                        player1Explotion(p1mine.Pos);
                        soundHandeler("grenadeSound");
                    }
                    //check player collide
                    if (p1mine.colBox.Intersects(player2.playerCol))
                    {
                        player1Explotion(p1mine.Pos);
                        p1mine.active = false;
                        soundHandeler("grenadeSound");
                        victory(1);
                    }
                    if (p1mine.colBox.Intersects(p1shield.colBox))
                    {
                        p1mine.active = false;
                        player1Explotion(p1mine.Pos);
                        soundHandeler("grenadeSound");
                    }
                }
                // Same four tests as p1mine with the same victory mapping, with explosions
                // credited to player2Explotion.
                if (p2mine.active)
                {
                    p2mine.handleSpriteMovement(gameTime);
                    //check player collide
                    if (p2mine.colBox.Intersects(player1.playerCol))
                    {
                        player2Explotion(p2mine.Pos);
                        p2mine.active = false;
                        soundHandeler("grenadeSound");
                        victory(2);
                    }
                    if (p2mine.colBox.Intersects(p1shield.colBox))
                    {
                        p2mine.active = false;
                        player2Explotion(p2mine.Pos);
                        soundHandeler("grenadeSound");
                    }
                    //check player collide
                    if (p2mine.colBox.Intersects(player2.playerCol))
                    {
                        player2Explotion(p2mine.Pos);
                        p2mine.active = false;
                        soundHandeler("grenadeSound");
                        victory(1);
                    }
                    if (p2mine.colBox.Intersects(p2shield.colBox))
                    {
                        p2mine.active = false;
                        player2Explotion(p2mine.Pos);
                        soundHandeler("grenadeSound");
                    }
                }
                // Missiles move by subtracting Vel, so their stored velocity points opposite to
                // the direction of travel. They get no gravity. Any platform touched, top or
                // bottom, is destroyed with an explosion, and in a marsh level they splash out
                // below screenH - 30.
                if (p1missle.active)
                {
                    p1missle.handleSpriteMovement(gameTime);
                    p1missle.Pos -= p1missle.Vel;
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p1missle.colBox.Intersects(platColArray[i].colBox))
                            {
                                p1missle.active = false;
                                player1Explotion(p1missle.Pos);
                                soundHandeler("grenadeSound");
                                platKill(i, false, false);
                                recheck = true;
                            }
                        }
                    }
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p1missle.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p1missle.active = false;
                                    player1Explotion(p1missle.Pos);
                                    soundHandeler("grenadeSound");
                                    platKill(i, true, false);
                                    recheck = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (p1missle.Pos.Y > screenH - 30)
                        {
                            splash(p1missle.Pos);
                            p1missle.active = false;
                        }
                    }
                }//end p1 missle
                // Second player1 missile, with logic identical to the first so a volley of three
                // can be in flight at once.
                if (p1missle02.active)
                {
                    p1missle02.handleSpriteMovement(gameTime);
                    p1missle02.Pos -= p1missle02.Vel;
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p1missle02.colBox.Intersects(platColArray[i].colBox))
                            {
                                p1missle02.active = false;
                                player1Explotion(p1missle02.Pos);
                                soundHandeler("grenadeSound");
                                platKill(i, false, false);
                                recheck = true;
                            }
                        }
                    }//end for plat col
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p1missle02.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p1missle02.active = false;
                                    player1Explotion(p1missle02.Pos);
                                    soundHandeler("grenadeSound");
                                    platKill(i, true, false);
                                    recheck = true;
                                }
                            }
                        }
                    }//end no marsh
                    else
                    {
                        if (p1missle02.Pos.Y > screenH - 30)
                        {
                            splash(p1missle02.Pos);
                            p1missle02.active = false;
                        }
                    }
                }
                // Third player1 missile, identical to the first two.
                if (p1missle03.active)
                {
                    p1missle03.handleSpriteMovement(gameTime);
                    p1missle03.Pos -= p1missle03.Vel;
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p1missle03.colBox.Intersects(platColArray[i].colBox))
                            {
                                p1missle03.active = false;
                                player1Explotion(p1missle03.Pos);
                                soundHandeler("grenadeSound");
                                platKill(i, false, false);
                                recheck = true;
                            }
                        }
                    }
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p1missle03.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p1missle03.active = false;
                                    player1Explotion(p1missle03.Pos);
                                    soundHandeler("grenadeSound");
                                    platKill(i, true, false);
                                    recheck = true;
                                }
                            }
                        }
                    }//end if no marsh
                    else
                    {
                        if (p1missle03.Pos.Y > screenH - 30)
                        {
                            splash(p1missle03.Pos);
                            p1missle03.active = false;
                        }
                    }
                }
                // Player2's three missiles repeat the player1 missile logic, with explosions
                // credited to player2Explotion.
                if (p2missle.active)
                {
                    p2missle.handleSpriteMovement(gameTime);
                    p2missle.Pos -= p2missle.Vel;
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p2missle.colBox.Intersects(platColArray[i].colBox))
                            {
                                p2missle.active = false;
                                player2Explotion(p2missle.Pos);
                                soundHandeler("grenadeSound");
                                platKill(i, false, false);
                                recheck = true;
                            }
                        }
                    }
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p2missle.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p2missle.active = false;
                                    player2Explotion(p2missle.Pos);
                                    soundHandeler("grenadeSound");
                                    platKill(i, true, false);
                                    recheck = true;
                                }
                            }
                        }
                    }//end if no marsh
                    else
                    {
                        if (p2missle.Pos.Y > screenH - 30)
                        {
                            splash(p2missle.Pos);
                            p2missle.active = false;
                        }

                    }
                }//end player2 missle
                // Second player2 missile, same logic as the first.
                if (p2missle02.active)
                {
                    p2missle02.handleSpriteMovement(gameTime);
                    p2missle02.Pos -= p2missle02.Vel;
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p2missle02.colBox.Intersects(platColArray[i].colBox))
                            {
                                p2missle02.active = false;
                                player2Explotion(p2missle02.Pos);
                                soundHandeler("grenadeSound");
                                platKill(i, false, false);
                                recheck = true;
                            }
                        }

                    }
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p2missle02.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p2missle02.active = false;
                                    player2Explotion(p2missle02.Pos);
                                    soundHandeler("grenadeSound");
                                    platKill(i, true, false);
                                    recheck = true;
                                }
                            }
                        }
                    }//end if no marsh
                    else
                    {
                        if (p2missle02.Pos.Y > screenH - 30)
                        {
                            splash(p2missle02.Pos);
                            p2missle02.active = false;
                        }
                    }
                }
                // Third player2 missile, same logic as the first.
                if (p2missle03.active)
                {
                    p2missle03.handleSpriteMovement(gameTime);
                    p2missle03.Pos -= p2missle03.Vel;
                    for (int i = 0; i < platColArray.Length; i++)
                    {
                        if (platColArray[i] != null)
                        {
                            if (p2missle03.colBox.Intersects(platColArray[i].colBox))
                            {
                                p2missle03.active = false;
                                player2Explotion(p2missle03.Pos);
                                soundHandeler("grenadeSound");
                                platKill(i, false, false);
                                recheck = true;
                            }
                        }

                    }
                    if (noMarsh)
                    {
                        for (int i = 0; i < bottomPlatColArray.Length; i++)
                        {
                            if (bottomPlatArray[i] != null)
                            {
                                if (p2missle03.colBox.Intersects(bottomPlatColArray[i].colBox))
                                {
                                    p2missle03.active = false;
                                    player2Explotion(p2missle03.Pos);
                                    soundHandeler("grenadeSound");
                                    platKill(i, true, false);
                                    recheck = true;
                                }
                            }
                        }
                    }//end if no marsh
                    else
                    {
                        if (p2missle03.Pos.Y > screenH - 30)
                        {
                            splash(p2missle03.Pos);
                            p2missle03.active = false;
                        }
                    }
                }
                // The white nuke flash only plays its single-pass animation while active; nothing
                // here moves it or ends it.
                if (nukeWhite.active)
                {
                    nukeWhite.handleSpriteMovementSingle(gameTime);
                }
                #endregion
                //check explosive animations
                #region Explosions
                if (p1explosion.active)
                {
                    // Explosion and puff sprites advance single-pass animations only while active,
                    // and this code never changes their position, so they play where the explosion
                    // helpers placed them.
                    p1explosion.handleSpriteMovementSingle(gameTime);
                }
                if (p1explosion02.active)
                {
                    p1explosion02.handleSpriteMovementSingle(gameTime);
                }
                if (p1explosion03.active)
                {
                    p1explosion03.handleSpriteMovementSingle(gameTime);
                }

                if (p2explosion.active)
                {
                    p2explosion.handleSpriteMovementSingle(gameTime);
                }
                if (p2explosion02.active)
                {
                    p2explosion02.handleSpriteMovementSingle(gameTime);
                }
                if (p2explosion03.active)
                {
                    p2explosion03.handleSpriteMovementSingle(gameTime);
                }

                if (p1puff.active)
                {
                    p1puff.handleSpriteMovementSingle(gameTime);
                }
                if (p2puff.active)
                {
                    p2puff.handleSpriteMovementSingle(gameTime);
                }
                #endregion
                // While player1 has the parachute open and is falling, the descent is held to a
                // fixed slow speed and sideways motion to a fixed drift.
                if (p1parachute.active)
                {
                    // Vel.Y above 0 is read as still falling. Once something else in the game
                    // zeroes or reverses it, the landed branch closes the parachute.
                    if (player1.Vel.Y > 0)//make sure player is falling
                    {

                        p1parachute.handleSpriteMovement(gameTime);
                        // Update positions the canopy from the player, then Y is overwritten to
                        // sit 25 above the player, so the vertical placement here always wins.
                        p1parachute.Update(player1.Pos);
                        p1parachute.Pos.Y = player1.Pos.Y - 25;
                        // Gravity was added earlier this frame, and this overwrite drops the fall
                        // rate back to 1 unit per frame while the canopy is open. The next frame
                        // adds gravity again, so Vel.Y stays above 0 and the parachute stays open
                        // until something else in the frame resets it.
                        player1.Vel.Y = 1;//slow down y speed

                        //move player horizontally
                        if (player1.Vel.X != 0)
                        {
                            // Drift applies only if the player already had horizontal speed, so a
                            // straight drop stays straight. Direction comes from facing, with
                            // speed 4 and walk frame 2 for right and 9 for left.
                            if (player1.facing == "right")
                            {
                                player1.Vel.X = 4;
                                player1.currentFrame = 2;

                                // Past screenW - 28 the drift turns around: speed, facing and
                                // frame all flip together. Example: with screenW 1280, X 1253
                                // switches to -4 facing left.
                                if (player1.Pos.X > (screenW - 28))//reverse movement of para
                                {
                                    player1.Vel.X = -4;
                                    player1.facing = "left";
                                    player1.currentFrame = 9;
                                }//end check edge
                            }
                            // This is a separate if, not else-if, so after a flip at the right
                            // edge it runs in the same frame and reapplies -4. X is not below 0
                            // there, so it does not flip back.
                            if (player1.facing == "left")
                            {
                                player1.Vel.X = -4;
                                player1.currentFrame = 9;

                                if (player1.Pos.X < 0)//reverse movement of para
                                {
                                    player1.Vel.X = 4;
                                    player1.facing = "right";
                                    player1.currentFrame = 2;
                                }//end check edge
                            }
                        }//end move horizontally player drifting

                    }//end check plyr falling
                    else//if player landed
                    {
                        // On landing, both speeds are zeroed so the player does not keep the
                        // parachute drift.
                        p1parachute.active = false;
                        player1.Vel.Y = 0;
                        player1.Vel.X = 0;
                    }
                }
                // Same parachute rule for player2, except the canopy X is copied directly and no
                // walk frames are set.
                if (p2parachute.active)
                {
                    if (player2.Vel.Y > 0)//make sure player is falling
                    {
                        p2parachute.handleSpriteMovement(gameTime);
                        p2parachute.Pos.X = player2.Pos.X;
                        p2parachute.Pos.Y = player2.Pos.Y - 25;
                        player2.Vel.Y = 1;
                        if (player2.Vel.X != 0)
                        {
                            if (player2.facing == "right")
                            {
                                player2.Vel.X = 4;
                                if (player2.Pos.X > (screenW - 28))//reverse movement of para
                                {
                                    player2.Vel.X = -4;
                                    player2.facing = "left";
                                }//end check edge
                            }
                            if (player2.facing == "left")
                            {
                                player2.Vel.X = -4;
                                if (player2.Pos.X < 0)//reverse movement of para
                                {
                                    player2.Vel.X = 4;
                                    player2.facing = "right";
                                }//end check edge
                            }
                        }
                    }//end check player falling
                    else
                    {
                        p2parachute.active = false;
                        player2.Vel.Y = 0;
                        player2.Vel.X = 0;
                    }//end if player landed
                }
                // Shields stay pinned to their player and keep animating, but both stop following
                // while the death animation plays.
                if (p1shield.active && !playerDeath.active)
                {
                    p1shield.handleSpriteMovementSingle(gameTime);
                    p1shield.Pos = player1.Pos;
                }
                if (p2shield.active && !playerDeath.active)
                {
                    p2shield.handleSpriteMovementSingle(gameTime);
                    p2shield.Pos = player2.Pos;
                }
                // These two effects play single-pass animations only while active and are not
                // moved here.
                if (p1abkill.active)
                {
                    p1abkill.handleSpriteMovementSingle(gameTime);
                }
                if (p2abkill.active)
                {
                    p2abkill.handleSpriteMovementSingle(gameTime);
                }
                // Ice stays on the player. Every frame it is active it sets needsCheck on that
                // player, so the flag is raised for as long as the ice lasts.
                if (p1ice.active)
                {
                    p1ice.Pos = player1.Pos;
                    p1ice.handleSpriteMovementSingle(gameTime);
                    player1.needsCheck = true;
                }
                if (p2ice.active)
                {
                    p2ice.Pos = player2.Pos;
                    p2ice.handleSpriteMovementSingle(gameTime);
                    player2.needsCheck = true;
                }
                // Runs after every weapon and attachment above has moved, so collisions see this
                // frame's positions, and before the players' sprite movement below.
                CheckPlayerCollision();
                CheckBubbleCollision();
                player1Fire();
                // Over a network, player2Fire receives the local gamer; locally it gets null.
                if (networkSession != null)
                    player2Fire(gamer);
                else
                    player2Fire(null);
                //check for vibrations
                CheckVibration();
                // Ownership of each player: locally both are driven by handleSpriteMovement. On
                // the host player1 is driven that way and player2 by handleSpriteMovementMP; on a
                // client the roles swap. A frozen player is skipped entirely.
                if (!player1.freeze)
                {
                    if (networkSession == null)
                    {
                        player1.handleSpriteMovement(gameTime);
                    }
                    else if (networkSession.IsHost)
                    {
                        player1.handleSpriteMovement(gameTime);
                    }
                    else
                        player1.handleSpriteMovementMP();
                }
                if (!player2.freeze)
                {
                    if (networkSession == null)
                    {
                        player2.handleSpriteMovement(gameTime);
                    }
                    else if (networkSession.IsHost)
                    {
                        player2.handleSpriteMovementMP();
                    }
                    else
                        player2.handleSpriteMovement(gameTime);
                }
                // When either player's state is "dead", the round ends. If neither score has
                // reached 3, timedScreen(2) is used with packet tag 4; otherwise timedScreen(3)
                // with tag 5. Example: scores 2 and 1 give tag 4; scores 3 and 2 give tag 5.
                if (player1.state == "dead" || player2.state == "dead")//check if boom      
                {
                    if (plyr1Score < 3 && plyr2Score < 3)
                    {
                        timedScreen(2);
                        if (networkSession != null && networkSession.IsHost)
                        {
                            // The packet is the tag followed by player1's score and player2's
                            // score, all written as ints.
                            packetWriter.Write(4);
                            packetWriter.Write(plyr1Score);
                            packetWriter.Write(plyr2Score);
                            // The host casts its own Host gamer to LocalNetworkGamer and sends to
                            // every gamer in the session, reliably and in order.
                            LocalNetworkGamer local = (LocalNetworkGamer)networkSession.Host;
                            local.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                        }
                        else if (networkSession != null && !networkSession.IsHost)
                        {
                            packetWriter.Write(4);
                            packetWriter.Write(plyr1Score);
                            packetWriter.Write(plyr2Score);
                            // A client sends the same tag-and-scores layout only to the host.
                            gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder, networkSession.Host);
                        }

                    }
                    else
                    {
                        // Final-score branch: the same packet layout as above with tag 5 instead
                        // of 4.
                        timedScreen(3);

                        if (networkSession != null && networkSession.IsHost)
                        {
                            packetWriter.Write(5);
                            packetWriter.Write(plyr1Score);
                            packetWriter.Write(plyr2Score);
                            LocalNetworkGamer local = (LocalNetworkGamer)networkSession.Host;
                            local.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                        }
                        else if (networkSession != null && !networkSession.IsHost)
                        {
                            packetWriter.Write(5);
                            packetWriter.Write(plyr1Score);
                            packetWriter.Write(plyr2Score);
                            gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder, networkSession.Host);
                        }
                    }

                }//end check if boom
                #region death&vic checking
                // Death and victory animations are advanced last, after movement and the round-end
                // check. The victory animation's active flag pauses gravity, bubble spawning and
                // several effect followers above.
                if (playerDeath.active)
                {
                    playerDeath.handleSpriteMovementSingle(gameTime);
                }
                if (playerFDeath.active)
                {
                    playerFDeath.handleSpriteMovementSingle(gameTime);
                }
                if (playerVic.active)
                {
                    playerVic.handleSpriteMovementSingle(gameTime);
                }
                #endregion
            }//end !paused
        }
    }
}
