/*
 * Runs one side of a two-player networked match and turns menu selections into game-state changes.
 * Each frame, updateNetworkSession lets every local gamer act. On a client, updateLocal runs game
 * logic and sends its player to the host. On the host, updateServer sends a one-time world-setup
 * packet and then player1's state every frame. The session is then pumped and each gamer reads
 * what arrived. The shared packetWriter, the firstPacket flag (which splits setup from play) and
 * gameOn/timedMenu tie these steps together, while menuInput edits the menu stack in
 * activeMenuArray, the environment toggles, player looks and session search, join and create.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace mduel
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// updates the session of networked game
        /// </summary>
        /// <param name="gameTime"></param>
        void updateNetworkSession(GameTime gameTime)
        {
            // With no session (local play or menus) there is nothing to send, pump or read, so the
            // whole network step is skipped.
            if (networkSession == null)
                return;

            // Sending happens before networkSession.Update() so packets written this frame go out
            // in the same pump.
            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                updateLocal(gamer, gameTime);
            }

            // Only the host runs the authoritative world update and broadcasts, so host-side game
            // logic runs here while client logic runs inside updateLocal.
            if (networkSession.IsHost)
            {
                updateServer(gameTime);
                
            }

            // The session is checked again, now also for disposal, after the send calls and before
            // Update() is called on it.
            if (networkSession == null || networkSession.IsDisposed)
            {
                // Abandon the game if we do not have a valid session or if the session has ended.
                return;
            }

            // Pump the underlying session object.
            networkSession.Update();
            

            // Checked once more after the pump, before the local gamers are walked to read
            // incoming data.
            if (networkSession == null)
                return;
            
            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                // The host reads client packets, and every other local gamer reads host packets,
                // so each side decodes the format the other side writes.
                if (gamer.IsHost)
                {
                    serverReadInput(gamer);
                }
                else
                {    
                    // While no setup packet has been handled on this side, the client keeps a
                    // blank world and names player2 "client" before reading, so clientReadInput
                    // has objects to fill in; this repeats every frame until firstPacket turns
                    // true.
                    if (firstPacket == false)
                    {
                       
                        populateBlankWorld();
                        
                        player2.name = "client";
                    }
                    clientReadInput(gamer);
                }
                
            }
           
        }

        /// <summary>
        /// Update network session local data
        /// </summary>
        /// <param name="gamer"></param>
        /// <param name="gameTime"></param>
        void updateLocal(LocalNetworkGamer gamer, GameTime gameTime)
        {
            // Only a client in live play sends here; the host's own player goes out from
            // updateServer, and nothing is sent during a timed menu or when the game is off.
            if (networkSession.IsHost == false &&  timedMenu == false && gameOn == true)
            {
                // Client-side game logic runs with this gamer, so player2 is moved before its
                // state is packed into the packet below.
                UpdateGameStuff(gameTime, gamer);
                if (networkSession.IsHost == false)
                {
                    //packet id for sending player data
                    packetWriter.Write(7);
                    //player position and velocity
                    packetWriter.Write(player2.Pos);
                    // Packet layout after id 7: Pos, Vel, an int state code, then currentFrame,
                    // and the host must read the fields in this exact order.
                    packetWriter.Write(player2.Vel);

                    //sending player state -- server interpreting it 
                    int stateId = 0;
                    // State names map to the codes 1 to 15 using the same table the host uses for
                    // player1, so one decoder serves both directions; for example "ropeTop" is
                    // sent as 5. A state that matches none of the names leaves stateId at 0.
                    if (player2.state == "standing") { stateId = 1; }
                    else if (player2.state == "falling") { stateId = 2; }
                    else if (player2.state == "onRope") { stateId = 3; }
                    else if (player2.state == "ropeBottom") { stateId = 4; }
                    else if (player2.state == "ropeTop") { stateId = 5; }
                    else if (player2.state == "sJump") { stateId = 6; }
                    else if (player2.state == "bump") { stateId = 7; }
                    else if (player2.state == "gunFire") { stateId = 8; }
                    else if (player2.state == "duckRoll") { stateId = 9; }
                    else if (player2.state == "jump") { stateId = 10; }
                    else if (player2.state == "dying") { stateId = 11; }
                    else if (player2.state == "duck") { stateId = 12; }
                    else if (player2.state == "rope") { stateId = 13; }
                    else if (player2.state == "death") { stateId = 14; }
                    else if (player2.state == "dead") { stateId = 15; }
                        
                    packetWriter.Write(stateId);
                    //player frame
                    packetWriter.Write(player2.currentFrame);

                    // Sent only to the host, reliable and in order, so a later position never
                    // overtakes an earlier one.
                    gamer.SendData(packetWriter, SendDataOptions.ReliableInOrder, networkSession.Host);
                }
            }
        }
        /// <summary>
        /// Updates server side network session
        /// </summary>
        /// <param name="gameTime"></param>
        void updateServer(GameTime gameTime)
        {
            //verify that the session is running
            if (networkSession == null)
            {
                // Leaving early also means no packet is written to packetWriter on this path.
                return;
            }

            // World logic on the host waits until the setup packet has gone out (firstPacket
            // true), so the client never receives moves for a world it has not built.
            if (firstPacket == true && timedMenu == false && gameOn == true)
            {
                 UpdateGameStuff(gameTime, null);
            }

            //If no one has joined then populate a blank world to prevent a NULL at client side
            
            if (firstPacket == false)
            {
                //marker for blank plats
                packetWriter.Write(-20);
                //foreach blank platform,
                for (int i = 16; i < platArray.Length; i++)
                {
                    // Only platform slots from 16 up are checked, and each empty one has its index
                    // written. For example, if slots 18 and 20 are null, the section reads -20,
                    // 18, 20 and then -10; indices are never negative, so the negative markers
                    // cannot be taken for one.
                    if (platArray[i] == null) 
                    {
                        //tell the client to turn it off
                        packetWriter.Write(i);
                    
                    }
                }
                
                //marker for rope data
                packetWriter.Write(-10);
                // Rope slots from 2 up are sent. Each rope writes four values in order: the middle
                // Pos, Scale (its height), then the Pos of its top part and of its bottom part.
                for (int i = 2; i < ropeArray.Length; i++)
                {
                    //these ropes need to be intialized client side to update positions
                    //rope Pos value is the middle value, with top and bottom halves each having their own
                    //positions -- scale is height, top and bottom are width
                    packetWriter.Write(ropeArray[i].Pos);
                    // Scale is sent with the position so the client can size the middle section to
                    // the same height.
                    packetWriter.Write(ropeArray[i].Scale);

                    // The top and bottom pieces have their own positions in parallel arrays
                    // indexed alongside ropeArray, so slot i must exist in all three.
                    packetWriter.Write(ropeTopArray[i].Pos);

                    packetWriter.Write(ropeBottomArray[i].Pos);
                    
                }
                // -50 opens the look section: the host's chosen model (pLMod) and colour index
                // (pLCol), read by the client in that order.
                packetWriter.Write(-50);
                packetWriter.Write(pLMod);
                packetWriter.Write(pLCol);
                // The host applies the same model and colour to its own player1, so both screens
                // show the host alike.
                player1.setModel(pLMod);
                player1.setColor(pColors[pLCol]);
                // Copying the look into pHMod/pHCol records which model and colour the host is
                // using for this session.
                pHMod = pLMod;
                pHCol = pLCol;
                // Setting firstPacket makes this setup block run once per session. It runs again
                // only after NewGame or liveGame reset the flag to false.
                firstPacket = true;
                // Unpausing here means play on the host starts as soon as setup is sent.
                paused = false;
                // On the host, Host is a local gamer, so the cast holds; SendData without a
                // recipient goes to every gamer in the session.
                LocalNetworkGamer server1 = (LocalNetworkGamer)networkSession.Host;
                server1.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                // Returning skips the player packet this frame, so setup and player data never
                // share one send.
                return;
            }

            // Have we been disposed? 
            if (networkSession != null)
            {
                //write the main player type -- client is expecting player info
                if (gameOn == true)
                {
                    // Write our local gamer state into the PacketWriter.
                    packetWriter.Write(2);
                    // Packet id 2 is followed by Pos, Vel, the state code, then currentFrame, and
                    // the client reads them in this order.
                    packetWriter.Write(player1.Pos);
                    packetWriter.Write(player1.Vel);

                    //sending player state -- client interpreting it 
                    if (player1.state == "standing") { packetWriter.Write(1); }
                    else if (player1.state == "falling") { packetWriter.Write(2); }
                    else if (player1.state == "onRope") { packetWriter.Write(3); }
                    else if (player1.state == "ropeBottom") { packetWriter.Write(4); }
                    else if (player1.state == "ropeTop") { packetWriter.Write(5); }
                    else if (player1.state == "sJump") { packetWriter.Write(6); }
                    else if (player1.state == "bump") { packetWriter.Write(7); }
                    else if (player1.state == "gunFire") { packetWriter.Write(8); }
                    else if (player1.state == "duckRoll") { packetWriter.Write(9); }
                    else if (player1.state == "jump") { packetWriter.Write(10); }
                    else if (player1.state == "dying") { packetWriter.Write(11); }
                    else if (player1.state == "duck") { packetWriter.Write(12); }
                    else if (player1.state == "rope") { packetWriter.Write(13); }
                    else if (player1.state == "death") { packetWriter.Write(14); }
                    else if (player1.state == "dead") { packetWriter.Write(15); }
                   
                    // Unlike the client side, an unmatched state writes no code at all here, so in
                    // that case the frame value takes the code's place in the packet.
                    packetWriter.Write(player1.currentFrame);

                    //host does not need to write its own status to host, therefore cast and do not check 
                    //alive status as it will always be true
                    LocalNetworkGamer server = (LocalNetworkGamer)networkSession.Host;

                    // Send the data to every client.
                    server.SendData(packetWriter, SendDataOptions.ReliableInOrder);
                }
                

                
            }
        }

        /// <summary>
        /// Menu actions are dispatched by button first ("A", "X" or "Y") and then by the item's
        /// input string. plyr is the controller that pressed and is used for marketplace calls.
        /// Menus are opened by writing them into activeMenuArray, where the highest filled slot is
        /// the menu on screen.
        /// </summary>
        protected void menuInput(string input, string button, PlayerIndex plyr)
        {

            // "A" confirms the highlighted item; the sub-menus pass their choice through to this
            // branch.
            if (button == "A")
            {
                //end of chain methods -- subMethods just pass through to here
                if (input == "exit")
                {
                    // Exiting first raises a confirmation message; "sellExit" is the one that
                    // actually closes the game.
                    this.allMessageArray[0].active = true;
                }

                else if (input == "sellExit") { this.Exit(); }

                else if (input == "NewGame")
                {
                    // firstPacket is reset so that the next hosted session sends its setup packet
                    // again.
                    this.activeMenuArray.SetValue(this.gameType, getActiveMenu(true));
                    this.firstPacket = false;
                }

                else if (input == "local")
                {
                    // Opening a menu means placing it in the slot that getActiveMenu(true)
                    // returns.
                    this.activeMenuArray.SetValue(this.localGameLobby, getActiveMenu(true));
                }
                else if (input == "launchLocal")
                {
                    //set the player2 player index through input - either default (not found secondary - which is found primary + 1)
                    //or from local game menu
                    if (!this.secondaryFound)
                    {
                        // When no second controller was picked, player2 takes whichever of One and
                        // Two the primary pad is not; for example, primary Two gives secondary
                        // One.
                        if (this.primary == PlayerIndex.Two) { this.secondary = PlayerIndex.One; }
                        else { this.secondary = PlayerIndex.Two; }
                        this.player2.setIndex(secondary);
                    }
                    //launch game
                    this.startLocal();
                }
                else if (input == "east01")
                {
                    // Sets the easter01 element active.
                    this.easter01.active = true;
                }
                else if (input == "Buy" && Guide.IsTrialMode == true)
                {
                    // Opens the marketplace for the pressing controller when a gamer is signed in
                    // on it, and otherwise for controller One.
                    if (Gamer.SignedInGamers[plyr] != null) { Guide.ShowMarketplace(plyr); }
                    else { Guide.ShowMarketplace(PlayerIndex.One); }
                }
                else if (input == "upsell" && Guide.IsTrialMode == true)
                {
                    this.activeMenuArray.SetValue(this.bigUpsell, getActiveMenu(true));
                }
                else if (input == "cntrls")
                {
                    this.activeMenuArray.SetValue(this.controlls, getActiveMenu(true));
                    // The lobby cursor is reset to its first item while the controls screen is
                    // shown.
                    this.localGameLobby.current = 0;
                    this.controllerScreen.active = true;
                }
                else if (input == "bblList")
                {
                    this.activeMenuArray.SetValue(this.bubbleList, getActiveMenu(true));
                }
                else if (input == "bubbleSettings")
                {
                    if (Guide.IsTrialMode == false)
                    {
                        // Scans for the first empty slot and pushes the bubble picker there with
                        // its cursor at the top. Adding Length to i ends the loop after the first
                        // match.
                        for (int i = 0; i < this.activeMenuArray.Length; i++)
                        {
                            if (this.activeMenuArray[i] == null)
                            {
                                this.bubbleSelect.current = 0;
                                this.activeMenuArray.SetValue(this.bubbleSelect, i);
                                i += this.activeMenuArray.Length;
                            }
                        }
                    }
                    else { this.allMessageArray[9].active = true; }
                }
                else if (input == "togBubble")
                {
                    for (int i = 0; i < this.activeMenuArray.Length; i++)
                    {
                        // The top menu is the slot i whose next slot is empty.
                        if (this.activeMenuArray[i + 1] == null)
                        {
                            // From the picker, the highlighted item's id is used as the index into
                            // bubbleOnOff and that entry is flipped. From "Bubble List", a message
                            // is shown instead, offset by 12 from the cursor: cursor 2 shows
                            // allMessageArray[14].
                            if (this.activeMenuArray[i].Title != "Bubble List")
                            {
                                int num = this.activeMenuArray[i].menuItems[this.activeMenuArray[i].current].id;

                                if (this.bubbleOnOff[num] == false)
                                {
                                    this.bubbleOnOff[num] = true;
                                }
                                else
                                {
                                    this.bubbleOnOff[num] = false;
                                }
                            }
                            else
                            {

                                int num = this.activeMenuArray[i].current;
                                this.allMessageArray[num + 12].active = true;
                            }
                            //halt our for loop
                            i = this.activeMenuArray.Length;
                        }
                    }
                }
                else if (input == "modSettings")
                {
                    // Full-version only; in trial mode message 9 is shown instead, and the same
                    // pattern gates the other locked items below.
                    if (Guide.IsTrialMode == false) { this.activeMenuArray.SetValue(this.enviroMod, getActiveMenu(true)); }
                    else { this.allMessageArray[9].active = true; }
                }
                else if (input == "togGrav")
                {
                    // Flags the low-gravity setting; the flags below are toggled the same way.
                    if (this.lowGrav == false) { this.lowGrav = true; }
                    else { this.lowGrav = false; }
                }
                else if (input == "togRopes")
                {
                    if (this.noRopes == true) { this.noRopes = false; }
                    else { this.noRopes = true; }
                    
                }
                else if (input == "togMarsh")
                {
                    //three states: toxic marsh, flaming marsh, no marsh
                    if (this.noMarsh == false && this.flamingMarsh == false) { this.flamingMarsh = true; }
                    else
                    {
                        // The marsh steps through three states: toxic (both flags false), then
                        // flaming, then none, then toxic again. From toxic, the first branch sets
                        // flaming; from flaming, this branch moves to none; from none, the else
                        // clears noMarsh and returns to toxic.
                        if (this.flamingMarsh == true)
                        {
                            this.flamingMarsh = false;
                            this.noMarsh = true;
                        }
                        else { this.noMarsh = false; }
                    }
                }
                else if (input == "togP1")
                {
                    // Models cycle 1, 2, 3 and then back to 1. The match player and its preview
                    // figure fp1 are updated together so the menu shows the choice.
                    this.p1Mod++;
                    if(this.p1Mod > 3){this.p1Mod = 1;}
                    this.player1.setModel(this.p1Mod);
                    this.fp1.setModel(p1Mod);
                   
                }
                else if (input == "togP2")
                {
                    this.p2Mod++;
                    if (this.p2Mod > 3) { this.p2Mod = 1; }
                    this.player2.setModel(this.p2Mod);
                    this.fp2.setModel(p2Mod);
                   
                }
                else if (input == "togPL")
                {
                    // The online look (pLMod) only changes the preview fp3; it reaches player1
                    // when the host sends its setup packet.
                    this.pLMod++;
                    if (this.pLMod > 3) { this.pLMod = 1; }
                    this.fp3.setModel(this.pLMod);
                }
                else if (input == "p1Col")
                {
                    // p1Col steps forward, skips the colour player2 holds and wraps to 0. With 4
                    // colours and p2Col 0, p1Col 3 becomes 4, wraps to 0, equals p2Col and so
                    // becomes 1. Checking both before and after the wrap keeps the two players'
                    // colours different.
                    this.p1Col++;
                    if (this.p1Col == this.p2Col) { this.p1Col++; }
                    if (this.p1Col > this.pColors.Length - 1) { this.p1Col = 0; }
                    if (this.p1Col == this.p2Col) { this.p1Col++; }
                    this.player1.setColor(this.pColors[this.p1Col]);
                    this.fp1.setColor(this.pColors[p1Col]);
                }
                else if (input == "p2Col")
                {
                    // Mirrors the p1Col step so that player2 skips the colour player1 holds.
                    this.p2Col++;
                    if (this.p2Col == this.p1Col) { this.p2Col++; }
                    if (this.p2Col > this.pColors.Length - 1) { this.p2Col = 0; }
                    if (this.p2Col == this.p1Col) { this.p2Col++; }
                    this.player2.setColor(this.pColors[this.p2Col]);
                    this.fp2.setColor(this.pColors[p2Col]);
                }
                else if (input == "pLCol")
                {
                    // The online colour only wraps and has no clash check, since the other player
                    // in a live game is on another console.
                    this.pLCol++;
                    if (this.pLCol > this.pColors.Length - 1) { this.pLCol = 0; }
                    this.fp3.setColor(this.pColors[this.pLCol]);
                }
                else if (input == "live")
                {
                    if (Guide.IsTrialMode == false) { searchForGame(false); }
                    else { this.allMessageArray[9].active = true; }
                }
                else if (input == "liveGame")
                {
                    // Finds the top menu (the session list) and the selected entry, then joins the
                    // session at that same index j.
                    for (int i = 0; i < this.activeMenuArray.Length; i++)
                    {
                        if (this.activeMenuArray[i + 1] == null)
                        {
                            for (int j = 0; j < this.activeMenuArray[i].menuItems.Length; j++)
                            {
                                if (this.activeMenuArray[i].menuItems[j].selected == true)
                                {
                                    //screw local , select main player by default
                                    this.player2.setIndex(primary);

                                    // player2 is tied to the primary pad before joining.
                                    // firstPacket is reset so that this side treats the next
                                    // packets as a new session's setup.
                                    JoinSession(j);


                                    // Setting j and i to their array lengths stops both loops
                                    // after the first selected entry.
                                    j = this.activeMenuArray[i].menuItems.Length;
                                    this.firstPacket = false;
                                }
                            }
                            i = this.activeMenuArray.Length;
                        }
                    }
                }
                else if (input == "qMatch")
                {
                    if (Guide.IsTrialMode == false)
                    {
                        //screw local, default primary everytime
                        this.player2.setIndex(primary);
                        // true is passed for quick match; "live" passes false to list sessions for
                        // the player to choose from.
                        searchForGame(true);
                    }
                    else { this.allMessageArray[9].active = true; }
                }
                else if (input == "howTo") { this.activeMenuArray.SetValue(this.instructions, getActiveMenu(true)); }
                else if (input == "Settings") { this.activeMenuArray.SetValue(this.settings, getActiveMenu(true)); }
                else if (input == "about") { this.activeMenuArray.SetValue(this.about, getActiveMenu(true)); }
                else if (input == "H&O") { this.activeMenuArray.SetValue(this.options, getActiveMenu(true)); }
                else if (input == "pOptions")
                {
                    if (Guide.IsTrialMode == false) { this.activeMenuArray.SetValue(this.pOptions, getActiveMenu(true)); }
                    else { this.allMessageArray[9].active = true; }
                }
                else if (input == "credits") { this.activeMenuArray.SetValue(this.credits, getActiveMenu(true)); }

                else if (input == "resume")
                {
                    // gameOn and paused are set whatever the top menu is, but the menu is removed
                    // and music resumed only when the top menu is titled "PAUSED".
                    this.gameOn = true;
                    this.paused = false;
                    for (int i = 0; i < this.activeMenuArray.Length; i++)
                    {
                        if (this.activeMenuArray[i + 1] == null)
                        {

                            if (this.activeMenuArray[i].Title == "PAUSED")
                            {
                                this.activeMenuArray.SetValue(null, i);
                                //halt our for loop
                                i = this.activeMenuArray.Length;

                                backgroundMusic("resume");
                            }
                        }
                    }
                }

                else if (input == "tut") { this.activeMenuArray.SetValue(this.tutMenu01, getActiveMenu(true)); }
                else if (input == "tut02") { this.activeMenuArray.SetValue(this.tutMenu02, getActiveMenu(true)); }
                else if (input == "tut03") { this.activeMenuArray.SetValue(this.tutMenu03, getActiveMenu(true)); }
                else if (input == "tut04") { this.activeMenuArray.SetValue(this.tutMenu04, getActiveMenu(true)); }
                else if (input == "tut05") { this.activeMenuArray.SetValue(this.tutMenu05, getActiveMenu(true)); }

                else if (input == "plyMenu")
                {
                    // Returns to play by clearing the top slot and the four beneath it, so five
                    // menus are popped at once.
                    for (int i = 0; i < this.activeMenuArray.Length; i++)
                    {
                        if (this.activeMenuArray[i + 1] == null)
                        {
                            this.activeMenuArray.SetValue(null, i);
                            this.activeMenuArray.SetValue(null, i - 1);
                            this.activeMenuArray.SetValue(null, i - 2);
                            this.activeMenuArray.SetValue(null, i - 3);
                            this.activeMenuArray.SetValue(null, i - 4);
                            //halt our for loop
                            i = this.activeMenuArray.Length;
                        }
                    }
                }

                else if (input == "quitG")
                {
                    if (networkSession != null)
                    {
                        // Inside a network session a different quit message (1) is shown than in
                        // local play (4).
                        this.allMessageArray[1].active = true;
                    }
                    else { this.allMessageArray[4].active = true; }
                    
                }

                else if (input == "Son/off")
                {
                    if (soundOn == true) { soundOn = false; }
                    else { soundOn = true; }
                }

                else if (input == "Mon/off")
                {
                    // Music is stopped before the flag is cleared and the flag is set before music
                    // restarts, so backgroundMusic always runs while musicOn still reads true.
                    if (musicOn == true)
                    {
                        backgroundMusic("MenuOff");
                        musicOn = false;
                    }
                    else
                    {
                        musicOn = true;
                        backgroundMusic("MenuOn");
                    }
                }
            }
            else if (button == "X")
            {
                
                // Every bubble is switched on except entries named "none", which stay off.
                if (input == "bubAllOn")
                {
                    //turn them all on...
                    for (int i = 0; i < this.bubbleOnOff.Length; i++)
                    {
                        if (bubbleNames[i] != "none")
                        {
                            this.bubbleOnOff[i] = true; 
                        }
                    }
                }
                else if (input == "enviReset")
                {
                    //initialize env settings
                    this.lowGrav = false;
                    // The reset restores the defaults: normal gravity, ropes on and the toxic
                    // marsh.
                    this.noRopes = false;
                    this.noMarsh = false;
                    this.flamingMarsh = false;

                }
                else if (input == "refresh")
                {
                    // Clears the slot that getActiveMenu(false) returns, then searches again to
                    // rebuild the session list.
                    activeMenuArray.SetValue(null, getActiveMenu(false));
                    this.searchForGame(false);
                }
                else if (input == "buy")
                {
                    // Re-enters this method as an "A" press on "Buy", so the trial check and
                    // marketplace choice there apply.
                    menuInput("Buy", "A", plyr);
                    
                }
                // Changes only this call's copy of the parameter.
                input = string.Empty;
            }
            else if (button == "Y")
            {
                
                // Mirrors bubAllOn: all bubbles except "none" entries are switched off.
                if (input == "bubAllOff")
                {
                    //turn them all off (remove different sep bubble types, just all or none)
                    for (int i = 0; i < this.bubbleOnOff.Length; i++)
                    {
                        if (bubbleNames[i] != "none")
                        {
                            this.bubbleOnOff[i] = false;
                        }
                    }
                }
                if (input == "enviRandom")
                {
                    //initialize env settings at random
                    int rndP = rnd.Next(1, 3);
                    if (rndP == 1) { this.lowGrav = false; }
                    else { this.lowGrav = true; }

                    rndP = rnd.Next(1, 3);
                    if (rndP == 1) { this.noRopes = false; }
                    else { this.noRopes = true; }

                    // rnd.Next(1, 4) returns 1, 2 or 3, giving each marsh state a one-in-three
                    // chance, and each branch sets both flags so no earlier value carries over.
                    rndP = rnd.Next(1, 4);
                    //three states: toxic marsh, flaming marsh, no marsh
                    if (rndP == 1) { this.noMarsh = false; this.flamingMarsh = false; }
                    else if (rndP == 2) { this.noMarsh = true; this.flamingMarsh = false; }
                    else if (rndP == 3) { this.noMarsh = false; this.flamingMarsh = true; }

                }
                else if (input == "createLive") { CreateSession(); }
                
            }
        }
    }
}
