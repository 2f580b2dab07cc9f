/*
 * Draws the top menu of activeMenuArray and the two start-up splash screens, and runs the online
 * two-player session: finding, joining or creating it, tearing it down on events, and decoding
 * incoming packets. DrawMenus rewrites item label suffixes from game flags every frame before
 * drawing. DrawSplash counts frames in timedMenuTime to move from splash01 to splash02 and then to
 * built menus. searchForGame pushes an Open Games menu into the first empty activeMenuArray slot,
 * and sessions from JoinSession or CreateSession get their handlers from HookSessionEvents.
 * serverReadInput applies the remote gamer's records to player2, and clientReadInput applies the
 * host's records to player1.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;


namespace mduel
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Finds the menu to draw by scanning for the first slot c whose next slot is null. With
        /// menus filled from slot 0 upward, that is the most recently opened menu, and the menus
        /// under it are not drawn. Before drawing, it rewrites the title2 suffixes from the current
        /// flags, so the labels follow settings that were changed by input code. Setting c to the
        /// array length after drawing stops the scan, so at most one menu is drawn per frame.
        /// </summary>
        private void DrawMenus()  // draw the menu background and items based on what spot in menus[] is not null
        {
            // The menu, overlays, prompts and selector below all go through this one Begin/End
            // batch, so each later draw appears over the earlier ones.
            this.spriteBatch.Begin();
            for (int c = 0; c < this.activeMenuArray.Length; ++c)
            {
                // The entry at c counts as the top menu when the slot after it is empty. Slot c
                // itself is read without a null check, so a menu is expected to be there.
                if (this.activeMenuArray[c + 1] == null)
                {
                    // Settings gets no title2 rewriting, because its two values are drawn as
                    // sliders further down instead of as text.
                    if (this.activeMenuArray[c].Title != "Settings")
                    {
                        if (this.activeMenuArray[c].Title == "Bubble Selector")
                        {
                            // Each item's id indexes bubbleOnOff, so its On or Off suffix tracks
                            // the toggle for that bubble type. Empty item slots are skipped.
                            for (int d = 0; d < this.activeMenuArray[c].menuItems.Length; ++d)
                            {
                                if (this.activeMenuArray[c].menuItems[d] != null)
                                {
                                    // The suffix is rewritten on every frame, so a toggle made
                                    // elsewhere shows up on the next draw.
                                    if (this.bubbleOnOff[this.activeMenuArray[c].menuItems[d].id])
                                    {
                                        this.activeMenuArray[c].menuItems[d].title2 = " - On";
                                    }
                                    else
                                    {
                                        this.activeMenuArray[c].menuItems[d].title2 = " - Off";
                                    }
                                }
                            }
                        }
                        else if (this.activeMenuArray[c].Title == "Bubble List" && Guide.IsTrialMode)
                        {
                            // This runs only in trial mode: bubbles that are switched off get an
                            // asterisk. Items whose bubble is on keep whatever title2 they already
                            // had, and outside trial mode this menu's suffixes are not touched
                            // here.
                            for (int e = 0; e < this.activeMenuArray[c].menuItems.Length; ++e)
                            {
                                if (this.activeMenuArray[c].menuItems[e] != null && !this.bubbleOnOff[this.activeMenuArray[c].menuItems[e].id])
                                {
                                    this.activeMenuArray[c].menuItems[e].title2 = " *";
                                }
                            }
                        }
                        else if (this.activeMenuArray[c].Title == "Environment Modifiers")
                        {
                            // Items are matched by their exact title text, so any item whose title
                            // differs from Gravity, Ropes and Marshmallow gets no suffix from this
                            // loop.
                            for (int f = 0; f < this.activeMenuArray[c].menuItems.Length; ++f)
                            {
                                if (this.activeMenuArray[c].menuItems[f] != null)
                                {
                                    if (this.activeMenuArray[c].menuItems[f].title == "Gravity")
                                    {
                                        // lowGrav true reads Low and false reads Normal.
                                        if (this.lowGrav)
                                        {
                                            this.activeMenuArray[c].menuItems[f].title2 = " - Low";
                                        }
                                        else
                                        {
                                            this.activeMenuArray[c].menuItems[f].title2 = " - Normal";
                                        }
                                    }
                                    else if (this.activeMenuArray[c].menuItems[f].title == "Ropes")
                                    {
                                        // The flag is negative: noRopes true is shown as Off.
                                        if (this.noRopes)
                                        {
                                            this.activeMenuArray[c].menuItems[f].title2 = " - Off";
                                        }
                                        else
                                        {
                                            this.activeMenuArray[c].menuItems[f].title2 = " - On";
                                        }
                                    }
                                    else if (this.activeMenuArray[c].menuItems[f].title == "Marshmallow")
                                    {
                                        // noMarsh is checked first, so with both noMarsh and
                                        // flamingMarsh set the label reads Off. Flaming appears
                                        // only while the marshmallow is enabled.
                                        if (this.noMarsh)
                                        {
                                            this.activeMenuArray[c].menuItems[f].title2 = " - Off";
                                        }
                                        else if (this.flamingMarsh)
                                        {
                                            this.activeMenuArray[c].menuItems[f].title2 = " - Flaming";
                                        }
                                        else
                                        {
                                            this.activeMenuArray[c].menuItems[f].title2 = " - Normal";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // While easter01 is active, it replaces the menu body. The player previews and
                    // the selector are also hidden in that case, but title-specific overlays such
                    // as the splash image, the sliders and the bubble icons are still drawn.
                    if (!this.easter01.active)
                    {
                        // The menu draws its own frame and items with the shared font inside the
                        // batch already begun.
                        this.activeMenuArray[c].Draw(this.spriteBatch, this.font);
                    }
                    else
                    {

                        this.easter01.Draw(this.spriteBatch);

                    }
                    if (this.activeMenuArray[c].Title == "Marshmallow Duel")
                    {
                        // Scale is used as the image size in pixels, because the position
                        // subtracts it from bottomRight. The image is anchored 10 pixels inside
                        // the menu's bottom-right corner; for bottomRight (1100, 650) it starts at
                        // (1100 − 96 − 10, 650 − 84 − 10) = (994, 556).
                        this.splash01.Scale = new Vector2(96.0f, 84.0f);
                        this.splash01.Pos = new Vector2(this.activeMenuArray[c].bottomRight.X - this.splash01.Scale.X - 10.0f, this.activeMenuArray[c].bottomRight.Y - this.splash01.Scale.Y - 10.0f);
                        this.splash01.Draw(this.spriteBatch);
                    }
                    else if (this.activeMenuArray[c].Title == "Settings")
                    {
                       // Sound slider track: a 210 by 3 bar stretched from the blanks texture,
                       // starting 50 pixels right of the end of the first item's title text and 10
                       // pixels below that item's top.
                       this.spriteBatch.Draw(this.blanks, new Rectangle((int)this.activeMenuArray[c].menuItems[0].pos.X + (int)this.font.MeasureString(this.activeMenuArray[c].menuItems[0].title).X + 50, (int)this.activeMenuArray[c].menuItems[0].pos.Y + 10, 210, 3), Color.LimeGreen);
                       // The 10-pixel-wide knob sits soundVol × 200 pixels along the track. A
                       // volume between 0 and 1 therefore keeps the knob inside the 210-pixel
                       // track, with its right edge at most 200 + 10; soundVol 0.5 puts it 100
                       // pixels in. Its height is the measured height of the title text.
                       this.spriteBatch.Draw(this.blanks, new Rectangle((int)(this.activeMenuArray[c].menuItems[0].pos.X + this.font.MeasureString(this.activeMenuArray[c].menuItems[0].title).X + 50f) + (int)(this.soundVol * 200.0), (int)this.activeMenuArray[c].menuItems[0].pos.Y, 10, (int)this.font.MeasureString(this.activeMenuArray[c].menuItems[0].title).Y), Color.LimeGreen);
                       // Music slider track, laid out the same way against the second item's
                       // title.
                       this.spriteBatch.Draw(this.blanks, new Rectangle((int)this.activeMenuArray[c].menuItems[1].pos.X + (int)this.font.MeasureString(this.activeMenuArray[c].menuItems[1].title).X + 50, (int)this.activeMenuArray[c].menuItems[1].pos.Y + 10, 210, 3), Color.LimeGreen);
                        // The music knob's offset comes from musicVol × 200. Its height is
                        // measured from the first item's title.
                        this.spriteBatch.Draw(this.blanks, new Rectangle((int)(this.activeMenuArray[c].menuItems[1].pos.X + this.font.MeasureString(this.activeMenuArray[c].menuItems[1].title).X + 50f) + (int)(this.musicVol * 200.0), (int)this.activeMenuArray[c].menuItems[1].pos.Y, 10, (int)this.font.MeasureString(this.activeMenuArray[c].menuItems[0].title).Y), Color.LimeGreen);
                    }
                    else if (this.activeMenuArray[c].Title == "Bubble List")
                    {
                        // menuBubbles is indexed by the same slot number as menuItems, so the
                        // bubble icon in slot d is drawn beside item d, and empty item slots draw
                        // no icon.
                        for (int d = 0; d < this.activeMenuArray[c].menuItems.Length; ++d)
                        {
                            if (this.activeMenuArray[c].menuItems[d] != null)
                            {
                                this.menuBubbles[d].Pos = this.activeMenuArray[c].menuItems[d].pos;
                                // The offsets of 20 pixels past the title text and 5 pixels down
                                // are applied to a fresh copy of the item position each frame, so
                                // they never accumulate from frame to frame.
                                this.menuBubbles[d].Pos.X = this.menuBubbles[d].Pos.X + (this.font.MeasureString(this.activeMenuArray[c].menuItems[d].title).X + 20.0f);
                                this.menuBubbles[d].Pos.Y = this.menuBubbles[d].Pos.Y + 5.0f;
                                this.menuBubbles[d].Draw(this.spriteBatch);
                            }
                        }
                    }
                    else if (this.activeMenuArray[c].Title == "Player Options" && !this.easter01.active)
                    {
                            // Each label sits 55 pixels left of and 50 pixels above its preview's
                            // Pos, so the labels move with the previews.
                            this.spriteBatch.DrawString(this.font, "Player1", new Vector2(this.fp1.Pos.X - 55.0f, this.fp1.Pos.Y - 50.0f), Color.LimeGreen);
                            this.spriteBatch.DrawString(this.font, "Player2", new Vector2(this.fp2.Pos.X - 55.0f, this.fp2.Pos.Y - 50.0f), Color.LimeGreen);
                            this.fp1.Draw(this.spriteBatch);
                            this.fp2.Draw(this.spriteBatch);
                            // The LIVE Player label is shifted 85 pixels left instead of 55, with
                            // the same 50-pixel lift.
                            this.spriteBatch.DrawString(this.font, "LIVE Player", new Vector2(this.fp3.Pos.X - 85.0f, this.fp3.Pos.Y - 50.0f), Color.LimeGreen);
                            this.fp3.Draw(this.spriteBatch);
                    }
                    else if (this.activeMenuArray[c].Title == "PAUSED")
                    {
                        // The red notice is drawn only while a network session exists. It goes 10
                        // pixels in from the menu's left edge and 60 pixels above its bottom.
                        if (this.networkSession != null)
                        {
                            this.spriteBatch.DrawString(this.font, "THE GAME IS STILL ACTIVE", new Vector2(this.activeMenuArray[c].topLeft.X + 10.0f, this.activeMenuArray[c].bottomRight.Y - 60.0f), Color.Red);
                        }
                    }
                    
                    // Until a second controller has been found, a join prompt is shown on the
                    // three listed menus only. It is centred horizontally, 30 pixels below the
                    // menu top.
                    if (!this.secondaryFound)
                    {
                        // Centring subtracts half the measured text width from half the screen
                        // width. With screenW 1280 and text 400 pixels wide, x = 640 − 200 = 440.
                        // pos is computed even when the title doesn't match.
                        Vector2 pos = new Vector2(this.screenW / 2 - this.font.MeasureString("Player 2 Press A to Join!").X / 2f, this.activeMenuArray[c].topLeft.Y + 30.0f);
                        if (this.activeMenuArray[c].Title == "Local Game" || this.activeMenuArray[c].Title == "Bubble Selector" || this.activeMenuArray[c].Title == "Environment Modifiers")
                        {
                           this.spriteBatch.DrawString(this.font, "Player 2 Press A to Join!", pos, Color.LimeGreen);
                        }
                    }
                    // The controller screen is drawn after the menu, so it covers it. Its Y is
                    // reset every frame to 125 pixels above the vertical middle of the screen, and
                    // its X is left as it was.
                    if (controllerScreen.active)
                    {
                        controllerScreen.Pos.Y = screenH / 2 - 125;
                        controllerScreen.Draw(spriteBatch);
                    }
                    // The selector is hidden when the menu has selection turned off, when the
                    // current item's title is empty, or while easter01 is shown. Indexing by
                    // current expects a non-null item at that slot.
                    if (this.activeMenuArray[c].selector && this.activeMenuArray[c].menuItems[this.activeMenuArray[c].current].title != "" && !this.easter01.active)
                    {
                        // The selector graphic is shared by all menus, so it is moved to this
                        // menu's selPos before every draw.
                        this.select.Pos = this.activeMenuArray[c].selPos;
                        this.select.Draw(this.spriteBatch);
                    }
                    // Ends the scan once the top menu has been drawn.
                    c = this.activeMenuArray.Length;
                }
            }
            this.spriteBatch.End();
        }
        /// <summary>
        /// Advances the start-up sequence by one frame per call. splash01 shows while the counter
        /// runs up to 150. splash02 then shows with a prompt, and once the counter is at 150 or
        /// more while splash02 is active, the menus are built and startScreenRun is set.
        /// </summary>
        private void DrawSplash()
        {
            this.spriteBatch.Begin();
            // Frames are counted in timedMenuTime. On a call where the count is already 150 or
            // more, nothing is drawn: the else branch switches screens and sets the counter back
            // to 0.
            if (this.timedMenuTime < 150)
            {
                ++this.timedMenuTime;
                if (this.splash01.active)
                {
                    // Starting from 0, splash01 is drawn on 150 calls, for the values 0 to 149,
                    // before the switch.
                    this.splash01.Draw(this.spriteBatch);
                }
                else if (this.splash02.active)
                {
                    // splash02 is drawn without moving the counter forward.
                    this.splash02.Draw(this.spriteBatch);
                    // This cancels the increment above, so the counter stands still while splash02
                    // shows. Leaving this screen needs other code to set timedMenuTime to 150 or
                    // more.
                    --this.timedMenuTime;
                    // The prompt is centred horizontally at three quarters of the screen height.
                    // screenH / 4 * 3 divides first, so 720 gives 180 × 3 = 540.
                    this.spriteBatch.DrawString(this.font, "Press A to start", new Vector2(this.screenW / 2 - this.font.MeasureString("Press A to start").X / 2f, this.screenH / 4 * 3), Color.Purple);
                }
            }
            else
            {
                // The reset gives the next stage a fresh count from 0.
                this.timedMenuTime = 0;
                if (this.splash01.active)
                {
                    // Only the flags change on this call; splash02 is first drawn on the next one.
                    this.splash01.active = false;
                    this.splash02.active = true;
                }
                else if (this.splash02.active)
                {
                    // The rec texture is loaded from content and handed to makeMenus. This happens
                    // once, when splash02 ends, and the menus exist before startScreenRun is set
                    // to true.
                    Texture2D blanks = this.Content.Load<Texture2D>("rec");
                    this.makeMenus(blanks);
                    this.splash02.active = false;
                    this.startScreenRun = true;
                }
            }
            this.spriteBatch.End();
        }
        /// <summary>
        /// Looks up open PlayerMatch sessions. With quick false, it builds an Open Games list and
        /// puts it in the first empty activeMenuArray slot, so DrawMenus shows it as the top menu.
        /// With quick true, it joins one of the found sessions directly. An exception from either
        /// path is stored in errorMessage and is not rethrown.
        /// </summary>
        private void searchForGame(bool quick)  //open a game to connect to, sets up the activeGats menu with any open games
        {
            // Any current session is disposed before searching, but networkSession is not set to
            // null here.
            if ((networkSession != null))
            {
                networkSession.Dispose();
            }

            if (!quick)
            {
                try
                {
                    // Searches for PlayerMatch sessions for one local gamer with no property
                    // filter. The using block disposes the result collection, so the session
                    // entries are read only inside it.
                    using (AvailableNetworkSessionCollection sessions = NetworkSession.Find(NetworkSessionType.PlayerMatch, 1, null))
                    {
                        int count = sessions.Count;
                        activeGames = null;
                        // The list spans one twelfth to eleven twelfths of the screen width and
                        // one sixteenth to fifteen sixteenths of its height. At 1200 by 720 that
                        // is (100, 45) to (1100, 675).
                        activeGames = new menu("Open Games", new Vector2(this.screenW / 12, this.screenH / 16), new Vector2(this.screenW / 12 * 11, this.screenH / 16 * 15), "gameType", count, blanks);
                        // Button hints and actions: A joins, B goes back, X is bound to refresh
                        // and Y to createLive.
                        this.activeGames.setAtext("A:Join Game");
                        this.activeGames.setBtext("B:Back");
                        this.activeGames.setXtext("X:Refresh");
                        this.activeGames.setX("refresh");
                        this.activeGames.setYtext("Y:Create Game");
                        this.activeGames.setY("createLive");
                        // The new menu goes into the first empty slot, which makes it the top menu
                        // for DrawMenus. If no slot is empty, the list is built but never placed.
                        for (int e = 0; e < this.activeMenuArray.Length; ++e)
                        {
                            if (this.activeMenuArray[e] == null)
                            {
                                this.activeMenuArray.SetValue(this.activeGames, e);
                                // Every item slot is cleared before entries are added, so only the
                                // sessions found by this search are listed.
                                for (int f = 0; f < this.activeMenuArray[e].menuItems.Length; ++f)
                                {
                                    this.activeMenuArray[e].menuItems.SetValue(null, f);
                                }
                                this.activeMenuArray[e].count = 1;
                                if (count != 0)
                                {
                                    this.activeMenuArray[e].selector = true;
                                    // One entry per found session, in the order the search
                                    // returned them.
                                    for (int g = 0; g < count; ++g)
                                    {
                                        // Each entry is labelled with the host's gamertag and
                                        // carries the action liveGame and g, its position in this
                                        // search result.
                                        this.activeMenuArray[e].addMenuObject(sessions[g].HostGamertag + "'s game", "liveGame", g);
                                    }
                                    // The first entry starts selected, so the selector has a
                                    // target.
                                    this.activeMenuArray[e].menuItems[0].selected = true;
                                }
                                else
                                {
                                    // With no sessions found, message 7 is shown and the selector
                                    // is turned off, which also keeps DrawMenus from drawing the
                                    // selector.
                                    this.allMessageArray[7].active = true;
                                    this.activeMenuArray[e].selector = false;
                                }
                                // Stops after filling one slot.
                                e = this.activeMenuArray.Length;
                            }
                        }
                    }
                }
                catch (Exception E)
                {
                    // The exception text is kept in errorMessage, and the method returns normally.
                    this.errorMessage = E.Message;
                }
            }
            else
            {
                try
                {
                    using (AvailableNetworkSessionCollection sessions = NetworkSession.Find(NetworkSessionType.PlayerMatch, 1, null))
                    {
                        int count = sessions.Count;
                        // A quick match picks the middle session: with 5 found, count / 2 = 2, the
                        // third; with 1 found, index 0. JoinSession runs its own search, so the
                        // index is applied to that newer list.
                        if (count != 0)
                        {
                            this.JoinSession(count / 2);
                        }
                        else
                        {
                            // With no open sessions, message 31 is shown and nothing is joined.
                            this.allMessageArray[31].active = true;
                        }
                    }
                }
                catch (Exception E)
                {
                    this.errorMessage = E.Message;
                }
            }
        }
        /// <summary>
        /// Searches again and joins the session at the given index in that newer result, then hooks
        /// the session events. If the new search finds nothing, message 30 is shown. An exception
        /// from the search, the indexing or the join goes to errorMessage, and networkSession keeps
        /// its previous value.
        /// </summary>
        private void JoinSession(int session)     //Joins the selected open sessio
        {
            try
            {
                using (AvailableNetworkSessionCollection sessions = NetworkSession.Find(NetworkSessionType.PlayerMatch, 1, null))
                {
                    int count = sessions.Count;
                    // count is only compared with 0 here.
                    if (count != 0)
                    {
                        // The events are hooked only after networkSession holds the joined
                        // session, because HookSessionEvents subscribes through that field.
                        this.networkSession = NetworkSession.Join(sessions[session]);
                        this.HookSessionEvents();
                    }
                    else
                    {
                        this.allMessageArray[30].active = true;
                    }
                }
            }
            catch (Exception E)
            {
                this.errorMessage = E.Message;
            }
        }
        /// <summary>
        /// Hosts a new match. It first restores the default environment, which reads as normal
        /// gravity, ropes on and normal marshmallow in the modifier menu, and enables every bubble
        /// type except entries named none. It then creates a PlayerMatch session for one local
        /// gamer and at most two gamers in total.
        /// </summary>
        private void CreateSession()       //Creates a session to start a game
        {
            flamingMarsh = false;
            lowGrav = false;
            noMarsh = false;
            noRopes = false;
            // bubbleOnOff is indexed in parallel with bubbleNames, so each slot's flag follows its
            // name; slots named none are forced off.
            for (int i = 0; i < this.bubbleNames.Length; i++)
            {
                if (this.bubbleNames[i] != "none")
                {
                    this.bubbleOnOff.SetValue(true, i);
                }
                else
                {
                    this.bubbleOnOff.SetValue(false, i);
                }
            }
            try
            {
                // If Create throws, networkSession is not assigned, HookSessionEvents is skipped
                // and the message goes to errorMessage.
                this.networkSession = NetworkSession.Create(NetworkSessionType.PlayerMatch, 1, 2);
                this.HookSessionEvents();
            }
            catch (Exception E)
            {
                this.errorMessage = E.Message;
            }
        }
        /// <summary>
        /// Subscribes the three handlers on whatever networkSession currently holds, so it has to
        /// run after that field is set. JoinSession and CreateSession both call it right after
        /// assigning the session.
        /// </summary>
        private void HookSessionEvents()   //Starts the listener to catch incoming connections
        {
            this.networkSession.GamerJoined += new EventHandler<GamerJoinedEventArgs>(this.GamerJoinedEventHandler);
            this.networkSession.GamerLeft += new EventHandler<GamerLeftEventArgs>(this.GamerLeftEventHandler);
            this.networkSession.SessionEnded += new EventHandler<NetworkSessionEndedEventArgs>(this.SessionEndedEventHandler);
        }
        /// <summary>
        /// A gamer joining sets off no action here.
        /// </summary>
        private void GamerJoinedEventHandler(object sender, GamerJoinedEventArgs e)     //used when a gamer has joined
        {
        }
        /// <summary>
        /// When a gamer leaves, the match stops and pauses, message 2 replaces message 1, both
        /// round counters reset and the session is disposed. Content is then reset, and a new Open
        /// Games list is searched for and shown.
        /// </summary>
        private void GamerLeftEventHandler(object sender, GamerLeftEventArgs e)     //used when a game is left
        {
            this.gameOn = false;
            this.paused = true;
            this.allMessageArray[2].active = true;
            this.allMessageArray[1].active = false;
            this.ply1Rounds = 0;
            this.ply2Rounds = 0;
            // networkSession is set to null before searchForGame runs, so that method's own
            // dispose check skips the session already disposed here.
            if (this.networkSession != null)
            {
                this.networkSession.Dispose();
                this.networkSession = null;
            }
            // Content is reset before the search, so the level is cleared while the Open Games
            // list is shown.
            this.resetContent();
            this.searchForGame(false);
        }
        /// <summary>
        /// Tears the match down much like GamerLeftEventHandler, but keeps the end reason and does
        /// not start a new search.
        /// </summary>
        private void SessionEndedEventHandler(object sender, NetworkSessionEndedEventArgs e)    //used when a session is ended
        {
            // The end reason enum is kept as text in errorMessage.
            this.errorMessage = e.EndReason.ToString();
            // This is checked before gameOn is cleared below, so message 2 appears only if a match
            // was running when the session ended.
            if (this.gameOn)
            {
                this.allMessageArray[2].active = true;
            }
            this.allMessageArray[1].active = false;
            this.gameOn = false;
            this.paused = true;
            this.resetContent();
            if (this.networkSession != null)
            {
                this.networkSession.Dispose();
                this.networkSession = null;
            }
        }
        /// <summary>
        /// Returns the gamertag of the signed-in gamer at the given controller index, or null when
        /// no gamer is signed in there.
        /// </summary>
        private string GetGamerTag(PlayerIndex player)      //gets gamer tag of signed in gamers
        {
            foreach (SignedInGamer current in Gamer.SignedInGamers)
            {
                if (current.PlayerIndex == player)
                {
                    return current.Gamertag;
                }
            }
            return null;
        }
        /// <summary>
        /// Drains every pending packet for the local gamer and applies the other gamer's data to
        /// player2 and to shared match state. Each ReceiveData call refills packetReader, and one
        /// record is read from it: an int type code followed by fields read in exactly the order
        /// and types the sender wrote them, since no lengths are sent. Unlike clientReadInput, this
        /// does not loop over several records in one buffer.
        /// </summary>
        private void serverReadInput(LocalNetworkGamer gamer)    //sever reads inbound info from the connected client
        {
            while (gamer.IsDataAvailable)
            {
                gamer.ReceiveData(this.packetReader, out var sender);
                // Packets from local gamers are skipped, so this machine never applies its own
                // data to player2.
                if (!sender.IsLocal)
                {
                    int packetType = this.packetReader.ReadInt32();
                    // Type 7 carries the remote player's movement: position, velocity, a state
                    // code and an animation frame, in that order.
                    if (packetType == 7)
                    {
                        this.player2.Pos = this.packetReader.ReadVector2();
                        this.player2.Vel = this.packetReader.ReadVector2();
                        // packetType is reused to hold the state code. Codes 1 to 15 map to state
                        // names, and any other code leaves player2.state as it was.
                        packetType = this.packetReader.ReadInt32();
                        if (packetType == 1)
                        {
                            this.player2.state = "standing";
                        }
                        else if (packetType == 2)
                        {
                            this.player2.state = "falling";
                        }
                        else if (packetType == 3)
                        {
                            this.player2.state = "onRope";
                        }
                        else if (packetType == 4)
                        {
                            this.player2.state = "ropeBottom";
                        }
                        else if (packetType == 5)
                        {
                            this.player2.state = "ropeTop";
                        }
                        else if (packetType == 6)
                        {
                            this.player2.state = "sJump";
                        }
                        else if (packetType == 7)
                        {
                            this.player2.state = "bump";
                        }
                        else if (packetType == 8)
                        {
                            this.player2.state = "gunFire";
                        }
                        else if (packetType == 9)
                        {
                            this.player2.state = "duckRoll";
                        }
                        else if (packetType == 10)
                        {
                            this.player2.state = "jump";
                        }
                        else if (packetType == 11)
                        {
                            this.player2.state = "dying";
                        }
                        else if (packetType == 12)
                        {
                            this.player2.state = "duck";
                        }
                        else if (packetType == 13)
                        {
                            this.player2.state = "rope";
                        }
                        else if (packetType == 14)
                        {
                            this.player2.state = "death";
                        }
                        else if (packetType == 15)
                        {
                            this.player2.state = "dead";
                        }
                        // The frame is read after the state code whatever that code was.
                        this.player2.currentFrame = this.packetReader.ReadInt32();
                    }
                    else if (packetType == 8)
                    {
                        // Type 8 carries a firing flag, the facing text and then a power code
                        // mapped through ePowNames. An unrecognised code leaves player2.power as
                        // it was.
                        this.player2.firing = this.packetReader.ReadBoolean();
                        this.player2.facing = this.packetReader.ReadString();
                        packetType = this.packetReader.ReadInt32();
                        if (packetType == (int)ePowNames.gun)
                        {
                            this.player2.power = "gun";
                        }
                        else if (packetType == (int)ePowNames.lightning)
                        {
                            this.player2.power = "lightning";
                        }
                        else if (packetType == (int)ePowNames.grenade)
                        {
                            this.player2.power = "grenade";
                        }
                        else if (packetType == (int)ePowNames.pMine)
                        {
                            this.player2.power = "pMine";
                        }
                        else if (packetType == (int)ePowNames.sPuck)
                        {
                            this.player2.power = "sPuck";
                        }
                        else if (packetType == (int)ePowNames.aStrike)
                        {
                            this.player2.power = "aStrike";
                        }
                        else if (packetType == (int)ePowNames.tnt)
                        {
                            this.player2.power = "tnt";
                        }
                        else if (packetType == (int)ePowNames.parachute)
                        {
                            this.player2.power = "parachute";
                        }
                        else if (packetType == (int)ePowNames.pShield)
                        {
                            this.player2.power = "pShield";
                        }
                        else if (packetType == (int)ePowNames.transport)
                        {
                            this.player2.power = "transport";
                        }
                        else if (packetType == (int)ePowNames.invisible)
                        {
                            this.player2.power = "invisible";
                        }
                        else if (packetType == (int)ePowNames.abilitykill)
                        {
                            this.player2.power = "abilitykill";
                        }
                        else if (packetType == (int)ePowNames.jumpboots)
                        {
                            this.player2.power = "jumpboots";
                        }
                        else if (packetType == (int)ePowNames.platkill)
                        {
                            this.player2.power = "platkill";
                        }
                        else if (packetType == (int)ePowNames.nuke)
                        {
                            this.player2.power = "nuke";
                        }
                        else if (packetType == (int)ePowNames.skull)
                        {
                            this.player2.power = "skull";
                        }
                        else if (packetType == (int)ePowNames.freeze)
                        {
                            this.player2.power = "freeze";
                        }
                        else if (packetType == (int)ePowNames.swap)
                        {
                            this.player2.power = "swap";
                        }
                    }
                    else if (packetType == 4)
                    {
                        // Type 4 stores both scores and then calls timedScreen(2).
                        this.plyr1Score = this.packetReader.ReadInt32();
                        this.plyr2Score = this.packetReader.ReadInt32();
                        this.timedScreen(2);
                    }
                    else if (packetType == 5)
                    {
                        // Type 5 has the same two scores and calls timedScreen(3). It also clears
                        // firstPacket, which type 4 does not.
                        this.plyr1Score = this.packetReader.ReadInt32();
                        this.plyr2Score = this.packetReader.ReadInt32();
                        this.timedScreen(3);
                        this.firstPacket = false;
                    }
                    else if (packetType == 6)
                    {
                        // Type 6 ends the online match. The game stops, message 8 shows, the
                        // rounds reset, the session is disposed and set to null, the music is
                        // stopped and MenuOn started, and content is reset. Unlike the client's
                        // type 6, no new search starts.
                        this.gameOn = false;
                        this.allMessageArray[8].active = true;
                        this.ply1Rounds = 0;
                        this.ply2Rounds = 0;
                        this.networkSession.Dispose();
                        this.networkSession = null;
                        this.backgroundMusic("stop");
                        this.backgroundMusic("MenuOn");
                        this.resetContent();
                    }
                    else if (packetType == 10)
                    {
                        // Type 10 passes one int to victory.
                        this.victory(this.packetReader.ReadInt32());
                    }
                    else if (packetType == (int)PacketTypes.PowerUpPickUp)
                    {
                        // PowerUpPickUp maps the code through ePowNames like type 8, but here an
                        // unknown code sets power to none.
                        switch (this.packetReader.ReadInt32())
                        {
                            case (int)ePowNames.gun:
                                {
                                    this.player2.power = "gun";
                                    break;
                                }
                            case (int)ePowNames.lightning:
                                {
                                    this.player2.power = "lightning";
                                    break;
                                }
                            case (int)ePowNames.grenade:
                                {
                                    this.player2.power = "grenade";
                                    break;
                                }
                            case (int)ePowNames.pMine:
                                {
                                    this.player2.power = "pMine";
                                    break;
                                }
                            case (int)ePowNames.sPuck:
                                {
                                    this.player2.power = "sPuck";
                                    break;
                                }
                            case (int)ePowNames.aStrike:
                                {
                                    this.player2.power = "aStrike";
                                    break;
                                }
                            case (int)ePowNames.tnt:
                                {
                                    this.player2.power = "tnt";
                                    break;
                                }
                            case (int)ePowNames.parachute:
                                {
                                    this.player2.power = "parachute";
                                    break;
                                }
                            case (int)ePowNames.pShield:
                                {
                                    this.player2.power = "pShield";
                                    break;
                                }
                            case (int)ePowNames.transport:
                                {
                                    this.player2.power = "transport";
                                    break;
                                }
                            case (int)ePowNames.invisible:
                                {
                                    this.player2.power = "invisible";
                                    break;
                                }
                            case (int)ePowNames.abilitykill:
                                {
                                    this.player2.power = "abilitykill";
                                    break;
                                }
                            case (int)ePowNames.jumpboots:
                                {
                                    this.player2.power = "jumpboots";
                                    break;
                                }
                            case (int)ePowNames.platkill:
                                {
                                    this.player2.power = "platkill";
                                    break;
                                }
                            case (int)ePowNames.nuke:
                                {
                                    this.player2.power = "nuke";
                                    break;
                                }
                            case (int)ePowNames.skull:
                                {
                                    this.player2.power = "skull";
                                    break;
                                }
                            case (int)ePowNames.freeze:
                                {
                                    this.player2.power = "freeze";
                                    break;
                                }
                            case (int)ePowNames.swap:
                                {
                                    this.player2.power = "swap";
                                    break;
                                }
                            default:
                                this.player2.power = "none";
                                break;
                        }
                        // Only a recognised power is copied to ply2Has and spawned.
                        if (this.player2.power != "none")
                        {
                            this.ply2Has.power = this.player2.power;
                            this.ply2Has.spawn();
                        }
                    }
                    else if (packetType == -50)
                    {
                        // Type -50 is the appearance exchange. The remote model and colour indices
                        // become the pC values and go to player2, while the local pLMod and pLCol
                        // become the pH values and go to player1. Colours are looked up in pColors
                        // by index.
                        this.pCMod = this.packetReader.ReadInt32();
                        this.pCCol = this.packetReader.ReadInt32();
                        this.pHMod = this.pLMod;
                        this.pHCol = this.pLCol;
                        // player1 always gets the host's look and player2 the joiner's, matching
                        // clientReadInput, which applies the host's values to player1 on its side.
                        this.player1.setModel(this.pHMod);
                        this.player1.setColor(this.pColors[this.pHCol]);
                        this.player2.setModel(this.pCMod);
                        this.player2.setColor(this.pColors[this.pCCol]);
                    }
                }
            }
        }
        /// <summary>
        /// Drains pending packets on the joining side and applies the host's data, with the host
        /// shown as player1 and this machine's player as player2. Unlike serverReadInput, it does
        /// not filter by sender and reads records until the reader is used up, so one buffer may
        /// carry several records. Setup records (-20) are always read; other records are read only
        /// while gameOn, and otherwise the rest of the buffer is dropped.
        /// </summary>
        private void clientReadInput(LocalNetworkGamer gamer)    //client reads the incomping info from the packet
        {
            while (gamer.IsDataAvailable)
            {
                gamer.ReceiveData(this.packetReader, out var sender);
                // Each pass reads one record, starting with its int type code, until Position
                // reaches Length.
                while (this.packetReader.Position < this.packetReader.Length)
                {
                    int packetType = this.packetReader.ReadInt32();
                    // -20 opens a setup record that may list platform indices to remove, then a
                    // -10 rope block and a -50 appearance block.
                    if (packetType == -20)
                    {
                        // When no timed screen is showing, a session exists and no match is on,
                        // timedScreen(1) is shown and content reset first. The platform and rope
                        // changes read next are then applied to the freshly reset level.
                        if (!this.timedMenu && this.networkSession != null && !this.gameOn)
                        {
                            this.timedScreen(1);
                            this.resetContent();
                        }
                        // At most 40 ints are read here. With the ints 3, 7, -50, for example,
                        // platforms 3 and 7 are removed and then the appearance block is read.
                        for (int i = 0; i < 40; ++i)
                        {
                            // packetType is reused for each int of the setup list.
                            packetType = this.packetReader.ReadInt32();
                            if (packetType != -10 && packetType != -50)
                            {
                                // Any value other than -10 or -50 is a platform index, and both
                                // its platform and its colour entries are set to null.
                                this.platArray.SetValue(null, packetType);
                                this.platColArray.SetValue(null, packetType);
                            }
                            else if (packetType == -10)
                            {
                                // i is reused as the rope index starting at 2, so ropes 0 and 1
                                // get no data from this block. When the rope loop ends, i equals
                                // ropeArray.Length and the for loop's ++i follows, so more setup
                                // ints are read only if that sum is still below 40.
                                i = 2;
                                while (i < this.ropeArray.Length)
                                {
                                    // Each rope reads four vectors in order: rope position, rope
                                    // scale, top position and bottom position.
                                    this.ropeArray[i].Pos = this.packetReader.ReadVector2();
                                    this.ropeArray[i].Scale = this.packetReader.ReadVector2();
                                    this.ropeTopArray[i].Pos = this.packetReader.ReadVector2();
                                    this.ropeBottomArray[i].Pos = this.packetReader.ReadVector2();
                                    ++i;
                                }
                                // firstPacket marks that the rope layout has arrived; types 5
                                // clear it again.
                                this.firstPacket = true;
                            }
                            else if (packetType == -50) //player settings
                            {
                                // -50 carries the host's model and colour indices. The reply
                                // written next, -50 followed by the local model and colour, is the
                                // record that serverReadInput's -50 branch reads.
                                this.pHMod = this.packetReader.ReadInt32();
                                this.pHCol = this.packetReader.ReadInt32();
                                this.packetWriter.Write(-50);
                                this.packetWriter.Write(this.pLMod);
                                this.packetWriter.Write(this.pLCol);
                                this.pCMod = this.pLMod;
                                this.pCCol = this.pLCol;
                                this.player1.setModel(this.pHMod);
                                this.player1.setColor(this.pColors[this.pHCol]);
                                this.player2.setModel(this.pCMod);
                                this.player2.setColor(this.pColors[this.pCCol]);
                                // The reply is sent reliably and in order, and only to the host.
                                gamer.SendData(this.packetWriter, SendDataOptions.ReliableInOrder, this.networkSession.Host);
                                // Setting i to 40 ends the setup loop right after the appearance
                                // block, and the client leaves pause.
                                i = 40;
                                this.paused = false;
                            }
                        }
                    }
                    else if (this.gameOn)
                    {
                        // Gameplay records are parsed only during a match. A code with no case
                        // here reads nothing further for that record.
                        switch (packetType)
                        {
                            // SpawnBubble carries a bubble slot index, position, velocity and a
                            // power code.
                            case (int)PacketTypes.SpawnBubble:
                                {
                                    int bubbleIndex = this.packetReader.ReadInt32();
                                    this.bubbleArray[bubbleIndex].Pos = this.packetReader.ReadVector2();
                                    this.bubbleArray[bubbleIndex].Vel = this.packetReader.ReadVector2();
                                    // An unknown power code keeps the slot's previous name.
                                    packetType = this.packetReader.ReadInt32();
                                    if (packetType == (int)ePowNames.gun)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "gun";
                                    }
                                    else if (packetType == (int)ePowNames.lightning)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "lightning";
                                    }
                                    else if (packetType == (int)ePowNames.grenade)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "grenade";
                                    }
                                    else if (packetType == (int)ePowNames.pMine)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "pMine";
                                    }
                                    else if (packetType == (int)ePowNames.sPuck)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "sPuck";
                                    }
                                    else if (packetType == (int)ePowNames.aStrike)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "aStrike";
                                    }
                                    else if (packetType == (int)ePowNames.tnt)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "tnt";
                                    }
                                    else if (packetType == (int)ePowNames.parachute)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "parachute";
                                    }
                                    else if (packetType == (int)ePowNames.pShield)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "pShield";
                                    }
                                    else if (packetType == (int)ePowNames.transport)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "transport";
                                    }
                                    else if (packetType == (int)ePowNames.invisible)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "invisible";
                                    }
                                    else if (packetType == (int)ePowNames.abilitykill)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "abilitykill";
                                    }
                                    else if (packetType == (int)ePowNames.jumpboots)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "jumpboots";
                                    }
                                    else if (packetType == (int)ePowNames.platkill)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "platkill";
                                    }
                                    else if (packetType == (int)ePowNames.nuke)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "nuke";
                                    }
                                    else if (packetType == (int)ePowNames.skull)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "skull";
                                    }
                                    else if (packetType == (int)ePowNames.freeze)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "freeze";
                                    }
                                    else if (packetType == (int)ePowNames.swap)
                                    {
                                        this.bubbleArray[bubbleIndex].name = "swap";
                                    }
                                    // spawn is called whichever name was set.
                                    this.bubbleArray[bubbleIndex].spawn();
                                    break;
                                }
                            // Type 2 is the host's movement and uses the same layout as the type 7
                            // record that serverReadInput reads: position, velocity, state code 1
                            // to 15 and frame. Here it is applied to player1.
                            case 2:
                                {
                                    this.player1.Pos = this.packetReader.ReadVector2();
                                    this.player1.Vel = this.packetReader.ReadVector2();
                                    packetType = this.packetReader.ReadInt32();
                                    if (packetType == 1)
                                    {
                                        this.player1.state = "standing";
                                    }
                                    else if (packetType == 2)
                                    {
                                        this.player1.state = "falling";
                                    }
                                    else if (packetType == 3)
                                    {
                                        this.player1.state = "onRope";
                                    }
                                    else if (packetType == 4)
                                    {
                                        this.player1.state = "ropeBottom";
                                    }
                                    else if (packetType == 5)
                                    {
                                        this.player1.state = "ropeTop";
                                    }
                                    else if (packetType == 6)
                                    {
                                        this.player1.state = "sJump";
                                    }
                                    else if (packetType == 7)
                                    {
                                        this.player1.state = "bump";
                                    }
                                    else if (packetType == 8)
                                    {
                                        this.player1.state = "gunFire";
                                    }
                                    else if (packetType == 9)
                                    {
                                        this.player1.state = "duckRoll";
                                    }
                                    else if (packetType == 10)
                                    {
                                        this.player1.state = "jump";
                                    }
                                    else if (packetType == 11)
                                    {
                                        this.player1.state = "dying";
                                    }
                                    else if (packetType == 12)
                                    {
                                        this.player1.state = "duck";
                                    }
                                    else if (packetType == 13)
                                    {
                                        this.player1.state = "rope";
                                    }
                                    else if (packetType == 14)
                                    {
                                        this.player1.state = "death";
                                    }
                                    else if (packetType == 15)
                                    {
                                        this.player1.state = "dead";
                                    }
                                    // The frame is read whether or not the state code was
                                    // recognised.
                                    this.player1.currentFrame = this.packetReader.ReadInt32();
                                    break;
                                }
                            // Type 3 carries the firing flag, facing text and power code for
                            // player1, in the same layout as serverReadInput's type 8. Unknown
                            // codes leave power unchanged.
                            case 3:
                                {
                                    this.player1.firing = this.packetReader.ReadBoolean();
                                    this.player1.facing = this.packetReader.ReadString();
                                    packetType = this.packetReader.ReadInt32();
                                    if (packetType == (int)ePowNames.gun)
                                    {
                                        this.player1.power = "gun";
                                    }
                                    else if (packetType == (int)ePowNames.lightning)
                                    {
                                        this.player1.power = "lightning";
                                    }
                                    else if (packetType == (int)ePowNames.grenade)
                                    {
                                        this.player1.power = "grenade";
                                    }
                                    else if (packetType == (int)ePowNames.pMine)
                                    {
                                        this.player1.power = "pMine";
                                    }
                                    else if (packetType == (int)ePowNames.sPuck)
                                    {
                                        this.player1.power = "sPuck";
                                    }
                                    else if (packetType == (int)ePowNames.aStrike)
                                    {
                                        this.player1.power = "aStrike";
                                    }
                                    else if (packetType == (int)ePowNames.tnt)
                                    {
                                        this.player1.power = "tnt";
                                    }
                                    else if (packetType == (int)ePowNames.parachute)
                                    {
                                        this.player1.power = "parachute";
                                    }
                                    else if (packetType == (int)ePowNames.pShield)
                                    {
                                        this.player1.power = "pShield";
                                    }
                                    else if (packetType == (int)ePowNames.transport)
                                    {
                                        this.player1.power = "transport";
                                    }
                                    else if (packetType == (int)ePowNames.invisible)
                                    {
                                        this.player1.power = "invisible";
                                    }
                                    else if (packetType == (int)ePowNames.abilitykill)
                                    {
                                        this.player1.power = "abilitykill";
                                    }
                                    else if (packetType == (int)ePowNames.jumpboots)
                                    {
                                        this.player1.power = "jumpboots";
                                    }
                                    else if (packetType == (int)ePowNames.platkill)
                                    {
                                        this.player1.power = "platkill";
                                    }
                                    else if (packetType == (int)ePowNames.nuke)
                                    {
                                        this.player1.power = "nuke";
                                    }
                                    else if (packetType == (int)ePowNames.skull)
                                    {
                                        this.player1.power = "skull";
                                    }
                                    else if (packetType == (int)ePowNames.freeze)
                                    {
                                        this.player1.power = "freeze";
                                    }
                                    else if (packetType == (int)ePowNames.swap)
                                    {
                                        this.player1.power = "swap";
                                    }
                                    break;
                                }
                            // Types 4 and 5 match serverReadInput: the scores, then timedScreen(2)
                            // or timedScreen(3), with type 5 also clearing firstPacket.
                            case 4:
                                {
                                    this.plyr1Score = this.packetReader.ReadInt32();
                                    this.plyr2Score = this.packetReader.ReadInt32();
                                    this.timedScreen(2);
                                    break;
                                }
                            case 5:
                                {
                                    this.plyr1Score = this.packetReader.ReadInt32();
                                    this.plyr2Score = this.packetReader.ReadInt32();
                                    this.timedScreen(3);
                                    this.firstPacket = false;
                                    break;
                                }
                            // Type 6 means the host ended the match. Along with the shared
                            // teardown, the activeMenuArray slot returned by getActiveMenu(false)
                            // is cleared, and searchForGame(false) places a fresh Open Games list.
                            case 6:
                                {
                                    this.gameOn = false;
                                    this.allMessageArray[8].active = true;
                                    this.ply1Rounds = 0;
                                    this.ply2Rounds = 0;
                                    this.networkSession.Dispose();
                                    this.networkSession = null;
                                    this.resetContent();
                                    // The slot is cleared before the search, so searchForGame can
                                    // find an empty slot for the new list.
                                    this.activeMenuArray.SetValue(null, this.getActiveMenu(false));
                                    this.searchForGame(false);
                                    break;
                                }
                            case 9:
                                {
                                    // C# evaluates the arguments left to right, so the int is read
                                    // before the bool, in the order the fields sit in the packet.
                                    this.platKill(this.packetReader.ReadInt32(), this.packetReader.ReadBoolean(), true);
                                    break;
                                }
                            case 10:
                                {
                                    // Type 10 passes one int to victory, as on the host.
                                    this.victory(this.packetReader.ReadInt32());
                                    break;
                                }
                            // PowerUpPickUp for player1: unknown codes give none.
                            case (int)PacketTypes.PowerUpPickUp:
                                {
                                    switch (this.packetReader.ReadInt32())
                                    {
                                        case (int)ePowNames.gun:
                                            {
                                                this.player1.power = "gun";
                                                break;
                                            }
                                        case (int)ePowNames.lightning:
                                            {
                                                this.player1.power = "lightning";
                                                break;
                                            }
                                        case (int)ePowNames.grenade:
                                            {
                                                this.player1.power = "grenade";
                                                break;
                                            }
                                        case (int)ePowNames.pMine:
                                            {
                                                this.player1.power = "pMine";
                                                break;
                                            }
                                        case (int)ePowNames.sPuck:
                                            {
                                                this.player1.power = "sPuck";
                                                break;
                                            }
                                        case (int)ePowNames.aStrike:
                                            {
                                                this.player1.power = "aStrike";
                                                break;
                                            }
                                        case (int)ePowNames.tnt:
                                            {
                                                this.player1.power = "tnt";
                                                break;
                                            }
                                        case (int)ePowNames.parachute:
                                            {
                                                this.player1.power = "parachute";
                                                break;
                                            }
                                        case (int)ePowNames.pShield:
                                            {
                                                this.player1.power = "pShield";
                                                break;
                                            }
                                        case (int)ePowNames.transport:
                                            {
                                                this.player1.power = "transport";
                                                break;
                                            }
                                        case (int)ePowNames.invisible:
                                            {
                                                this.player1.power = "invisible";
                                                break;
                                            }
                                        case (int)ePowNames.abilitykill:
                                            {
                                                this.player1.power = "abilitykill";
                                                break;
                                            }
                                        case (int)ePowNames.jumpboots:
                                            {
                                                this.player1.power = "jumpboots";
                                                break;
                                            }
                                        case (int)ePowNames.platkill:
                                            {
                                                this.player1.power = "platkill";
                                                break;
                                            }
                                        case (int)ePowNames.nuke:
                                            {
                                                this.player1.power = "nuke";
                                                break;
                                            }
                                        case (int)ePowNames.skull:
                                            {
                                                this.player1.power = "skull";
                                                break;
                                            }
                                        case (int)ePowNames.freeze:
                                            {
                                                this.player1.power = "freeze";
                                                break;
                                            }
                                        case (int)ePowNames.swap:
                                            {
                                                this.player1.power = "swap";
                                                break;
                                            }
                                        default:
                                            this.player1.power = "none";
                                            break;
                                    }
                                    // Only a recognised power is copied to ply1Has and spawned.
                                    if (this.player1.power != "none")
                                    {
                                        this.ply1Has.power = this.player1.power;
                                        this.ply1Has.spawn();
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Outside a match, any record that is not setup ends parsing. Moving
                        // Position to Length drops the rest of the buffer, so its remaining fields
                        // are never read as type codes.
                        this.packetReader.Position = this.packetReader.Length;
                    }
                }
            }
        }
    }
}
