/*
 * Reads gamepad input and draws each frame for a two-player game that runs either locally or
 * inside an XNA network session. UpdateInput binds player one and then player two to whichever pad
 * presses A. It then keeps current and previous pad states so that a Start press acts only on the
 * frame the button goes down, and that press pushes or pops the pause menu in activeMenuArray.
 * HandleLobbyInput uses the same states in a session's lobby to mark gamers ready, to start the
 * match through startGame, or to leave the session after a confirmation message. Draw picks one
 * screen per frame from networkSession, gameOn, paused and timedMenu, counts frames in
 * timedMenuTime for timed screens, and ends with DrawMessage so any active message is drawn last.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace mduel
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Update/Input
        /// <summary>
        /// Refreshes curState1/curState2 and preState1/preState2, which HandleLobbyInput also
        /// compares, so that method depends on this one having run for the current frame. The pad
        /// scans go by the held A button, not by a fresh press.
        /// </summary>
        private void UpdateInput()
        {
            
            //----------------------------------------
            //Discover if any gamepads are trying to control player one and set up appropriately
            if (!primaryFound)
            {
                // Pads are checked in order One to Four and the first with A held wins, so if two
                // pads hold A on the same frame the lower index becomes primary. The whole scan is
                // skipped on later calls while primaryFound stays true.
                GamePadState gp01 = GamePad.GetState(PlayerIndex.One);
                GamePadButtons pp01 = gp01.Buttons;
                if (pp01.A == ButtonState.Pressed)
                {
                    primary = PlayerIndex.One;
                    primaryFound = true;
                }
                else
                {
                    GamePadState gp02 = GamePad.GetState(PlayerIndex.Two);
                    GamePadButtons pp02 = gp02.Buttons;
                    if (pp02.A == ButtonState.Pressed)
                    {
                        primary = PlayerIndex.Two;
                        primaryFound = true;
                    }
                    else
                    {
                        GamePadState gp03 = GamePad.GetState(PlayerIndex.Three);
                        GamePadButtons pp03 = gp03.Buttons;
                        if (pp03.A == ButtonState.Pressed)
                        {
                            primary = PlayerIndex.Three;
                            primaryFound = true;
                        }
                        else
                        {
                            GamePadState gp04 = GamePad.GetState(PlayerIndex.Four);
                            GamePadButtons pp04 = gp04.Buttons;
                            if (pp04.A == ButtonState.Pressed)
                            {
                                primary = PlayerIndex.Four;
                                primaryFound = true;
                            }
                        }
                    }
                }
            }

            // indexSet limits this to a single setIndex call, so player1 is bound once even though
            // this check runs on every call.
            if (!player1.indexSet && primaryFound)
            {
                player1.setIndex(primary);
            }
            //----------------------------------------
            //Discover if any gamepads are trying to control player two and set up appropriately
            if (primaryFound && !secondaryFound)
            {
                // Same first-pressed scan for player two, but the pad already held by primary is
                // excluded, so the first player's A press can't claim both slots. It runs in the
                // same call right after primary is set, so if a second pad is already holding A on
                // that frame, both slots fill at once.
                GamePadState gp01 = GamePad.GetState(PlayerIndex.One);
                GamePadButtons pp01 = gp01.Buttons;
                if (pp01.A == ButtonState.Pressed && primary != PlayerIndex.One)
                    {
                        secondary = PlayerIndex.One;
                        secondaryFound = true;
                    }
                    else
                    {
                        GamePadState gp02 = GamePad.GetState(PlayerIndex.Two);
                        GamePadButtons pp02 = gp02.Buttons;
                        if (pp02.A == ButtonState.Pressed && primary != PlayerIndex.Two)
                        {
                            secondary = PlayerIndex.Two;
                            secondaryFound = true;
                        }
                        else
                        {
                            GamePadState gp03 = GamePad.GetState(PlayerIndex.Three);
                            GamePadButtons pp03 = gp03.Buttons;
                            if (pp03.A == ButtonState.Pressed && primary != PlayerIndex.Three)
                            {
                                secondary = PlayerIndex.Three;
                                secondaryFound = true;
                            }
                            else
                            {
                                GamePadState gp04 = GamePad.GetState(PlayerIndex.Four);
                                GamePadButtons pp04 = gp04.Buttons;
                                if (pp04.A == ButtonState.Pressed && primary != PlayerIndex.Four)
                                {
                                    secondary = PlayerIndex.Four;
                                    secondaryFound = true;
                                }
                            }
                        }
                    }
            }

            //----------------------------------------
            //Get the two default gamepads' current state and buttons
            preState1 = curState1;
            // Copying the old current states before reading new ones is what makes the edge tests
            // below work. A button counts as newly pressed only when it is Pressed now and was
            // Released in the previous call. If the copy came after the reads, pre and cur would
            // be equal and no press would ever register.
            preState2 = curState2;

            curState1 = GamePad.GetState(primary);
            curState2 = GamePad.GetState(secondary);

            //----------------------------------------
            //When start is pressed either in a network game, or single
            //player game, and there is no rounds being played, or a pause menu is NOT yet there,
            //Hide game and show the pause menu. If in single player, mute background.
            if (curState1.Buttons.Start == ButtonState.Pressed && preState1.Buttons.Start == ButtonState.Released ||
                curState2.Buttons.Start == ButtonState.Pressed && preState2.Buttons.Start == ButtonState.Released)
            {
                // Offline, pausing also stops play: gameOn goes false with paused true, and
                // resuming flips both back along with the music. Online, only paused changes and
                // the music is left alone, so gameOn keeps its value while the pause menu is up.
                if (networkSession == null)
                {
                    // Pausing happens only while a round is running, and unpausing only while
                    // paused with gameOn false. In any other offline state, such as a menu or
                    // timed screen, Start does nothing here.
                    if (gameOn && !paused)
                    {
                        soundHandeler("menuASound");
                        backgroundMusic("pause");
                        gameOn = false;
                        paused = true;
                        //find the next open spot in the array to place the pause menu
                        for (int i = 0; i < activeMenuArray.Length; i++)
                        {
                            // activeMenuArray is used as a stack filled from index 0. The pause
                            // menu goes into the first null slot, its first item is selected,
                            // current is reset to 0, and setting i to Length stops the loop. If
                            // every slot is full no menu is pushed, but gameOn and paused have
                            // already been changed above.
                            if (activeMenuArray[i] == null)
                            {
                                activeMenuArray.SetValue(pause, i);
                                activeMenuArray[i].menuItems[0].selected = true;
                                activeMenuArray[i].current = 0;
                                i = activeMenuArray.Length;
                            }
                        }
                    }
                    else if (!gameOn && paused)
                    {
                        // Resume is allowed only when the top of the stack is the pause menu: a
                        // non-null entry whose next slot is null or past the end, with Title
                        // "PAUSED". If another menu sits above it, Start does nothing until that
                        // one is closed. For example, with [X, PAUSED, null] the check matches at
                        // i = 1 and slot 1 is cleared.
                        for (int i = 0; i < activeMenuArray.Length; i++)
                        {
                            //if the pause menu is found at the bottom of the stack
                            if (activeMenuArray[i] != null && (i + 1 == activeMenuArray.Length || activeMenuArray[i + 1] == null) && activeMenuArray[i].Title == "PAUSED")
                            {
                                soundHandeler("menuBSound");
                                activeMenuArray.SetValue(null, i);
                                backgroundMusic("resume");
                                gameOn = true;
                                paused = false;
                                i = activeMenuArray.Length;
                            }
                        }
                    }
                }
                else if (!paused)
                {
                    // Network pause pushes the same menu as offline but leaves gameOn and the
                    // background music as they are.
                    soundHandeler("menuASound");
                    paused = true;
                    //find the next open spot in the array to place the pause menu
                    for (int i = 0; i < activeMenuArray.Length; i++)
                    {
                        if (activeMenuArray[i] == null)
                        {
                            activeMenuArray.SetValue(pause, i);
                            activeMenuArray[i].menuItems[0].selected = true;
                            activeMenuArray[i].current = 0;
                            i = activeMenuArray.Length;
                        }
                    }
                } 
                else if (paused)
                {
                    // Same top-of-stack test as the offline resume. Only paused is cleared,
                    // because gameOn was never changed when pausing online.
                    for (int i = 0; i < activeMenuArray.Length; i++)
                    {
                        //if the pause menu is found at the bottom of the stack
                        if (activeMenuArray[i] != null && (i + 1 == activeMenuArray.Length || activeMenuArray[i + 1] == null) && activeMenuArray[i].Title == "PAUSED")
                        {
                            soundHandeler("menuBSound");
                            activeMenuArray.SetValue(null, i);
                            paused = false;
                            i = activeMenuArray.Length;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to the primary pad through curState1/preState1. allMessageArray[1] acts as
        /// the leave-session confirmation: while it is active, A confirms leaving; otherwise A
        /// marks the local gamers ready. B toggles the box on and off.
        /// </summary>
        private void HandleLobbyInput()
        {
            //Press A to set ready status and send packet to host containing score set to 0
            //if in the lobby, or to disconnect from a session if in the yes or no box
            if (curState1.Buttons.A == ButtonState.Pressed && preState1.Buttons.A == ButtonState.Released)
            {
                if (allMessageArray[1].active == true)
                {
                    // The integer 6 is written and sent reliably and in order before the session
                    // is torn down. The host sends it from its Host gamer and a client from its
                    // first local gamer. The networkSession.Update() call right after the send
                    // pumps the session while it still exists.
                    packetWriter.Write(6);
                    if (networkSession.IsHost)
                    {
                        //host sending to all
                        LocalNetworkGamer gamerHost = (LocalNetworkGamer)networkSession.Host;
                        gamerHost.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                        networkSession.Update();
                    }
                    else
                    {
                        //client sending to host
                        LocalNetworkGamer gamerClient = networkSession.LocalGamers[0];
                        gamerClient.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                        networkSession.Update();
                    }

                    // Teardown must come after the send, since the session is disposed and set to
                    // null here. Nothing after this point in the branch may touch networkSession.
                    // Round counts are zeroed, the top menu slot is cleared through
                    // getActiveMenu(false), and searchForGame(false) runs last.
                    allMessageArray[1].active = false;
                    gameOn = false;
                    paused = true;
                    backgroundMusic("MenuOn");
                    resetContent();
                    deactiveAll();
                    ply1Rounds = 0; ply2Rounds = 0;
                    backgroundMusic("stop");
                    networkSession.Dispose();
                    networkSession = null;
                    activeMenuArray.SetValue(null, getActiveMenu(false));
                    searchForGame(false);
                }
                else
                {
                    // Every local gamer is marked ready, and the scores are zeroed so a new match
                    // starts from 0:0.
                    foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
                    {
                        gamer.IsReady = true;
                        firstPacket = false;
                        plyr1Score = 0; plyr2Score = 0;
                    }

                    // Only the host starts the match, and only when everyone is ready and at least
                    // two gamers, local plus remote, are present. A lone host pressing A just
                    // becomes ready.
                    if (networkSession.IsHost && networkSession.IsEveryoneReady &&
                        (networkSession.LocalGamers.Count +
                        networkSession.RemoteGamers.Count > 1))
                    {
                        startGame();
                    }
                }
            }

            //Press B to bring up confirmation box of disconnection and reset variables in game over
            //previous menu. This is still the press B button while in a network session.
            else if (curState1.Buttons.B == ButtonState.Pressed)
            {
                // Each fresh press of B toggles the confirmation box. Holding B down doesn't
                // flicker it, because the previous state must be Released.
                if (preState1.Buttons.B == ButtonState.Released)
                {
                    foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
                    {

                    }
                    if (allMessageArray[1].active)
                    {
                        allMessageArray[1].active = false;
                    }
                    else
                    {
                        allMessageArray[1].active = true;
                    }
                }
            }

           // The A branch may already have disposed and nulled the session, so this check keeps
           // Update from running on it.
           if (networkSession != null)
            {
                networkSession.Update();
            }
        }

        /// <summary>
        /// Resets scores and content. If the session is still in the lobby, it clears firstPacket
        /// and populates the world before networkSession.StartGame() moves the session out of
        /// Lobby, after which Draw stops showing the lobby. timedScreen(1) is then called whether
        /// or not the session was in the lobby.
        /// </summary>
        private void startGame()
        {
            backgroundMusic("MenuOff");
            plyr1Score = 0; plyr2Score = 0;
            resetContent();
            if (networkSession.SessionState == NetworkSessionState.Lobby)
            {
                firstPacket = false;
                populateWorld();
                networkSession.StartGame();
            }
            timedScreen(1);
            if (networkSession != null)
            {
                networkSession.Update();
            }
        }

        //gets the highest menu/message number that is current active
        private int getActiveMenu(bool adding)
        {
            // Scans for the first slot whose successor is null, which is the top entry when the
            // stack is filled from 0 upward. adding=true returns the next free index and false
            // returns the top index. For example, with [A, B, null] it returns 1, or 2 when
            // adding. With slot 1 null it returns 0 (or 1) whether or not slot 0 is filled.
            for (int i = 0; i < activeMenuArray.Length; i++)
            {
                if (activeMenuArray[i + 1] == null)
                {
                    if (adding)
                        return i + 1;
                    else
                        return i;
                }
            }
            return 0;
        }
        #endregion

        #region Draw Methods
        /// <summary>
        /// Chooses one screen per frame. Offline the order is: splash until startScreenRun, the
        /// game while gameOn, the timed screen while timedMenu, and menus otherwise. Online the
        /// order is lobby, timed screen, pause menus, game, and last a host with neither game nor
        /// pause closes the session. Timed screens count Draw calls rather than reading gameTime,
        /// so their length in seconds follows the frame rate: 150 calls offline and 100 online.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            if (networkSession == null)
            {
                if (!startScreenRun)
                {
                    DrawSplash();
                }
                else if (gameOn == true)
                {
                    DrawGame(gameTime);
                }
                else if (timedMenu)
                {
                    if (timedMenuTime < 150)
                    {
                        timedMenuTime++;
                        DrawTimedScreen();
                    }
                    else
                    {
                        // When the count runs out, the timed screens are hidden and both players
                        // get their chosen model and colour back from p1Mod/p1Col and p2Mod/p2Col.
                        // These are reapplied once per entry in allTimedScreens.
                        timedMenuTime = 0;
                        timedMenu = false;
                        controllerScreen.active = false;
                        for (int i = 0; i < allTimedScreens.Length; i++)
                        {
                            if (allTimedScreens[i].active == true)
                            {
                                allTimedScreens[i].active = false;
                            }
                            player1.setModel(p1Mod);
                            player1.setColor(pColors[p1Col]);
                            player2.setModel(p2Mod);
                            player2.setColor(pColors[p2Col]);
                        }
                        // A score of 3 ends the match: the scores reset and menu music starts
                        // while gameOn stays false, so the next frame falls through to DrawMenus.
                        // Any other score resumes play by setting gameOn.
                        if (plyr1Score == 3 || plyr2Score == 3)
                        {
                            plyr1Score = 0; plyr2Score = 0;
                            backgroundMusic("MenuOn");
                        }
                        else
                        {
                            gameOn = true;
                        }
                    }
                }
                else
                {
                    DrawMenus();
                }
            }
            //multiplayer portion. I recommend breaking each of these into their own methods and making a master network draw
        #region networks
            else if (networkSession.SessionState == NetworkSessionState.Lobby)
            {
                DrawLobby();
            }
            else if (timedMenu)
            {
                if (timedMenuTime < 100)
                {
                    timedMenuTime++;
                    DrawTimedScreen();
                }
                else
                {
                    // When an online timed screen expires, the first "PAUSED" menu and every entry
                    // above it are cleared. That way no pause menu is left in the stack when the
                    // round resumes or the session ends.
                    for (int i = 0; i < activeMenuArray.Length; i++)
                    {
                        if (activeMenuArray[i] != null && activeMenuArray[i].Title == "PAUSED")
                        {
                            for (int l = i; l < activeMenuArray.Length; l++)
                            {
                                if (activeMenuArray[l] != null)
                                {
                                    activeMenuArray.SetValue(null, l);
                                }
                            }
                        }
                    }
                    timedMenuTime = 0;
                    timedMenu = false;
                    controllerScreen.active = false;
                    // Online, player1 takes pHMod/pHCol and player2 takes pCMod/pCCol instead of
                    // the offline picks. Here they are applied only for a timed screen that was
                    // still active.
                    for (int i = 0; i < allTimedScreens.Length; i++)
                    {
                        if (allTimedScreens[i].active == true)
                        {
                            allTimedScreens[i].active = false;
                            player1.setModel(pHMod);
                            player1.setColor(pColors[pHCol]);
                            player2.setModel(pCMod);
                            player2.setColor(pColors[pCCol]);
                        }
                    }
                    // Reaching 3 adds a round to that player. For example, 3:1 adds 1 to
                    // ply1Rounds, and if both scores are 3 only ply1Rounds goes up. After that the
                    // match closes: scores reset, the host ends the game, the session is disposed
                    // and nulled, and the game goes back to searching.
                    if (plyr1Score == 3 || plyr2Score == 3)
                    {
                        if(plyr1Score == 3)
                        {
                            ply1Rounds++;
                        }
                        else
                        {
                            ply2Rounds++;
                        }
                        plyr1Score = 0; plyr2Score = 0;
                        // Only the host calls EndGame, but both sides dispose their own session
                        // object afterwards.
                        if (networkSession.IsHost)
                        {
                            networkSession.EndGame();
                        }
                        gameOn = false; paused = false;
                        networkSession.Dispose();
                        networkSession = null;
                        resetContent();
                        firstPacket = false;
                        activeMenuArray.SetValue(null, getActiveMenu(false));
                        searchForGame(false);
                    }
                    else
                    {
                        gameOn = true;
                    }
                }
            }
            else if (paused)
            {
                DrawMenus();
            }
            else if (gameOn)
            {
                DrawGame(gameTime);
            }
            else if (networkSession.IsHost && !paused && !gameOn)
            {
                networkSession.Update();
                networkSession.Dispose();
                networkSession = null;
            }
            // Runs after every branch, including when the session was just disposed above, so
            // messages are drawn over whichever screen was chosen. DrawMessage itself does not
            // touch networkSession.
            DrawMessage();
        }

        #endregion

        /// <summary>
        /// All sprites go through one spriteBatch Begin/End pass in call order, so later calls
        /// appear on top. The order is walls and platforms, scores, power bubbles, ropes, death and
        /// victory effects, players, power effects, pickups, projectiles and explosions, the floor,
        /// and last nukeWhite over the rest.
        /// </summary>
        private void DrawGame(GameTime gameTime)
        {
            //--------------
            //Draw Platforms
            spriteBatch.Begin();

            wandL.Draw(spriteBatch);
            wandR.Draw(spriteBatch);
            wandT.Draw(spriteBatch);

            //Draw Platforms
            for (int i = 0; i < platArray.Length; i++)
            {
                if (platArray[i] != null)
                {
                    platArray[i].Draw(spriteBatch);
                }
            }

            spriteBatch.DrawString(font, profile1 + ": " + plyr1Score,
                new Vector2(20, 15), pColors[p1Col],
                0f, new Vector2(0, 0), 0.7f,
                SpriteEffects.None, 0);

            // Player two's score is right-aligned by measuring its string: x = screenW + 20 -
            // width. For example, screenW 800 and a 120-pixel string give x = 700. MeasureString
            // works at scale 1 while the text is drawn at 0.7, so the drawn text is narrower than
            // the width that was subtracted.
            spriteBatch.DrawString(font, profile2 + ": " + plyr2Score,
                new Vector2(screenW + 20 - font.MeasureString
                (profile2 + ": " + plyr2Score).X,
                15), pColors[p2Col], 0f,
                new Vector2(0, 0), 0.7f,
                SpriteEffects.None, 0);

            //--------------
            //Draw Player
            //Draw Bubbles above heads indicating power status

            if (player1.power != "none")
            {
                // A bubble is shown over a player whose power is anything other than "none".
                ply1Has.Draw(spriteBatch);
            }
            if (player2.power != "none")
            {
                ply2Has.Draw(spriteBatch);
            }

            if (!noRopes)
            {
                for (int i = 0; i < ropeArray.Length; i++)
                {
                    if (ropeArray[i] != null)
                    {
                        ropeArray[i].Draw(spriteBatch);
                        // ropeTopArray is read with the same index as ropeArray, so each non-null
                        // rope needs a matching top entry.
                        ropeTopArray[i].Draw(spriteBatch);

                    }
                }
            }

            if (playerDeath.active)
            {
                playerDeath.Draw(spriteBatch);
            }

            if (playerFDeath.active)
            {
                playerFDeath.Draw(spriteBatch);
            }

            if (playerVic.active)
            {
                playerVic.Draw(spriteBatch);
            }

            if (p1parachute.active)
            {
                p1parachute.Draw(spriteBatch);
            }
            if (p2parachute.active)
            {
                p2parachute.Draw(spriteBatch);
            }

            // Both players are hidden while playerDeath is active, so only the death effect shows
            // in their place.
            if (!playerDeath.active)
            {
                player1.Draw(spriteBatch);
                player2.Draw(spriteBatch);
            }

            if (p1shield.active)
            {
                p1shield.Draw(spriteBatch);
            }

            if (p2shield.active)
            {
                p2shield.Draw(spriteBatch);
            }

            if (p1abkill.active)
            {
                p1abkill.Draw(spriteBatch);
            }

            if (p2abkill.active)
            {
                p2abkill.Draw(spriteBatch);
            }

            if (p1ice.active)
            {
                p1ice.Draw(spriteBatch);
            }
            else
            {
                // Clearing freeze here means a frozen player thaws on the first DrawGame call
                // after the ice effect stops being active. The flag is only cleared while this
                // method runs, so not while a menu or timed screen is drawn.
                player1.freeze = false;
            }

            if (p2ice.active)
            {
                p2ice.Draw(spriteBatch);
            }
            else
            {
                player2.freeze = false;
            }

            if (p1lightning.active)
            {
                p1lightning.Draw(spriteBatch);
            }
            if (p2lightning.active)
            {
                p2lightning.Draw(spriteBatch);
            }

            if (p1sparkle.active)
            {
                p1sparkle.Draw(spriteBatch);
            }
            if (p2sparkle.active)
            {
                p2sparkle.Draw(spriteBatch);
            }

            //--------------
            //Draw Power Pickups
            for (int i = 0; i < bubbleArray.Length; i++)
            {
                // Pickup slots named "none" are skipped even if active. A named pickup draws only
                // while active.
                if (bubbleArray[i].name != "none" && bubbleArray[i].active)
                {
                    bubbleArray[i].Draw(spriteBatch);
                }
            }
            //--------------

            if (poof01.active)
            {
                poof01.Draw(spriteBatch);
            }

            if (swapEffect.active)
            {
                swapEffect.Draw(spriteBatch);
            }

            if (p1puff.active)
            {
                p1puff.Draw(spriteBatch);
            }
            if (p2puff.active)
            {
                p2puff.Draw(spriteBatch);
            }

            if (bull01.active)
            {
                // The bull sprites show for a single frame per activation, because active is
                // cleared right after drawing. Whatever sets it must set it again on every frame
                // the sprite should stay visible.
                bull01.Draw(spriteBatch);
                bull01.active = false;
            }

            if (bull02.active)
            {
                bull02.Draw(spriteBatch);
                bull02.active = false;
            }
            //-----------------
            //Draw Projectiles
            if (p1grenade.active)
            {
                p1grenade.Draw(spriteBatch);
            }
            if (p2grenade.active)
            {
                p2grenade.Draw(spriteBatch);
            }

            if (p1tnt.active)
            {
                p1tnt.Draw(spriteBatch);
            }
            if (p2tnt.active)
            {
                p2tnt.Draw(spriteBatch);
            }

            if (p1puck.active)
            {
                p1puck.Draw(spriteBatch);
            }
            if (p2puck.active)
            {
                p2puck.Draw(spriteBatch);
            }

            if (p1mine.active)
            {
                p1mine.Draw(spriteBatch);
            }
            if (p2mine.active)
            {
                p2mine.Draw(spriteBatch);
            }

            if (p1missle.active)
            {
                p1missle.Draw(spriteBatch);
            }
            if (p1missle02.active)
            {
                p1missle02.Draw(spriteBatch);
            }
            if (p1missle03.active)
            {
                p1missle03.Draw(spriteBatch);
            }
            
            if (p2missle.active)
            {
                p2missle.Draw(spriteBatch);
            }
            if (p2missle02.active)
            {
                p2missle02.Draw(spriteBatch);
            }
            if (p2missle03.active)
            {
                p2missle03.Draw(spriteBatch);
            }

            if (p1explosion.active)
            {
                p1explosion.Draw(spriteBatch);
            }
            if (p1explosion02.active)
            {
                p1explosion02.Draw(spriteBatch);
            }
            if (p1explosion03.active)
            {
                p1explosion03.Draw(spriteBatch);
            }

            if (p2explosion.active)
            {
                p2explosion.Draw(spriteBatch);
            }
            if (p2explosion02.active)
            {
                p2explosion02.Draw(spriteBatch);
            }
            if (p2explosion03.active)
            {
                p2explosion03.Draw(spriteBatch);
            }

            if (bPop01.active)
            {
                bPop01.Draw(spriteBatch);
            }
            if (bPop02.active)
            {
                bPop02.Draw(spriteBatch);
            }
            if (bPop03.active)
            {
                bPop03.Draw(spriteBatch);
            }

            //-------------
            //Draw Floaters
            if (!noMarsh)
            {
                for (int i = 0; i < floaters.Length; i++)
                {
                    // Only the first three floaters are drawn, however long the array is.
                    if (floaters[i] != null && i < 3)
                    {
                        floaters[i].Draw(spriteBatch);
                    }
                }

                //-------------
                //Draw Stupid Water Thing!
                if (!flamingMarsh)
                {
                    // The water surface is built from neighbouring points in waterArray. Each pair
                    // gives two triangles that fill the strip from the surface down to screenH,
                    // with Snow at the surface and Cornsilk at the bottom edge so the colour
                    // blends vertically. With N points this adds 6*(N-1) vertices, and nothing is
                    // drawn if there are fewer than two.
                    pb = new PrimitiveBatch(GraphicsDevice);
                    pb.Begin(PrimitiveType.TriangleList);
                    for (int i = 1; i < waterArray.Length; i++)
                    {
                        //top of mosaic
                        pb.AddVertex((waterArray[i - 1].Pos), Color.Snow);
                        pb.AddVertex((waterArray[i].Pos), Color.Snow);
                        //side of mosaic
                        pb.AddVertex(new Vector2(waterArray[i].Pos.X, screenH), Color.Cornsilk);
                        pb.AddVertex((waterArray[i - 1].Pos), Color.Snow);
                        pb.AddVertex(new Vector2(waterArray[i].Pos.X, screenH), Color.Cornsilk);
                        pb.AddVertex(new Vector2(waterArray[i - 1].Pos.X, screenH), Color.Cornsilk);
                    }
                    pb.End();
                }
                else //Im on Fiyah at the Marsh
                {
                    // The flaming version draws any active hoppers and colours the surface
                    // vertices charcoal instead of Snow. The triangle layout is the same as the
                    // plain water.
                    if (hopper01.active)
                        hopper01.Draw(spriteBatch);
                    if (hopper02.active)
                        hopper02.Draw(spriteBatch);
                    if (hopper03.active)
                        hopper03.Draw(spriteBatch);
                    pb = new PrimitiveBatch(GraphicsDevice);
                    pb.Begin(PrimitiveType.TriangleList);
                    for (int i = 1; i < waterArray.Length; i++)
                    {
                        //top of mosaic
                        pb.AddVertex(waterArray[i - 1].Pos, charcoal);
                        pb.AddVertex(waterArray[i].Pos, charcoal);
                        //side of mosaic
                        pb.AddVertex(new Vector2(waterArray[i].Pos.X, screenH), Color.Cornsilk);
                        pb.AddVertex(waterArray[i - 1].Pos, charcoal);
                        pb.AddVertex(new Vector2(waterArray[i].Pos.X, screenH), Color.Cornsilk);
                        pb.AddVertex(new Vector2(waterArray[i - 1].Pos.X, screenH), Color.Cornsilk);
                    }
                    pb.End();
                }
            }
            else //no marsh
            {
                // With no marsh, bottomPlatArray forms the floor instead of the water, and null
                // slots are skipped.
                for (int i = 0; i < bottomPlatArray.Length; i++)
                {
                    if (bottomPlatArray[i] != null)
                    {
                        bottomPlatArray[i].Draw(spriteBatch);
                    }
                }
            }

            if (nukeWhite.active)
            {
                nukeWhite.Draw(spriteBatch);
            }
            spriteBatch.End();
            // base.Draw is reached only on the DrawGame path, so game components are drawn only
            // while a round is shown.
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws only the first active message; setting i to Length ends the loop. messageActive is
        /// recomputed on every call and falls back to false when no message is active, so it always
        /// reflects the current frame.
        /// </summary>
        private void DrawMessage()
        {
            spriteBatch.Begin();
            bool messageFound = false;
            for (int i = 0; i < allMessageArray.Length; i++)
            {
                if (allMessageArray[i] != null && allMessageArray[i].active == true)
                {
                    messageActive = true;
                    messageFound = true;
                    allMessageArray[i].Draw(spriteBatch, font);
                    i = allMessageArray.Length;
                }
            }
            if (messageFound == false)
            {
                messageActive = false;
            }
            spriteBatch.End();
        }

        private void DrawTimedScreen()
        {
            spriteBatch.Begin();
            for (int i = 0; i < allTimedScreens.Length; i++)
            {
                if (allTimedScreens[i].active == true)
                {
                    // Unlike messages, every active timed screen is drawn, not only the first.
                    allTimedScreens[i].Draw(spriteBatch, font);
                }
            }

            if (controllerScreen.active)
            {
                // controllerScreen is placed 60 pixels above the vertical middle on each draw. For
                // example, screenH 600 puts it at Y 240.
                controllerScreen.Pos.Y = (screenH / 2) - 60;
                controllerScreen.Draw(spriteBatch);
            }

            spriteBatch.End();
        }

        private void DrawLoading()
        {

        }

        private void DrawLobby()
        {
            // Begin/end calls are needed because we are using the SpriteBatch class for drawing.
            spriteBatch.Begin();

            // Gamer rows start at lobby.menuItems[2], one row per gamer in AllGamers order. Each
            // tag is padded with spaces to 16 characters before the ready column so the "|"
            // separators line up. A tag of 16 or more characters gets no padding.
            int i = 2;
            lobby.Draw(spriteBatch, font);
            foreach (NetworkGamer gamer in networkSession.AllGamers)
            {
                string title = gamer.Gamertag;
                for (int j = 0; j < 16 - gamer.Gamertag.Length; j++)
                {
                    title += " ";
                }
                if (gamer.IsReady)
                {
                    title += "| Ready";
                }
                else
                {
                    title += "| Not Ready";
                }
                lobby.menuItems[i].title = title;
                i++;
            }

            // With exactly two gamers, the host's row is rebuilt at the slot matching its position
            // in AllGamers, using the same padding and ready text as the first pass.
            if (networkSession.AllGamers.Count == 2)
            {
                int j = 2;
                foreach (NetworkGamer gamer in networkSession.AllGamers)
                {
                    if (gamer == networkSession.Host)
                    {
                        lobby.menuItems[j].title = gamer.Gamertag;
                        for (int k = 0; k < 16 - gamer.Gamertag.Length; k++)
                        {
                            lobby.menuItems[j].title += " ";
                        }
                        if (gamer.IsReady)
                        {
                            lobby.menuItems[j].title += "| Ready";
                        }
                        else
                        {
                            lobby.menuItems[j].title += "| Not Ready";
                        }
                    }
                    j++;
                }
            }

            // Fewer than two gamers means slot 3 shows a placeholder name instead of a gamer row.
            if (networkSession.AllGamers.Count != 2)
            {
                // Player 2 is not yet connected, so insert some filler text instead.
                lobby.menuItems[3].title = "Player 2";
            }

            // If ready is clicked draw a start game option
            if (networkSession.IsEveryoneReady)
            {
               // The prompt changes once everyone is ready. This method does not change it back if
               // someone later becomes unready.
               lobby.setAtext("A:Start Game!");
            }

            spriteBatch.End();
        }

        #endregion
    }
}
