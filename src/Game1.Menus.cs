/*
 * Builds every menu, confirmation message and timed screen in one pass and stores them in Game1
 * fields and lookup arrays. Each menu gets a title, a rectangle computed from screenW and screenH,
 * a name string and a count. It is then filled through addMenuObject, itemArray or setAsImage, and
 * given button hints. setX and setY attach action strings to the X and Y buttons. Screens refer to
 * each other only through action strings such as "tut02". Messages fill allMessageArray slots 0 to
 * 31 and timed screens fill allTimedScreens 0 to 2. Trial mode adds a Buy entry and switches most
 * bubbleOnOff entries off.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

#endregion

namespace mduel
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        // *****************************//
        // New Menu
        // *****************************//
        public void makeMenus(Texture2D rec)
        {
            // Loaded once here and shared as the background of main, options, instructions,
            // settings, about, gameType, lobby, activeGames and localGameLobby. The method also
            // reads screenW, screenH, blanks, font, bubbleBlock and the bubble name arrays, so all
            // of these must be assigned before makeMenus is called.
            Texture2D bg2 = Content.Load<Texture2D>("title");
            //**************************
            // Main Menu
            //**************************       

            if (!Guide.IsTrialMode)
            {
                // The rectangle is inset by one eighth of the width and one sixteenth of the
                // height on each side. Integer division runs before the multiply: on a 1280x720
                // screen the corners are (160,45) and (1120,675). With a width of 1366, 1366/8 is
                // 170 and 170*7 gives 1190, not 1195.25. The count 3 equals the number of items
                // added below in full mode.
                main = new menu("Marshmallow Duel", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15),"null", 3, blanks);
            }
            else
            {
                // Trial mode passes 4 because the extra Buy entry added below makes four items.
                main = new menu("Marshmallow Duel", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "null", 4, blanks);
            }

            // Each item pairs a visible label with an action string. The pause menu's Help &
            // Options entry is given the same "H&O" string, so both entries carry one action.
            main.addMenuObject("New Game", "NewGame", 0);
            main.addMenuObject("Help & Options", "H&O", 0);
            // Added only in trial mode, between Help & Options and Exit. The order then reads New
            // Game, Help & Options, Buy, Exit.
            if (Guide.IsTrialMode) main.addMenuObject("Buy Full Version!", "Buy", 0);
            main.addMenuObject("Exit", "exit", 0);
            // The main menu sets only an A hint, with no B hint.
            main.setAtext("A:Select");
            main.background(bg2);

            //**************************
            // Pause Menu
            //**************************            

            pause = new menu("PAUSED", new Vector2(screenW / 5, screenH / 16), new Vector2(screenW / 5 * 4, screenH / 16 * 15), "game",3, blanks);
            // The pause panel is narrower, inset by one fifth of the width: at 1280 wide it spans
            // 256 to 1024. Its name string is "game" rather than another menu's field name, and
            // its three items match its count of 3.
            pause.addMenuObject("Resmue Game", "resume", 0);
            // Marks the first item as selected. This must follow the first addMenuObject call,
            // since menuItems[0] exists only after an item has been added.
            pause.menuItems[0].selected = true;
            pause.addMenuObject("Help & Options", "H&O", 0);
            pause.addMenuObject("Quit Game", "quitG", 0);
            pause.setAtext("A:Select");
            // Unlike the other menus, pause labels B as Resume rather than Back.
            pause.setBtext("B:Resume");

            //**************************
            // Leaderboard Settings
            //**************************
            leaders = new menu("Leaderboards", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "main", 1, blanks);
            // A null action string makes this a text-only entry. It is the only item, matching the
            // count of 1.
            leaders.addMenuObject("Leaderboard Under Construction!", null, 0);
            // selector is turned off on every screen here whose content is display-only: leaders,
            // instructions, controlls, about, credits and lobby.
            leaders.selector = false;
            leaders.setBtext("B:Back");

            //**************************
            // Help & Options
            //**************************
            options = new menu("Help & Options", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "main",  7, blanks);
            // The seven entries match the count of 7. Their action strings are all distinct:
            // "tut", "cntrls", "bblList", "pOptions", "Settings", "credits" and "about".
            options.addMenuObject("Tutorial", "tut", 0);
            // Same ordering rule as in pause: the flag is set only after item 0 exists.
            options.menuItems[0].selected = true;
            options.addMenuObject("Controls", "cntrls", 0);
            options.addMenuObject("Bubble List", "bblList", 0);
            options.addMenuObject("Player Options", "pOptions", 0);
            options.addMenuObject("Settings", "Settings", 0);
            options.addMenuObject("Credits", "credits", 0);
            options.addMenuObject("About PrivoTor Studios", "about", 0);
            options.setAtext("A:Select");
            options.setBtext("B:Back");
            options.background(bg2);

            //**************************
            // Player Options
            //**************************
            pOptions = new menu("Player Options", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "options", 7, blanks);
            // Action strings come in per-player pairs: a toggle (togP1, togP2, togPL) and a colour
            // choice (p1Col, p2Col, pLCol). The A hint says Change rather than Select.
            pOptions.addMenuObject("Player 1", "togP1",0);
            pOptions.addMenuObject("Player 2", "togP2", 0);
            pOptions.addMenuObject("Player 1 Color", "p1Col", 0);
            pOptions.addMenuObject("Player 2 Color", "p2Col", 0);
            pOptions.addMenuObject("LIVE Player", "togPL", 0);
            pOptions.addMenuObject("LIVE Player Color", "pLCol", 0);
            // The seventh entry's label is a single space, so its row looks blank while still
            // carrying the "east01" action. The count of 7 includes it.
            pOptions.addMenuObject(" ", "east01", 0);
            pOptions.setAtext("A:Change");
            pOptions.setBtext("B:Back");

            //**************************
            // Instructions
            //**************************
            instructions = new menu("Instructions", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "options", 1, blanks);
            // The whole paragraph is one item with a null action, so nothing on this screen
            // carries an action.
            instructions.addMenuObject("The goal of the game is to win the match. A player wins the match by winning three rounds. A round is won by knocking the other player into the marshmallow, having them be hit by flaming marshmallows, or by using various abilities collected by running into one of the bubbles floating around the screen. The bubbles are labeled to indicate the contained ability. A list of controls and the abilities with their instructions and can be found under 'Help and Options'.", null, 0);
            instructions.selector = false;
            // Wraps item 0 using font. It has to come after the item is added and after font has
            // been loaded.
            instructions.wrapText(font, 0);
            instructions.setBtext("B:Back");
            instructions.background(bg2);

            //**************************
            // Controls
            //**************************
            controlls = new menu("Controls", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "options", 1, blanks);
            // controlls receives no items in this method, only the B hint, though it is built with
            // a count of 1.
            controlls.selector = false;
            controlls.setBtext("B:Back");

            //**************************
            // Bubble List
            //**************************
            bubbleList = new menu("Bubble List", new Vector2(screenW / 12, screenH / 16), new Vector2(screenW / 12 * 11, screenH / 16 * 15), "gameType", bubbleNames.Length, blanks);
            // bubbleList spans from one twelfth to eleven twelfths of the width, which is 106 to
            // 1166 at 1280 wide. Its count, bubbleNames.Length, is 25 because that field is
            // allocated with 25 slots. bubbleBlock and the two integers are passed to addTexture
            // as they stand.
            bubbleList.addTexture(bubbleBlock, 45, 46);
            // All item labels come from bubbleNamesNice, also 25 slots, instead of one
            // addMenuObject call per bubble.
            bubbleList.itemArray(bubbleNamesNice);
            // The per-bubble explanation texts are built further down as messages in
            // allMessageArray slots 12 to 29.
            bubbleList.setAtext("A:Info");
            bubbleList.setBtext("B:Back");
            // This footnote appears only in trial mode. It goes with the trial block at the end of
            // the method, which switches many bubbleOnOff entries off.
            if (Guide.IsTrialMode) bubbleList.setXtext(" * In Full version!");


            //**************************
            // Settings
            //**************************
            settings = new menu("Settings", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "options", 2, blanks);
            // Both settings items have null action strings, and the A hint is replaced by left and
            // right volume hints.
            settings.addMenuObject("Sound", null, 0);
            settings.menuItems[0].selected = true;
            settings.addMenuObject("Music", null, 0);
            settings.setAtext("<-:Volume Down  ->:Volume Up ");
            settings.setBtext("B:Back");
            settings.background(bg2);

            //**************************
            // About
            //**************************
            about = new menu("About Us", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "options", 1, blanks);
            // A text-only item with a null action. The embedded newlines insert blank lines before
            // the final sentence, and wrapText below handles line breaking.
            about.addMenuObject("PrivoTor Studios is an Indie game studio based out of the Pacific Northwest. By day, we teach, deliver pizza and test software. By night (or on the weekends if that's easier) we combine our powers and try to make games. One day we hope to make this our full time job.\n\n\n\n\nFind us online at www.privotorstudios.com", null, 0);
            about.selector = false;
            about.wrapText(font, 0);
            about.setBtext("B:Back");
            about.background(bg2);

            //**************************
            // Credits
            //**************************
            credits = new menu("Credits", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "main", 4, blanks);
            // Credits show a single image, loaded from the "credits" asset when this line runs. No
            // items are added although the count is 4.
            credits.setAsImage(Content.Load<Texture2D>("credits"));
            credits.selector = false;
            credits.setBtext("B:Back");

            //**************************
            // Game Type Menu
            //**************************

            gameType = new menu("Game Type", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "main", 3, blanks);
            // Three entries with action strings "local", "live" and "qMatch". The first is marked
            // selected after it is added.
            gameType.addMenuObject("Local Game", "local", 0);
            gameType.menuItems[0].selected = true;
            gameType.addMenuObject("LIVE Game", "live", 0);
            gameType.addMenuObject("LIVE Quickmatch", "qMatch", 0);
            gameType.setAtext("A:Select");
            gameType.setBtext("B:Back");
            gameType.background(bg2);

            //**************************
            // Live Lobby
            //**************************
            lobby = new menu("LIVE Lobby", new Vector2(screenW / 16, screenH / 16), new Vector2(screenW / 16 * 15, screenH / 16 * 15), "gameType", 4, blanks);
            // The lobby is a table drawn as four null-action items: a header, a divider and one
            // status row per player. The rows start as Not Ready. The panel is inset by one
            // sixteenth of the width: 80 to 1200 at 1280 wide.
            lobby.addMenuObject("Player:         | State:    ", null, 0);
            lobby.addMenuObject("----------------|-----------", null, 0);
            lobby.addMenuObject("Player1: Not Ready", null, 0);
            lobby.addMenuObject("Player2: Not Ready", null, 0);
            lobby.selector = false;
            lobby.setAtext("A:Ready");
            lobby.setBtext("B:Leave");
            lobby.background(bg2);

            //**************************
            // Active Games List
            //**************************
            activeGames = new menu("Open Games", new Vector2(screenW / 12, screenH / 16), new Vector2(screenW / 12 * 11, screenH / 16 * 15), "gameType", 10, blanks);
            // activeGames is built with no items in this method, only this message line and button
            // hints, and a count of 10.
            activeGames.message("Select a game from the list below (Only the first 20 are shown):");
            activeGames.setAtext("A:Join Game");
            activeGames.setBtext("B:Back");
            activeGames.setXtext("X:Refresh");
            // Each button's label and action are set by separate calls. Here X carries "refresh"
            // and Y carries "createLive", the same Y action string the noGames message uses.
            activeGames.setX("refresh");
            activeGames.setYtext("Y:Create Game");
            activeGames.setY("createLive");
            activeGames.background(bg2);

            //**************************
            // Back from Single Player
            //**************************
            localGameLobby = new menu("Local Game", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "gameType", 3, blanks);
            // Three entries with actions "launchLocal", "bubbleSettings" and "modSettings". The
            // menu's name string is "gameType".
            localGameLobby.addMenuObject("Play!", "launchLocal", 0);
            localGameLobby.addMenuObject("Change Bubbles", "bubbleSettings", 0);
            localGameLobby.addMenuObject("Change Modifiers", "modSettings", 0);
            localGameLobby.setAtext("A:Select");
            localGameLobby.setBtext("B:Back");
            localGameLobby.background(bg2);

            //**************************
            // Bubble Selector
            //**************************

            bubbleSelect = new menu("Bubble Selector", new Vector2(screenW / 12, screenH / 16), new Vector2(screenW / 12 * 11, screenH / 16 * 15), "gameType", bubbleNames.Length, blanks);
            // bubbleSelect has bubbleList's width, count and item source. It adds a message line
            // instead of a texture, and X and Y carry "bubAllOn" and "bubAllOff".
            bubbleSelect.message("Toggle different bubbles on or off");
            bubbleSelect.itemArray(bubbleNamesNice);
            bubbleSelect.setAtext("A:Toggle On/Off");
            bubbleSelect.setBtext("B:Back");
            bubbleSelect.setXtext("X:All On");
            bubbleSelect.setYtext("Y:All Off");
            bubbleSelect.setX("bubAllOn");
            bubbleSelect.setY("bubAllOff");

            //**************************
            // Enviromental Modifiers
            //**************************
            enviroMod = new menu("Environment Modifiers", new Vector2(screenW / 12, screenH / 16), new Vector2(screenW / 12 * 11, screenH / 16 * 15), "gameType", 4, blanks);
            enviroMod.message("Change the game properties");
            // A message line plus three toggle items (togGrav, togRopes, togMarsh), built with a
            // count of 4.
            enviroMod.addMenuObject("Gravity", "togGrav", 0);
            enviroMod.addMenuObject("Ropes", "togRopes", 0);
            enviroMod.addMenuObject("Marshmallow", "togMarsh", 0);
            enviroMod.setAtext("A:Toggle");
            enviroMod.setBtext("B:Back");
            enviroMod.setXtext("X:Reset");
            enviroMod.setYtext("Y:Randomize");
            // The X and Y actions "enviReset" and "enviRandom" go with the Reset and Randomize
            // hints set just above.
            enviroMod.setX("enviReset");
            enviroMod.setY("enviRandom");

            //**************************
            // The Upsell
            //**************************
            bigUpsell = new menu("Buy it!", new Vector2(screenW / 12, screenH / 16), new Vector2(screenW / 12 * 11, screenH / 16 * 15), "main", 1, blanks);
            bigUpsell.setAtext("A:Quit");
            bigUpsell.setBtext("B:Back");
            bigUpsell.setXtext("X:Buy!");
            // The single item has an empty label and the action "sellExit", which goes with the
            // A:Quit hint. X carries "buy", and the screen is an image loaded from "upsell".
            bigUpsell.addMenuObject("", "sellExit", 0);
            bigUpsell.setX("buy");
            bigUpsell.setAsImage(Content.Load<Texture2D>("upsell"));

            //**************************
            // The key
            //**************************
            activeMenuArray.SetValue(main, 0);

            //**************************
            // Tutorial Screens
            //**************************
            tutMenu01 = new menu("Tutorial", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "main",1, blanks);
            // The five tutorial pages form a chain. Each page is an image with one empty-label
            // item whose action names the next page, "tut02" through "tut05". Each page loads its
            // own texture when it is built.
            tutMenu01.setAtext("A:Next");
            tutMenu01.setBtext("B:Back");
            tutMenu01.addMenuObject("", "tut02", 0);
            tutMenu01.setAsImage(Content.Load<Texture2D>("tut01"));

            // Built like the first page; its item's action "tut03" points one page ahead.
            tutMenu02 = new menu("Tutorial", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "main",1, blanks);
            tutMenu02.setAtext("A:Next");
            tutMenu02.setBtext("B:Back");
            tutMenu02.addMenuObject("", "tut03", 0);
            tutMenu02.setAsImage(Content.Load<Texture2D>("tut02"));

            // Third page; its action "tut04" names the fourth page.
            tutMenu03 = new menu("Tutorial", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "main",1, blanks);
            tutMenu03.setAtext("A:Next");
            tutMenu03.setBtext("B:Back");
            tutMenu03.addMenuObject("", "tut04", 0);
            tutMenu03.setAsImage(Content.Load<Texture2D>("tut03"));

            // Fourth page; its action "tut05" names the last page.
            tutMenu04 = new menu("Tutorial", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "main",1, blanks);
            tutMenu04.setAtext("A:Next");
            tutMenu04.setBtext("B:Back");
            tutMenu04.addMenuObject("", "tut05", 0);
            tutMenu04.setAsImage(Content.Load<Texture2D>("tut04"));

            tutMenu05 = new menu("Tutorial", new Vector2(screenW / 8, screenH / 16), new Vector2(screenW / 8 * 7, screenH / 16 * 15), "main",1, blanks);
            tutMenu05.setAtext("A:Next");
            tutMenu05.setBtext("B:Back");
            // The last page ends the chain: its action is "plyMenu" instead of another tutorial
            // page.
            tutMenu05.addMenuObject("", "plyMenu", 0);
            tutMenu05.setAsImage(Content.Load<Texture2D>("tut05"));

            //**************************
            // Exit Confirmation
            //**************************
            exitConfirm = new message("CONFIRM", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.Red);
            // Messages use a smaller box: x from two eighths to six eighths of the width, y from
            // one sixth to five eighths of the height. At 1280x720 that is (320,120) to (960,450).
            // Red is passed for confirmations and warnings, LimeGreen for searches and
            // information.
            exitConfirm.messageText("Are you sure you want to exit the game and return to your game library?", null);
            exitConfirm.setAtext("A:Exit");
            exitConfirm.setBtext("B:Back");
            // allMessageArray has exactly 32 slots, and this method fills 0 through 31 once each,
            // in build order. The index is the only link between a slot and its message. Adding a
            // message needs a larger array in the field declaration and a new index.
            allMessageArray.SetValue(exitConfirm, 0);
            //**************************
            // Quit Confirmation - LIVE
            //**************************
            quitConfirm = new message("CONFIRM", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.Red);
            quitConfirm.messageText("Are you sure you want to quit the current LIVE game and return to the menu?", null);
            quitConfirm.setAtext("A:Quit");
            quitConfirm.setBtext("B:Back");
            // There are two quit confirmations: this one for LIVE games in slot 1, and
            // quitConfirmSingle for local games in slot 4.
            allMessageArray.SetValue(quitConfirm, 1);

            //**************************
            // Connection Lost Warning
            //**************************
            networkLost = new message("Network Error", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",1, blanks, Color.Red);
            networkLost.messageText("The connection to the current game has been lost.", null);
            networkLost.setAtext("A:OK");
            // networkLost has only an A hint and is built with a count of 1.
            allMessageArray.SetValue(networkLost, 2);

            //**************************
            // Search in Progress
            //**************************
            cancel = new message("Searching", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",4, blanks, Color.LimeGreen);
            cancel.messageText("Searching for open games...", null);
            cancel.setBtext("B:Cancel");
            // Slots 3 and 11 both hold searching messages. This one has a B:Cancel hint and a
            // count of 4; the one in slot 11 sets no hints.
            allMessageArray.SetValue(cancel, 3);

            //**************************
            // Quit Confirmation - Single
            //**************************
            quitConfirmSingle = new message("CONFIRM", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.Red);
            quitConfirmSingle.messageText("Are you sure you want to quit the current game and return to the menu?", null);
            quitConfirmSingle.setAtext("A:Quit");
            quitConfirmSingle.setBtext("B:Back");
            allMessageArray.SetValue(quitConfirmSingle, 4);

            //**************************
            // Lazy Player 2
            //**************************
            controller2 = new message("Player 2", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.Red);
            controller2.messageText("Player 2 has not selected a controller yet.\n\nPlayer 2: Press A on your controller!", null);
            controller2.setAtext("A:OK");
            controller2.setBtext("B:Back");
            allMessageArray.SetValue(controller2, 5);

            //**************************
            // Controller Lost
            //**************************
            lostController = new message("CONTROLLER LOST", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.Red);
            lostController.messageText("One of the controllers has lost connection. Please reconnect the controller and press A.", null);
            lostController.setAtext("A:Try Again");
            lostController.setBtext("B:Quit Match");
            // lostController offers A to try again and B to quit the match.
            allMessageArray.SetValue(lostController, 6);

            //**************************
            // No Active Games
            //**************************
            noGames = new message("No Games", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            noGames.messageText("No active games found. Press Y to create a game.", null);
            noGames.setAtext("A:OK");
            noGames.setYtext("Y:New Game");
            // Y carries "createLive", the same action string activeGames puts on Y, so both
            // screens share one action string.
            noGames.setY("createLive");
            allMessageArray.SetValue(noGames, 7);

            //**************************
            // Other Player Quit
            //**************************
            mpQuit = new message("GAME OVER", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.Red);
            mpQuit.messageText("Your opponent has left the game. You win!", null);
            mpQuit.setAtext("A:OK");            
            allMessageArray.SetValue(mpQuit, 8);

            //**************************
            // Trial Message
            //**************************
            trial = new message("Trial Mode", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.Red);
            trial.messageText("You can't do this in trial mode! Buy the full game to gain access!", null);
            trial.setBtext("B:Back");
            // The trial notice has only a B hint.
            allMessageArray.SetValue(trial, 9);

            //**************************
            // Upsell Message
            //**************************
            upsell = new message("Buy Full Version", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            upsell.messageText("If you liked it, buy it! Unlock LIVE Multiplayer, more bubbles, and game modifiers!", null);
            upsell.setAtext("A:Quit");
            upsell.setBtext("B:Back");
            upsell.setXtext("X:Buy!");
            // A boxed version of the bigUpsell screen above, stored in slot 10.
            allMessageArray.SetValue(upsell, 10);

            //**************************
            // Search in Progress
            //**************************
            search = new message("Searching", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            search.messageText("Searching for free games...", null);
            // search sets no button hints at all.
            allMessageArray.SetValue(search, 11);

            //**************************
            // gun Explanation
            //**************************
            gunInfo = new message("Laser", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            // Slots 12 through 29 hold one explanation per ability, eighteen in all, each with
            // only a B:Back hint. The doubled newlines put blank lines between sentences.
            gunInfo.messageText("3 shot laser pistol.\n\nOne hit kills.\n\nJump or duck to avoid.", null);
            gunInfo.setBtext("B:Back");
            allMessageArray.SetValue(gunInfo, 12);

            //**************************
            // lightning Explanation
            //**************************
            lightningInfo = new message("Lightning", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            lightningInfo.messageText("Come in contact with the other player to kill instantly.\n\nShield and more lightning defend against this", null);
            lightningInfo.setBtext("B:Back");
            allMessageArray.SetValue(lightningInfo, 13);

            //**************************
            // grenade Explanation
            //**************************
            grenadeInfo = new message("Grenade", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            grenadeInfo.messageText("Single grenade that destroys whatever land it contacts first.", null);
            grenadeInfo.setBtext("B:Back");
            allMessageArray.SetValue(grenadeInfo, 14);

            //**************************
            // mine Explanation
            //**************************
            mineInfo = new message("Mine", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            mineInfo.messageText("Place anywhere and walk the other way.\n\nDestroyed by shields, pucks, and players.", null);
            mineInfo.setBtext("B:Back");
            allMessageArray.SetValue(mineInfo, 15);

            //**************************
            // puck Explanation
            //**************************
            puckInfo = new message("Puck", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            puckInfo.messageText("A sliding land mine.\n\nKills players on contact.", null);
            puckInfo.setBtext("B:Back");
            allMessageArray.SetValue(puckInfo, 16);

            //**************************
            // airstrike Explanation
            //**************************
            airStrikeInfo = new message("Air Strike", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            airStrikeInfo.messageText("Calls in 3 missiles aimed at the opponent's position.", null);
            airStrikeInfo.setBtext("B:Back");
            allMessageArray.SetValue(airStrikeInfo, 17);

            //**************************
            // tnt Explanation
            //**************************
            tntInfo = new message("TNT", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            tntInfo.messageText("Drops a stick of TNT with a short fuse that destroys platforms.", null);
            tntInfo.setBtext("B:Back");
            allMessageArray.SetValue(tntInfo, 18);

            //**************************
            // parachute Explanation
            //**************************
            parachuteInfo = new message("Parachute", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            parachuteInfo.messageText("Slows the rate of falling and increases forward momentum.\n\nReusable.", null);
            parachuteInfo.setBtext("B:Back");
            allMessageArray.SetValue(parachuteInfo, 19);

            //**************************
            // shield Explanation
            //**************************
            shieldInfo = new message("Shield", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            shieldInfo.messageText("Temporarily protects the player from all weapons, but not from falling into the marshmallow.", null);
            shieldInfo.setBtext("B:Back");
            allMessageArray.SetValue(shieldInfo, 20);

            //**************************
            // transport Explanation
            //**************************
            transportInfo = new message("Transporter", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            transportInfo.messageText("Instantly moves the player to a new position.\n\nNot guaranteed to be located to a safe place...", null);
            transportInfo.setBtext("B:Back");
            allMessageArray.SetValue(transportInfo, 21);

            //**************************
            // invisibility Explanation
            //**************************
            invisInfo = new message("Invisibility", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            invisInfo.messageText("Turns the user invisible. Press X to become visible  again.\n\nReusable.", null);
            invisInfo.setBtext("B:Back");
            allMessageArray.SetValue(invisInfo, 22);

            //**************************
            // abilitykill Explanation
            //**************************
            abkillInfo = new message("Ability Kill", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            abkillInfo.messageText("Neutralizes the opponent's current ability.", null);
            abkillInfo.setBtext("B:Back");
            allMessageArray.SetValue(abkillInfo, 23);

            //**************************
            // Jump Boots Explanation
            //**************************
            jumpInfo = new message("Jump Boots", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            jumpInfo.messageText("Press X to jump higher and farther then normal.\n\nReusable.", null);
            jumpInfo.setBtext("B:Back");
            allMessageArray.SetValue(jumpInfo, 24);

            //**************************
            // landKill Explanation
            //**************************
            landKillInfo = new message("Land Kill", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            landKillInfo.messageText("Destroys the first platform it touches.\n\nNon-collectable.", null);
            landKillInfo.setBtext("B:Back");
            allMessageArray.SetValue(landKillInfo, 25);

            //**************************
            // Nuke Explanation
            //**************************
            nukeInfo = new message("Nuke", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            nukeInfo.messageText("Removes a majority of the platforms on screen, but never the ones that a player is currently standing on.", null);
            nukeInfo.setBtext("B:Back");
            allMessageArray.SetValue(nukeInfo, 26);

            //**************************
            // Skull Explanation
            //**************************
            skullInfo = new message("Skull", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            skullInfo.messageText("Instant death when touched.\n\nShields protect the player.", null);
            skullInfo.setBtext("B:Back");
            allMessageArray.SetValue(skullInfo, 27);

            //**************************
            // Ice Explanation
            //**************************
            iceInfo = new message("Ice", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            iceInfo.messageText("Temporarily freezes the player in place.", null);
            iceInfo.setBtext("B:Back");
            allMessageArray.SetValue(iceInfo, 28);

            //**************************
            // Steal Explanation
            //**************************
            abilityStealInfo = new message("Ability Steal", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            abilityStealInfo.messageText("Steals the opponent's current ability and gives it to you.", null);
            abilityStealInfo.setBtext("B:Back");
            allMessageArray.SetValue(abilityStealInfo, 29);

            //**************************
            // Game Gone
            //**************************
            gameGone = new message("Oh No!", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "",2, blanks, Color.LimeGreen);
            gameGone.messageText("This game is no longer available!\n\nRefreshing your results...", null);
            gameGone.setAtext("A:OK");
            // gameGone and noQuick take the last two slots, 30 and 31.
            allMessageArray.SetValue(gameGone, 30);

            //**************************
            // No Quick-Match Games Found
            //**************************
            noQuick = new message("No Games", new Vector2(screenW / 8 * 2, screenH / 6), new Vector2(screenW / 8 * 6, screenH / 8 * 5), "", 2, blanks, Color.LimeGreen);
            noQuick.messageText("No active games found for Quick-Match.", null);
            noQuick.setAtext("A:OK");
            allMessageArray.SetValue(noQuick, 31);

            //**************************
            // Timed Messages
            //**************************

            vs = new timedScreen("Profile1 VS Profile2", screenW, screenH, font);
            // Timed screens take the full screen size and the font instead of a rectangle. vs,
            // score and winner fill slots 0 to 2, the whole allTimedScreens array.
            allTimedScreens.SetValue(vs, 0);
            // The score text is concatenated once, here, from plyr1Score and plyr2Score. With both
            // at their initial 0 it reads "Profile1:0 Profile2:0", and later score changes do not
            // alter this string.
            score = new timedScreen("Profile1:" + plyr1Score + " Profile2:" + plyr2Score, screenW, screenH, font);
            allTimedScreens.SetValue(score, 1);
            winner = new timedScreen(" is the Winner!", screenW, screenH, font);
            allTimedScreens.SetValue(winner, 2);

            //**************************
            // Trial mode

            if (Guide.IsTrialMode)
            {
                // Trial mode clears 18 of the 25 bubbleOnOff entries: 4 to 11, 14 to 17 and 19 to
                // 24. Entries 0 to 3, 12, 13 and 18 keep the value they had before this call,
                // which for a freshly allocated bool array is false.
                bubbleOnOff[4] = false;
                bubbleOnOff[5] = false;
                bubbleOnOff[6] = false;
                bubbleOnOff[7] = false;
                bubbleOnOff[8] = false;
                bubbleOnOff[9] = false;
                bubbleOnOff[10] = false;
                bubbleOnOff[11] = false;
                bubbleOnOff[14] = false;
                bubbleOnOff[15] = false;
                bubbleOnOff[16] = false;
                bubbleOnOff[17] = false;
                bubbleOnOff[19] = false;
                bubbleOnOff[20] = false;
                bubbleOnOff[21] = false;
                bubbleOnOff[22] = false;
                bubbleOnOff[23] = false;
                // Index 24 is the last valid slot of the 25-entry array.
                bubbleOnOff[24] = false;
            }
        }
    }
}
