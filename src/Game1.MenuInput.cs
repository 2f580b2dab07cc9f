/*
 * Turns gamepad presses into menu, message-box and volume actions for the menus and pause screens.
 * A call either binds player 2 to the second controller, or works out which controller gets credit
 * for the press. It then handles at most one of the A, B, X or Y presses and, in a separate test,
 * at most one navigation input, so a button and a direction can both act in one call. Menus form a
 * stack in activeMenuArray whose top is the last entry before a null. Message boxes sit at fixed
 * indices in allMessageArray. A press counts only on the frame its button goes from released in
 * preState1/preState2 to pressed in curState1/curState2.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using System;

namespace mduel
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Menu/Message Handeling
        /// <summary>
        /// Returns nothing. All effects go through shared fields (the menu stack, message flags,
        /// gameOn, paused, round counters, volumes) or through menuInput, which receives a function
        /// name, a button letter and the controller to credit. The A, B, X and Y handlers form one
        /// if/else chain, so in a frame where A and B are both newly pressed only the A handler
        /// runs.
        /// </summary>
        protected void handelMenuInput()
        {
            #region Second Controller Detection
            // Any call that takes this branch skips all button and direction handling, because the
            // rest of the method sits in the else.
            if (!player2.indexSet && secondaryFound)
            {
                player2.setIndex(secondary);

                // If the local-play prompt (message 5) is up when the second controller appears,
                // it is closed and local play is launched as though that controller pressed A on
                // it, the same as the i == 5 case below.
                if (allMessageArray[5].active)
                {
                    allMessageArray[5].active = false;
                    menuInput("launchLocal", "A", secondary);
                }
            }
            #endregion
            else
            {
                // Starts as the primary controller and changes only when exactly one of the two
                // pads holds a face button down.
                PlayerIndex activeParty = primary;

                #region Detects if Player or AI is using the Button Input
                // These tests read held state, not fresh presses, and each later match overwrites
                // an earlier one, so the last matching test decides. Example: A held only on pad 2
                // and Y held only on pad 1 gives primary, because the Y test runs after the A
                // test. If both pads hold the same button, neither test of that pair matches.
                if (curState1.Buttons.A == ButtonState.Pressed && curState2.Buttons.A == ButtonState.Released)
                {
                    activeParty = primary;
                }

                if (curState1.Buttons.A == ButtonState.Released && curState2.Buttons.A == ButtonState.Pressed)
                {
                    activeParty = secondary;
                }

                if (curState1.Buttons.X == ButtonState.Pressed && curState2.Buttons.X == ButtonState.Released)
                {
                    activeParty = primary;
                }

                if (curState1.Buttons.X == ButtonState.Released && curState2.Buttons.X == ButtonState.Pressed)
                {
                    activeParty = secondary;
                }

                if (curState1.Buttons.Y == ButtonState.Pressed && curState2.Buttons.Y == ButtonState.Released)
                {
                    activeParty = primary;
                }

                if (curState1.Buttons.Y == ButtonState.Released && curState2.Buttons.Y == ButtonState.Pressed)
                {
                    activeParty = secondary;
                }

                if (curState1.Buttons.X == ButtonState.Pressed && curState2.Buttons.X == ButtonState.Released)
                {
                    activeParty = primary;
                }

                if (curState1.Buttons.X == ButtonState.Released && curState2.Buttons.X == ButtonState.Pressed)
                {
                    activeParty = secondary;
                }

                // Fresh-press test for A on either pad. && binds tighter than ||, so each pad's
                // current/previous pair is tested on its own.
                if (curState1.Buttons.A == ButtonState.Pressed && preState1.Buttons.A == ButtonState.Released
                    || curState2.Buttons.A == ButtonState.Pressed && preState2.Buttons.A == ButtonState.Released)
                #endregion

                #region A Button Pressed
                {
                    // When startScreenRun is false, A falls through to the timed-screen branch at
                    // the end of this block.
                    if (startScreenRun)
                    {
                        // With no message box up and no timed menu, A acts on the highlighted item
                        // of the top menu.
                        if (!messageActive && !timedMenu)
                        {
                            // The top of the stack is the entry whose next slot is null. Setting i
                            // to Length then ends the loop, and every stack walk in this method
                            // uses that same pattern.
                            for (int i = 0; i < activeMenuArray.Length; i++)
                            {
                                if (activeMenuArray[(i + 1)] == null)
                                {
                                    soundHandeler("menuASound");

                                    if (activeMenuArray[i].selector)
                                    {
                                        // The item at index current supplies aFunc. Menus without
                                        // selector set play the sound but forward nothing.
                                        menuInput(activeMenuArray[i].menuItems[activeMenuArray[i].current].aFunc, "A", activeParty);
                                    }

                                    i = activeMenuArray.Length;
                                }
                            }
                        }
                        else if (messageActive && !timedMenu)
                        {
                            // Active messages are handled in index order. Only the trial-mode
                            // branch (in trial mode) and the restart branch push i past the end.
                            // In every other case a later active message also reacts to the same
                            // press.
                            for (int i = 0; i < allMessageArray.Length; i++)
                            {
                                if (allMessageArray[i].active)
                                {
                                    soundHandeler("menuASound");

                                    // Message 0: outside trial mode, A calls Exit. In trial mode
                                    // it closes this message and opens the upsell flow through
                                    // menuInput instead.
                                    if (i == 0)//Trial Mode Check
                                    {
                                        if (!Guide.IsTrialMode)
                                            Exit();

                                        if (Guide.IsTrialMode)
                                        {
                                            allMessageArray[0].active = false;
                                            menuInput("upsell", "A", activeParty);
                                            i = allMessageArray.Length;
                                        }
                                    }
                                    else if (i == 10)//Upsell
                                    {
                                        // On the upsell message (10), A calls Exit. Buying is
                                        // reached through X, handled further down.
                                        Exit();
                                    }
                                    else if (i == 1)//Restart
                                    {
                                        // Restart: the value 6 is written and sent reliably and in
                                        // order. The host sends through its own gamer and credits
                                        // ply2Rounds; a client sends through its first local gamer
                                        // and credits ply1Rounds.
                                        packetWriter.Write(6);
                                        if (networkSession.IsHost)
                                        {
                                            // IsHost guarantees the session's host is a local
                                            // gamer, which is why this cast to LocalNetworkGamer
                                            // holds.
                                            LocalNetworkGamer gamer = (LocalNetworkGamer)networkSession.Host;
                                            gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                                            ply2Rounds++;
                                        }
                                        else
                                        {
                                            LocalNetworkGamer gamer = networkSession.LocalGamers[0];
                                            gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                                            ply1Rounds++;
                                        }

                                        // The game is stopped, unpaused, switched to menu music
                                        // and reset before the pause menu is looked for.
                                        allMessageArray[1].active = false;
                                        gameOn = false;
                                        paused = false;

                                        backgroundMusic("MenuOn");
                                        resetContent();

                                        // This walk reuses the message loop variable i. The
                                        // assignment after it pushes i past allMessageArray, so
                                        // the outer scan ends as well.
                                        for (i = 0; i < activeMenuArray.Length; i++)
                                        {
                                            // The match is torn down only when the top menu is
                                            // titled PAUSED. In that case the top slot is nulled
                                            // and the round counts incremented above are zeroed.
                                            if (activeMenuArray[i + 1] == null && activeMenuArray[i].Title == "PAUSED")
                                            {
                                                activeMenuArray.SetValue(null, i);
                                                i = activeMenuArray.Length;
                                                resetContent();

                                                deactiveAll();

                                                ply1Rounds = 0;
                                                ply2Rounds = 0;

                                                backgroundMusic("stop");

                                                // A client leaves the session: Update, then Dispose,
                                                // then the reference is cleared, message 11 is shown
                                                // and a new search starts. The host keeps its
                                                // session.
                                                if (!networkSession.IsHost)
                                                {
                                                    networkSession.Update();
                                                    networkSession.Dispose();
                                                    networkSession = null;
                                                    allMessageArray[11].active = true;
                                                    searchForGame(false);
                                                }
                                            }
                                        }
                                        i = allMessageArray.Length;
                                    }
                                    else if (i == 2)//Disconnect
                                    {
                                        // Disconnect always tears down the match and starts a new
                                        // search. No packet is sent and the menu stack is not
                                        // checked.
                                        allMessageArray[2].active = false;
                                        gameOn = false;
                                        resetContent();
                                        deactiveAll();

                                        ply1Rounds = 0;
                                        ply2Rounds = 0;

                                        backgroundMusic("stop");
                                        backgroundMusic("MenuOn");

                                        searchForGame(false);
                                    }
                                    else if (i == 4)//Unpause Game
                                    {
                                        // Unpause: the slot whose index getActiveMenu(false)
                                        // returns is set to null, content is reset, and music
                                        // restarts with MenuOn.
                                        allMessageArray[4].active = false;
                                        paused = false;
                                        activeMenuArray.SetValue(null, getActiveMenu(false));
                                        resetContent();

                                        backgroundMusic("stop");
                                        backgroundMusic("MenuOn");
                                    }
                                    else if (i == 5)//Local Play
                                    {
                                        allMessageArray[5].active = false;
                                        // Same launch as in the second-controller branch above,
                                        // but credited to whoever pressed A.
                                        menuInput("launchLocal", "A", activeParty);
                                    }
                                    else if (i == 6)//2 Player Message
                                    {
                                        // The two-player message stays up until both the primary
                                        // and the secondary pads report connected.
                                        if (GamePad.GetState(primary).IsConnected)
                                        {
                                            if (GamePad.GetState(secondary).IsConnected)
                                            {
                                                allMessageArray[6].active = false;
                                            }
                                        }
                                    }
                                    else if (i == 7)//Time Limit Exceeded
                                    {
                                        allMessageArray[7].active = false;
                                    }
                                    else if (i == 8)//Host Disconnected
                                    {
                                        // The session reference is cleared, the slot
                                        // getActiveMenu(false) names is nulled, and a fresh search
                                        // begins.
                                        allMessageArray[8].active = false;
                                        networkSession = null;
                                        activeMenuArray.SetValue(null, getActiveMenu(false));
                                        searchForGame(false);
                                    }
                                    else if (i == 30)//Failed to Connect
                                    {
                                        allMessageArray[30].active = false;
                                        // Failed to connect pops the active menu and restarts the
                                        // search, but leaves networkSession as it is.
                                        activeMenuArray.SetValue(null, getActiveMenu(false));
                                        searchForGame(false);
                                    }
                                    else if (i == 31)
                                    {
                                        // Message 31 only closes.
                                        allMessageArray[31].active = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // During a timed screen, A sets timedMenuTime to 150. The A sound plays
                        // only while splash02 is showing.
                        timedMenuTime = 150;

                        if (splash02.active)
                        {
                            soundHandeler("menuASound");
                        }
                    }
                }
                #endregion

                #region B Button Pressed
                else if (curState1.Buttons.B == ButtonState.Pressed && preState1.Buttons.B == ButtonState.Released
                || curState2.Buttons.B == ButtonState.Pressed && preState2.Buttons.B == ButtonState.Released)
                {
                    // B does nothing during timed menus, and, because startScreenRun must also be
                    // true, nothing on splash screens either.
                    if (!timedMenu)
                    {
                        if (startScreenRun)
                        {
                            // While easter01 is showing, B only closes it (see the else branch)
                            // instead of backing out of a menu.
                            if (!easter01.active)
                            {
                                if (!messageActive)
                                {
                                    for (int i = 0; i < activeMenuArray.Length; i++)
                                    {
                                        if (activeMenuArray[(i + 1)] == null)
                                        {
                                            // A top menu whose back is the string "null" cannot be
                                            // left with B. The walk then ends with no sound.
                                            if (activeMenuArray[i].back != "null")
                                            {
                                                soundHandeler("menuBSound");

                                                // Backing out of the PAUSED menu resumes play:
                                                // gameOn is set, paused is cleared and the music
                                                // resumes.
                                                if (activeMenuArray[i].Title == "PAUSED")
                                                {
                                                    gameOn = true;
                                                    paused = false;
                                                    backgroundMusic("resume");
                                                }

                                                if (controllerScreen.active)
                                                {
                                                    controllerScreen.active = false;
                                                }

                                                // Popping just nulls the top slot, which makes the
                                                // entry below the new top for every later stack
                                                // walk.
                                                activeMenuArray.SetValue(null, i);

                                                // When i > 0 and the menu directly below is titled
                                                // "Paused", it is popped too, so two levels go in
                                                // one press.
                                                if (i > 0)
                                                {
                                                    if (activeMenuArray[i - 1].Title == "Paused")
                                                        activeMenuArray.SetValue(null, (i - 1));
                                                }

                                                i = activeMenuArray.Length;
                                            }
                                            else
                                            {
                                                i = activeMenuArray.Length;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // B closes every active message at once, playing the B sound
                                    // once per message.
                                    for (int i = 0; i < allMessageArray.Length; i++)
                                    {
                                        if (allMessageArray[i].active)
                                        {
                                            soundHandeler("menuBSound");
                                            allMessageArray[i].active = false;

                                            // Closing message 6 sets message 4 active in its
                                            // place.
                                            if (i == 6)
                                            {
                                                allMessageArray[4].active = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Closing the easter01 screen also moves the top menu's highlight
                                // back to item 0.
                                easter01.active = false;
                                for (int i = 0; i < activeMenuArray.Length; i++)
                                {
                                    if (activeMenuArray[(i + 1)] == null)
                                    {
                                        activeMenuArray[i].current = 0;
                                        i = activeMenuArray.Length;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                #region X Button Press
                else if (curState1.Buttons.X == ButtonState.Pressed && preState1.Buttons.X == ButtonState.Released
                || curState2.Buttons.X == ButtonState.Pressed && preState2.Buttons.X == ButtonState.Released)
                {
                    // X runs the top menu's xfunc. Unlike A, it has no selector check.
                    if (startScreenRun && !messageActive && !timedMenu)
                    {
                        for (int i = 0; i < activeMenuArray.Length; i++)
                        {
                            if (activeMenuArray[(i + 1)] == null)
                            {
                                soundHandeler("menuASound");

                                menuInput(activeMenuArray[i].xfunc, "X", activeParty);
                                i = activeMenuArray.Length;
                            }
                        }
                    }

                    // Apart from the menu case, X on the upsell message (10) calls menuInput with
                    // "Buy" and the letter "A".
                    if (messageActive && allMessageArray[10].active)
                    {
                        menuInput("Buy", "A", activeParty);
                    }
                }
                #endregion

                #region Y Button Pressed
                else if (curState1.Buttons.Y == ButtonState.Pressed && preState1.Buttons.Y == ButtonState.Released
                || curState2.Buttons.Y == ButtonState.Pressed && preState2.Buttons.Y == ButtonState.Released)
                {
                    // Y mirrors X, calling the top menu's yfunc.
                    if (startScreenRun && !messageActive && !timedMenu)
                    {
                        for (int i = 0; i < activeMenuArray.Length; i++)
                        {
                            if (activeMenuArray[(i + 1)] == null)
                            {
                                soundHandeler("menuASound");

                                menuInput(activeMenuArray[i].yfunc, "Y", activeParty);
                                i = activeMenuArray.Length;
                            }
                        }
                    }

                    // When the no-games screen is up, Y hides it and starts a session through
                    // CreateSession. It then closes the disconnect (2) and host-disconnected (8)
                    // messages if either is still active.
                    if (messageActive && noGames.active)
                    {
                        noGames.active = false;

                        CreateSession();

                        if (allMessageArray[2].active)
                        {
                            allMessageArray[2].active = false;
                        }

                        if (allMessageArray[8].active)
                        {
                            allMessageArray[8].active = false;
                        }

                    }
                }
                #endregion

                #region D-Pade Down Pressed
                // Navigation is a separate if, not part of the button chain, and runs only in
                // unblocked menus. Inside it, down, up, stick, pad 1 left/right, pad 2 left/right
                // and the shoulders form one chain, so at most one of them acts per call.
                if (!messageActive && !timedMenu && startScreenRun)
                {
                    // During a game, navigation works only while networkSession is set.
                    if (!gameOn || networkSession != null)
                    {
                        // Down on a non-paged menu moves forward through indices 0 to count-2 and
                        // wraps. With count 5, item 2 goes to 3; from 3 the increment gives 4,
                        // which is >= count-1, so the highlight wraps to 0.
                        if (curState1.DPad.Down == ButtonState.Pressed && preState1.DPad.Down == ButtonState.Released
                            || curState2.DPad.Down == ButtonState.Pressed && preState2.DPad.Down == ButtonState.Released)
                        {
                            for (int i = 0; i < activeMenuArray.Length; i++)
                            {
                                if (activeMenuArray[(i + 1)] == null)
                                {
                                    soundHandeler("menuMoveSound");

                                    activeMenuArray[i].current++;

                                    //Page Stuff
                                    if ((activeMenuArray[i].count > 10) || (activeMenuArray[i].curPage < activeMenuArray[i].page))
                                    {
                                        // Paged menus are two columns of ten, 0-9 and 10-19. On a
                                        // page before the last, stepping past 9 or 19 wraps to the
                                        // top of the same column. On the last page, the left
                                        // column wraps from 9 to 0 and the right column wraps from
                                        // count-2 back to 10. With count 15, item 13 goes to 14,
                                        // which is >= 14, so the highlight becomes 10.
                                        if (activeMenuArray[i].curPage < activeMenuArray[i].page && activeMenuArray[i].current == 10)
                                        {
                                            activeMenuArray[i].current = 0;
                                        }
                                        else if (activeMenuArray[i].curPage < activeMenuArray[i].page && activeMenuArray[i].current == 20)
                                        {
                                            activeMenuArray[i].current = 10;
                                        }
                                        else if (activeMenuArray[i].current >= (activeMenuArray[i].count - 1))
                                        {
                                            activeMenuArray[i].current = 10;
                                        }
                                        else if (activeMenuArray[i].current == 10)
                                        {
                                            activeMenuArray[i].current = 0;
                                        }

                                    }
                                    //Non-paged Menus
                                    else if (activeMenuArray[i].current >= activeMenuArray[i].count - 1)
                                    {
                                        activeMenuArray[i].current = 0;
                                    }

                                    i = activeMenuArray.Length;
                                }
                            }
                        }
                    #endregion
                    #region D-Pade Up Pressed
                        else if (curState1.DPad.Up == ButtonState.Pressed && preState1.DPad.Up == ButtonState.Released
                                    || curState2.DPad.Up == ButtonState.Pressed && preState2.DPad.Up == ButtonState.Released)
                        {
                            // Up mirrors down. On a non-paged menu with count 5, item 0 goes to -1
                            // and wraps to count-2, which is 3.
                            for (int i = 0; i < activeMenuArray.Length; i++)
                            {
                                if (activeMenuArray[(i + 1)] == null)
                                {
                                    soundHandeler("menuMoveSound");

                                    activeMenuArray[i].current--;
                                    // Paged up: from 0 the highlight wraps to 9 in the left
                                    // column. From 10 it lands on 9, then jumps to 19 on an
                                    // earlier page, or to count-2 on the last page when count is
                                    // below 20 (count 15 gives 13). With count 20 or more on the
                                    // last page, it stays on 9.
                                    if ((activeMenuArray[i].count > 10) || (activeMenuArray[i].curPage < activeMenuArray[i].page))
                                    {
                                        if (activeMenuArray[i].current < 0)
                                        {
                                            activeMenuArray[i].current = 9;
                                        }
                                        else if (activeMenuArray[i].current == 9 && activeMenuArray[i].curPage < activeMenuArray[i].page)
                                        {
                                            activeMenuArray[i].current = 19;
                                        }
                                        else if (activeMenuArray[i].current == 9 && activeMenuArray[i].count < 20)
                                        {
                                            activeMenuArray[i].current = activeMenuArray[i].count - 2;
                                        }
                                    }
                                    else if (activeMenuArray[i].current < 0)
                                    {
                                        activeMenuArray[i].current = activeMenuArray[i].count - 2;
                                    }

                                    i = activeMenuArray.Length;
                                }
                            }
                        }
                        #endregion
                    #region Left Joystick Pressed
                        else if ((curState1.ThumbSticks.Left.Y >= .2 || curState1.ThumbSticks.Left.Y <= -.2)
                                && (preState1.ThumbSticks.Left.Y < .2 && preState1.ThumbSticks.Left.Y > -.2)
                                || (curState2.ThumbSticks.Left.Y >= .2 || curState2.ThumbSticks.Left.Y <= -.2)
                                && (preState2.ThumbSticks.Left.Y < .2 && preState2.ThumbSticks.Left.Y > -.2))
                        {
                            // The stick acts only on the frame it leaves the -0.2 to 0.2 dead zone
                            // on either pad, so holding it does not repeat the move.
                            for (int i = 0; i < activeMenuArray.Length; i++)
                            {
                                if (activeMenuArray[(i + 1)] == null)
                                {
                                    soundHandeler("menuMoveSound");

                                    // Positive Y (stick up) follows the D-pad up rules and
                                    // negative Y the D-pad down rules. If one pad is pushed up and
                                    // the other down, up wins because it is tested first.
                                    if (curState1.ThumbSticks.Left.Y > .2 || curState2.ThumbSticks.Left.Y > .2)
                                    {
                                        activeMenuArray[i].current--;
                                        if ((activeMenuArray[i].count > 10) || (activeMenuArray[i].curPage < activeMenuArray[i].page))
                                        {
                                            if (activeMenuArray[i].current < 0)
                                            {
                                                activeMenuArray[i].current = 9;
                                            }
                                            else if (activeMenuArray[i].current == 9 && activeMenuArray[i].curPage < activeMenuArray[i].page)
                                            {
                                                activeMenuArray[i].current = 19;
                                            }
                                            else if (activeMenuArray[i].current == 9 && activeMenuArray[i].count < 20)
                                            {
                                                activeMenuArray[i].current = activeMenuArray[i].count - 2;
                                            }
                                        }
                                        else if (activeMenuArray[i].current < 0)
                                        {
                                            activeMenuArray[i].current = activeMenuArray[i].count - 2;
                                        }
                                    }
                                    else if (curState1.ThumbSticks.Left.Y < -.2 || curState2.ThumbSticks.Left.Y < -.2)
                                    {
                                        activeMenuArray[i].current++;
                                        //Page Stuff
                                        if ((activeMenuArray[i].count > 10) || (activeMenuArray[i].curPage < activeMenuArray[i].page))
                                        {
                                            if (activeMenuArray[i].curPage < activeMenuArray[i].page && activeMenuArray[i].current == 10)
                                            {
                                                activeMenuArray[i].current = 0;
                                            }
                                            else if (activeMenuArray[i].curPage < activeMenuArray[i].page && activeMenuArray[i].current == 20)
                                            {
                                                activeMenuArray[i].current = 10;
                                            }
                                            else if (activeMenuArray[i].current >= (activeMenuArray[i].count - 1))
                                            {
                                                activeMenuArray[i].current = 10;
                                            }
                                            else if (activeMenuArray[i].current == 10)
                                            {
                                                activeMenuArray[i].current = 0;
                                            }

                                        }
                                        //Non-paged Menus
                                        else if (activeMenuArray[i].current >= activeMenuArray[i].count - 1)
                                        {
                                            activeMenuArray[i].current = 0;
                                        }
                                    }

                                    i = activeMenuArray.Length;
                                }
                            }
                        }
                    #endregion
                    #region Right Pade Pressed
                        //Left or Right D-Pad or left joy
                        else if (curState1.DPad.Left == ButtonState.Pressed && preState1.DPad.Left == ButtonState.Released
                                || curState1.DPad.Right == ButtonState.Pressed && preState1.DPad.Right == ButtonState.Released
                                || (curState1.ThumbSticks.Left.X > .1 || curState1.ThumbSticks.Left.X < -.1) && preState1.ThumbSticks.Left.X == 0)
                        {
                            // Pad 1 left/right fires on a fresh D-pad press, or when the stick
                            // passes ±0.1 sideways and the previous X reading was exactly 0. This
                            // branch is tested before pad 2's, so pad 2's left/right is ignored in
                            // a frame where pad 1 fires.
                            for (int i = 0; i < activeMenuArray.Length; i++)
                            {
                                if (activeMenuArray[(i + 1)] == null)
                                {
                                    // On the Settings menu, left/right changes volume instead of
                                    // columns, and only from pad 1. Item 0 sets soundVol and item
                                    // 1 sets musicVol, in steps of 0.05.
                                    if (activeMenuArray[i].Title == "Settings")
                                    {
                                        if (activeMenuArray[i].current == 0)
                                        {
                                            // Lowering stops once the value is not above 0.04, so
                                            // 0.05 can drop to 0 but 0 goes no lower. Raising
                                            // stops once the value reaches 1. menuASound plays
                                            // after each change.
                                            if ((curState1.DPad.Left == ButtonState.Pressed || curState1.ThumbSticks.Left.X < -.1) && soundVol > (.04))
                                            {
                                                soundVol = soundVol - .05;
                                                soundHandeler("menuASound");
                                            }
                                            else if ((curState1.DPad.Right == ButtonState.Pressed || curState1.ThumbSticks.Left.X > .1) && soundVol < 1)
                                            {
                                                soundVol = soundVol + .05;
                                                soundHandeler("menuASound");
                                            }
                                        }
                                        else if (activeMenuArray[i].current == 1)
                                        {
                                            // Music volume uses the same 0.04 and 1 limits, and
                                            // each change is passed on through
                                            // backgroundMusic("MenuVol").
                                            if ((curState1.DPad.Left == ButtonState.Pressed || curState1.ThumbSticks.Left.X < -.1) && musicVol > (.04))
                                            {
                                                musicVol = musicVol - .05;
                                                backgroundMusic("MenuVol");
                                            }
                                            else if ((curState1.DPad.Right == ButtonState.Pressed || curState1.ThumbSticks.Left.X > .1) && musicVol < 1)
                                            {
                                                musicVol = musicVol + .05;
                                                backgroundMusic("MenuVol");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // On other menus, left/right jumps between columns by
                                        // adding or subtracting 10. On the last page the result is
                                        // clamped to count-1. With count 14, item 5 goes to 15 and
                                        // is pulled back to 13.
                                        if (activeMenuArray[i].count > 10 || activeMenuArray[i].curPage < activeMenuArray[i].page)
                                        {
                                            if (activeMenuArray[i].current >= 10)
                                            {
                                                activeMenuArray[i].current -= (10);
                                            }
                                            else
                                            {
                                                activeMenuArray[i].current += (10);
                                            }
                                        }//End Double Column Menu

                                        if (activeMenuArray[i].curPage == activeMenuArray[i].page && activeMenuArray[i].current > (activeMenuArray[i].count - 1))
                                        {
                                            activeMenuArray[i].current = (activeMenuArray[i].count - 1);
                                        }
                                    }

                                    i = activeMenuArray.Length;
                                }
                            }
                        }
                        else if (curState2.DPad.Left == ButtonState.Pressed && preState2.DPad.Left == ButtonState.Released
                                || curState2.DPad.Right == ButtonState.Pressed && preState2.DPad.Right == ButtonState.Released
                                || (curState2.ThumbSticks.Left.X > .1 || curState2.ThumbSticks.Left.X < -.1) && preState2.ThumbSticks.Left.X == 0)
                        {
                            // Pad 2 left/right only switches columns, never volume. Its clamp to
                            // count-1 applies only to non-paged menus, not after a column jump.
                            for (int i = 0; i < activeMenuArray.Length; i++)
                            {
                                if (activeMenuArray[(i + 1)] == null)
                                {
                                    if (activeMenuArray[i].count > 10 || activeMenuArray[i].curPage < activeMenuArray[i].page)
                                    {
                                        if (activeMenuArray[i].current >= 10)
                                        {
                                            activeMenuArray[i].current -= (10);
                                        }
                                        else
                                        {
                                            activeMenuArray[i].current += (10);
                                        }
                                    }
                                    else if (activeMenuArray[i].current > (activeMenuArray[i].count - 1))
                                    {
                                        activeMenuArray[i].current = (activeMenuArray[i].count - 1);
                                    }

                                    i = activeMenuArray.Length;
                                }
                            }
                        }//End D-pad Handeling
                    #endregion
                    #region Left/Right Shoulders Pressed
                        //Left or Right Shoulder
                        else if (curState1.Buttons.RightShoulder == ButtonState.Pressed && preState1.Buttons.RightShoulder == ButtonState.Released)
                        {
                            // Right shoulder, read from pad 1 only, advances one page while
                            // curPage is below page and moves the highlight to item 0.
                            int m = getActiveMenu(false);
                            if (!(activeMenuArray[m].curPage >= activeMenuArray[m].page))
                            {
                                activeMenuArray[m].curPage++;
                                activeMenuArray[m].current = 0;
                            }
                        }
                        else if (curState1.Buttons.LeftShoulder == ButtonState.Pressed && preState1.Buttons.LeftShoulder == ButtonState.Released)
                        {
                            // Left shoulder goes back one page but never below page 1, so pages
                            // count from 1. It also resets the highlight to item 0.
                            int m = getActiveMenu(false);
                            if (activeMenuArray[m].curPage > 1)
                            {
                                activeMenuArray[m].curPage--;
                                activeMenuArray[m].current = 0;
                            }
                        }
                        #endregion
                    }
                }
            }
        }
        #endregion
    }
}
