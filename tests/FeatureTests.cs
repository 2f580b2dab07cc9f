/*
 * Drives the whole game through GameRun: each test taps pad buttons frame by frame, then checks
 * menu titles, message boxes and values the game exposes by name. Each test starts at the splash
 * screens or the main menu and walks through one feature: menus, settings, trial locks, local
 * matches, pause, a lost pad, bubble and modifier selection, and LIVE sessions. Tests that reach
 * locked entries use PlayPaid, while the trial-lock checks use Play. The LIVE tests open a second
 * NetworkSession inside the test, hosting or joining at the same address as the game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using mduel;
using Xunit;

namespace MduelTests
{
    // One short test for each thing the game does, through the game as Program.Main starts it.
    public class FeatureTests
    {
        /// <summary>
        /// Lists a menu's entry titles in order and skips null slots in menuItems, so an assertion
        /// can compare them with an exact array.
        /// </summary>
        static string[] Titles(menu m) => m.menuItems.Where(item => item != null).Select(item => item.title).ToArray();

        [Fact]
        public void StartShowsSplashThenTitleThenMainMenu()
        {
            GameRun.Play(run =>
            {
                run.Frames(1);
                Assert.True(run.Get<GameObject>("splash01").active);
                run.Until(() => run.Get<GameObject>("splash02").active, "the title");
                // Three hundred frames with no input must leave the title screen up, so only a
                // button press moves on; A then reaches the main menu, whose four entries are
                // checked in order.
                run.Frames(300);
                Assert.True(run.Get<GameObject>("splash02").active, "the title waits for a pad");
                run.Tap(Buttons.A);
                run.Until(() => run.Get<bool>("startScreenRun"), "the main menu");
                Assert.Equal("Marshmallow Duel", run.Top.Title);
                Assert.Equal(new[] { "New Game", "Help & Options", "Buy Full Version!", "Exit" }, Titles(run.Top));
            });
        }

        [Fact]
        public void ExitConfirmsThenUpsellQuits()
        {
            GameRun.Play(run =>
            {
                run.StartToMainMenu();
                run.Choose("Exit");
                Assert.True(run.Message(0).active);
                // B closes the exit confirmation and leaves the main menu in place; the next A
                // opens it again, and A on it leads to the Buy it! screen instead of ending, so
                // only a third A ends the run.
                run.Tap(Buttons.B);
                Assert.False(run.Message(0).active);
                Assert.Equal("Marshmallow Duel", run.Top.Title);

                run.Tap(Buttons.A);
                Assert.True(run.Message(0).active);
                run.Tap(Buttons.A);
                Assert.Equal("Buy it!", run.Top.Title);
                Assert.False(run.Ended);
                run.Tap(Buttons.A);
                Assert.True(run.Ended);
            });
        }

        [Fact]
        public void BuyFullVersionAsksTheMarketplaceAndStaysInTrial()
        {
            // Console output is captured because the marketplace request shows only as a console
            // line; finally restores the writer even if the run fails.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                GameRun.Play(run =>
                {
                    run.StartToMainMenu();
                    run.Choose("Buy Full Version!");
                });
            }
            finally
            {
                Console.SetOut(console);
            }
            // The request must name player One, and the game must still be in trial mode
            // afterwards.
            Assert.Contains("Marketplace asked for One", output.ToString());
            Assert.True(Guide.IsTrialMode);
        }

        [Fact]
        public void HelpScreensOpenAndGoBack()
        {
            GameRun.Play(run =>
            {
                run.StartToMainMenu();
                run.Choose("Help & Options");
                menu options = run.Top;
                Assert.Equal("Help & Options", options.Title);

                run.Choose("Tutorial");
                // The tutorial has five pages, tutMenu01 to tutMenu05, each reached by A from the
                // one before; A on the fifth must return to the very same Help & Options menu
                // object.
                for (int page = 1; page <= 5; page++)
                {
                    Assert.Equal("Tutorial", run.Top.Title);
                    Assert.Same(run.Get<menu>("tutMenu0" + page), run.Top);
                    run.Tap(Buttons.A);
                }
                Assert.Same(options, run.Top);

                run.Choose("Controls");
                Assert.Equal("Controls", run.Top.Title);
                Assert.True(run.Get<GameObject>("controllerScreen").active);
                run.Tap(Buttons.B);
                Assert.False(run.Get<GameObject>("controllerScreen").active);

                // These two entries open menus whose titles differ from the entry text; B from
                // each must return to the same options menu instance, not a new one.
                foreach ((string item, string title) in new[] { ("Credits", "Credits"), ("About PrivoTor Studios", "About Us") })
                {
                    run.Choose(item);
                    Assert.Equal(title, run.Top.Title);
                    run.Tap(Buttons.B);
                    Assert.Same(options, run.Top);
                }
            });
        }

        [Fact]
        public void BubbleListShowsTheBubblesInfo()
        {
            GameRun.Play(run =>
            {
                run.StartToMainMenu();
                run.Choose("Help & Options");
                run.Choose("Bubble List");
                run.Choose("Grenade");
                // Two frames let the chosen entry's message appear; for Grenade it is Message(14),
                // titled Grenade, and B closes it without leaving the Bubble List.
                run.Frames(2);
                Assert.Same(run.Message(14), run.ShownMessage);
                Assert.Equal("Grenade", run.ShownMessage.Title);
                run.Tap(Buttons.B);
                Assert.Null(run.ShownMessage);
                Assert.Equal("Bubble List", run.Top.Title);
            });
        }

        [Fact]
        public void SettingsChangeVolumesInStepsWithinBounds()
        {
            GameRun.Play(run =>
            {
                run.StartToMainMenu();
                run.Choose("Help & Options");
                run.Choose("Settings");
                // Sound volume moves in steps of 0.05 from 0.30: right gives 0.35 and left goes
                // back, and ten more lefts, 0.50 below the start, stop at 0.0 instead of going
                // negative.
                run.Tap(Buttons.DPadRight);
                Assert.Equal(0.35, run.Get<double>("soundVol"), 6);
                run.Tap(Buttons.DPadLeft);
                Assert.Equal(0.30, run.Get<double>("soundVol"), 6);
                for (int i = 0; i < 10; i++)
                {
                    run.Tap(Buttons.DPadLeft);
                }
                Assert.Equal(0.0, run.Get<double>("soundVol"), 6);

                // Down moves to the music volume; twenty rights of 0.05 reach the 1.0 ceiling from
                // any start, and the sound volume stays at 0.0.
                run.Tap(Buttons.DPadDown);
                for (int i = 0; i < 20; i++)
                {
                    run.Tap(Buttons.DPadRight);
                }
                Assert.Equal(1.0, run.Get<double>("musicVol"), 6);
                Assert.Equal(0.0, run.Get<double>("soundVol"), 6);
            });
        }

        [Fact]
        public void PlayerOptionsAreTrialLockedAndChangeModelsAndColours()
        {
            AssertTrialLocked(run =>
            {
                run.StartToMainMenu();
                run.Choose("Help & Options");
            }, "Player Options");
            GameRun.PlayPaid(run =>
            {
                run.StartToMainMenu();
                run.Choose("Help & Options");
                run.Choose("Player Options");
                Assert.Equal("Player Options", run.Top.Title);
                // Player 1 starts with model 3, and the preview player fp1 carries the same model
                // number; one A changes p1Mod from 3 to 1.
                run.Choose("Player 1");
                Assert.Equal(3, run.Get<int>("p1Mod"));
                Assert.Equal(3, run.Get<player>("fp1").modelNum);
                run.Tap(Buttons.A);
                Assert.Equal(1, run.Get<int>("p1Mod"));

                // Eight A presses on Player 2 Color, then eight on the entry above it, must never
                // give both players one colour; the first loop checks before each tap and the
                // second after, so the state after every tap is checked.
                run.Choose("Player 2 Color");
                for (int i = 0; i < 8; i++)
                {
                    Assert.NotEqual(run.Get<int>("p1Col"), run.Get<int>("p2Col"));
                    run.Tap(Buttons.A);
                }
                run.Tap(Buttons.DPadUp);
                for (int i = 0; i < 8; i++)
                {
                    run.Tap(Buttons.A);
                    Assert.NotEqual(run.Get<int>("p1Col"), run.Get<int>("p2Col"));
                }
            });
        }

        // In trial mode the entry shows the Trial Mode message over the menu it is in.
        static void AssertTrialLocked(Action<GameRun> toMenu, string entry)
        {
            GameRun.Play(run =>
            {
                toMenu(run);
                // The title is read before choosing, so the check shows that the message opened
                // over that menu and did not replace it.
                string menuTitle = run.Top.Title;
                run.Choose(entry);
                run.Frames(2);
                Assert.Equal("Trial Mode", run.ShownMessage.Title);
                Assert.Equal(menuTitle, run.Top.Title);
            });
        }

        [Fact]
        public void LocalMatchIsWonByThreeRounds()
        {
            GameRun.Play(run =>
            {
                run.StartLocalMatch();
                // The array is read once and its elements are watched as the match runs: 0 is the
                // VS screen, 1 the score screen and 2 the winner screen.
                timedScreen[] screens = run.Get<timedScreen[]>("allTimedScreens");
                Assert.True(screens[0].active);
                // Player one appears under the machine's user name, the signed-in gamer's tag, and
                // the second pad plays as Guest 2.
                Assert.Equal(Environment.UserName + " VS Guest 2", screens[0].text);
                for (int round = 1; round <= 3; round++)
                {
                    run.Until(() => run.Get<bool>("gameOn"), "round " + round);
                    // Holding left walks player 1 into the marshmallow, which scores the round for
                    // player 2; the button is released before the next round starts.
                    run.Pad1.Press(Buttons.DPadLeft);
                    run.Until(() => run.Get<int>("plyr2Score") == round, "player 1 falls into the marshmallow");
                    run.Pad1.Release(Buttons.DPadLeft);
                    // The score screen appears only between rounds; after the third point the
                    // winner screen comes instead.
                    if (round < 3)
                    {
                        run.Until(() => screens[1].active, "the score screen");
                        Assert.Equal(Environment.UserName + ":0  Guest 2:" + round, screens[1].text);
                    }
                }
                run.Until(() => screens[2].active, "the winner screen");
                Assert.Equal("Guest 2 is the Winner!", screens[2].text);
                // When the timed screens end, the match is off, the scores are back to 0 and Local
                // Game is the top menu again.
                run.Until(() => !run.Get<bool>("timedMenu"), "the end of the match");
                run.Frames(2);
                Assert.False(run.Get<bool>("gameOn"));
                Assert.Equal(0, run.Get<int>("plyr2Score"));
                Assert.Equal("Local Game", run.Top.Title);
            });
        }

        [Fact]
        public void PauseResumesAndQuits()
        {
            GameRun.Play(run =>
            {
                run.StartLocalMatch(secondPad: false);
                run.Until(() => run.Get<bool>("gameOn"), "the match");
                run.Tap(Buttons.Start);
                Assert.True(run.Get<bool>("paused"));
                Assert.Equal("PAUSED", run.Top.Title);
                // Start resumes only from the pause menu itself, not from a menu opened above it.
                run.Choose("Help & Options");
                run.Tap(Buttons.Start);
                Assert.Equal("Help & Options", run.Top.Title);
                Assert.True(run.Get<bool>("paused"));
                run.Tap(Buttons.B);
                run.Choose("Resmue Game");
                Assert.True(run.Get<bool>("gameOn"));
                Assert.Equal("Local Game", run.Top.Title);

                run.Tap(Buttons.Start);
                // Quit Game asks first with Message(4); A confirms it, which ends both the match
                // and the pause and returns to Local Game.
                run.Choose("Quit Game");
                run.Frames(2);
                Assert.Same(run.Message(4), run.ShownMessage);
                run.Tap(Buttons.A);
                Assert.False(run.Get<bool>("gameOn"));
                Assert.False(run.Get<bool>("paused"));
                Assert.Equal("Local Game", run.Top.Title);
            });
        }

        [Fact]
        public void UnpluggedPadPausesTheMatch()
        {
            GameRun.Play(run =>
            {
                run.StartLocalMatch();
                run.Until(() => run.Get<bool>("gameOn"), "the match");
                // Unplugging pad 2 mid-match must pause the game and show CONTROLLER LOST over the
                // pause menu; finally plugs the pad back in even if an assertion fails.
                run.Pad2.Unplug();
                try
                {
                    run.Until(() => run.Get<bool>("paused"), "the pause");
                    run.Frames(2);
                    Assert.Equal("CONTROLLER LOST", run.ShownMessage.Title);
                    Assert.Equal("PAUSED", run.Top.Title);
                }
                finally
                {
                    run.Pad2.PlugIn();
                }
                // Five frames let the game see the pad again before A is tapped to dismiss the
                // message.
                run.Frames(5);
                run.Tap(Buttons.A);
                Assert.Null(run.ShownMessage);
            });
        }

        [Fact]
        public void ChangeBubblesIsTrialLockedAndAMatchSpawnsOnlyEnabledBubbles()
        {
            AssertTrialLocked(run => run.StartLocalMatchMenu(), "Change Bubbles");
            GameRun.PlayPaid(run =>
            {
                run.StartLocalMatchMenu();
                run.Choose("Change Bubbles");
                Assert.Equal("Bubble Selector", run.Top.Title);
                bool[] onOff = run.Get<bool[]>("bubbleOnOff");
                string[] names = run.Get<string[]>("bubbleNames");
                // In the selector, A toggles the entry under the cursor (the first, off after one
                // tap), X turns on every bubble except the one named none, and Y turns them all
                // off.
                run.Tap(Buttons.A);
                Assert.False(onOff[0]);
                run.Tap(Buttons.X);
                Assert.All(Enumerable.Range(0, names.Length), i => Assert.Equal(names[i] != "none", onOff[i]));
                run.Tap(Buttons.Y);
                Assert.DoesNotContain(true, onOff);
                // Choosing Lightning then leaves only index 1 on, the value of
                // ePowNames.lightning.
                run.Choose("Lightning");
                Assert.Equal(new[] { 1 }, Enumerable.Range(0, onOff.Length).Where(i => onOff[i]));
                run.Tap(Buttons.B);
                run.Choose("Play!");
                run.Until(() => run.Get<bool>("gameOn"), "the match");
                bubble[] bubbles = run.Get<bubble[]>("bubbleArray");
                HashSet<string> spawned = new HashSet<string>();
                // Up to 1500 frames are watched until any slot in bubbleArray holds a power; the
                // names seen must then be lightning alone, the only bubble enabled.
                for (int frame = 0; frame < 1500 && spawned.Count == 0; frame++)
                {
                    run.Frames(1);
                    spawned.UnionWith(bubbles.Select(b => b.name).Where(name => name != "none"));
                }
                Assert.Equal(new[] { "lightning" }, spawned);
            });
        }

        [Fact]
        public void ChangeModifiersIsTrialLockedAndAMatchUsesThem()
        {
            AssertTrialLocked(run => run.StartLocalMatchMenu(), "Change Modifiers");
            GameRun.PlayPaid(run =>
            {
                run.StartLocalMatchMenu();
                run.Choose("Change Modifiers");
                Assert.Equal("Environment Modifiers", run.Top.Title);
                // Choosing each entry once turns on low gravity, no ropes and the flaming
                // marshmallow; X then clears all four flags.
                run.Choose("Gravity");
                run.Choose("Ropes");
                run.Choose("Marshmallow");
                Assert.True(run.Get<bool>("lowGrav"));
                Assert.True(run.Get<bool>("noRopes"));
                Assert.True(run.Get<bool>("flamingMarsh"));
                run.Tap(Buttons.X);
                Assert.False(run.Get<bool>("lowGrav") || run.Get<bool>("noRopes") || run.Get<bool>("flamingMarsh") || run.Get<bool>("noMarsh"));
                // Y draws each setting at random: both gravities and rope settings and all three marshmallows turn up.
                HashSet<string> drawn = new HashSet<string>();
                // Forty taps cap the loop; 7 outcomes are 2 for gravity, 2 for ropes and 3 for the
                // marshmallow.
                for (int i = 0; i < 40 && drawn.Count < 7; i++)
                {
                    run.Tap(Buttons.Y);
                    drawn.Add("lowGrav " + run.Get<bool>("lowGrav"));
                    drawn.Add("noRopes " + run.Get<bool>("noRopes"));
                    drawn.Add(run.Get<bool>("flamingMarsh") ? "flaming" : run.Get<bool>("noMarsh") ? "no marsh" : "marsh");
                }
                Assert.Equal(7, drawn.Count);
                run.Tap(Buttons.X);

                // With the cursor still on the marshmallow, two A presses from the cleared state
                // pass through flaming and end at noMarsh; each Up then moves one entry higher to
                // set ropes and then gravity.
                run.Tap(Buttons.A);
                run.Tap(Buttons.A);
                Assert.True(run.Get<bool>("noMarsh"));
                Assert.False(run.Get<bool>("flamingMarsh"));
                run.Tap(Buttons.DPadUp);
                run.Tap(Buttons.A);
                run.Tap(Buttons.DPadUp);
                run.Tap(Buttons.A);
                run.Tap(Buttons.B);
                run.Choose("Play!");
                run.Until(() => run.Get<bool>("gameOn"), "the match");
                // Low gravity gives a downward gravity of 0.25, and with no marshmallow every
                // bottom platform sits at y 470 (480 - 10); 120 frames later player 1 is still
                // above 480 and player 2 has not scored.
                Assert.Equal(0.25f, run.Get<Microsoft.Xna.Framework.Vector2>("gravity").Y);
                Assert.True(run.Get<bool>("noRopes"));
                Assert.All(run.Get<GameObject[]>("bottomPlatArray"), plat => Assert.Equal(480 - 10, plat.Pos.Y));
                run.Frames(120);
                Assert.True(run.Get<player>("player1").Pos.Y < 480, "player 1 stands on a bottom platform");
                Assert.Equal(0, run.Get<int>("plyr2Score"));
            });
        }

        [Fact]
        public void LiveGameHostsAndJoins()
        {
            GameRun.PlayPaid(run =>
            {
                run.StartToMainMenu();
                run.Choose("New Game");
                run.Choose("LIVE Game");
                run.Frames(2);
                // LIVE Game first shows Message(7); Y on it makes the game host a session, which
                // the test then finds under the machine's user name.
                Assert.Same(run.Message(7), run.ShownMessage);
                run.Tap(Buttons.Y);
                NetworkSession hosted = run.Get<NetworkSession>("networkSession");
                Assert.True(hosted.IsHost);

                // Find and Join run on the test's thread and connect to the game's listener; using
                // disposes the collection.
                using (AvailableNetworkSessionCollection found = NetworkSession.Find(NetworkSessionType.PlayerMatch, 1, null))
                {
                    Assert.Equal(Environment.UserName, found[0].HostGamertag);
                    NetworkSession peer = NetworkSession.Join(found[0]);
                    try
                    {
                        // The host adds the joiner only when the game's own Update applies the
                        // join, so the test waits frames instead of checking at once.
                        run.Until(() => hosted.AllGamers.Count == 2, "the peer in the lobby");
                        run.Frames(2);
                        menu lobby = run.Get<menu>("lobby");
                        // Lobby entries 2 and 3 show each gamer's ready flag; setting the peer
                        // ready reaches the host as a Ready message and changes only entry 3.
                        Assert.EndsWith("| Not Ready", lobby.menuItems[2].title);
                        Assert.EndsWith("| Not Ready", lobby.menuItems[3].title);

                        peer.LocalGamers[0].IsReady = true;
                        run.Until(() => hosted.RemoteGamers[0].IsReady, "the peer is ready");
                        run.Frames(2);
                        Assert.EndsWith("| Not Ready", lobby.menuItems[2].title);
                        Assert.EndsWith("| Ready", lobby.menuItems[3].title);
                        // With everyone ready, A starts the game: the host's state is Playing at
                        // once, and within three frames the peer has both a packet whose first
                        // value is -20 and the Playing state.
                        run.Tap(Buttons.A);
                        Assert.Equal(NetworkSessionState.Playing, hosted.SessionState);
                        run.Frames(3);
                        Assert.Contains(GameRun.Received(peer), packet => packet[0] == -20);
                        Assert.Equal(NetworkSessionState.Playing, peer.SessionState);

                        run.Until(() => run.Get<bool>("gameOn"), "the match");
                        // The same rule for Start in the pause menu is checked here for a live
                        // match.
                        run.Tap(Buttons.Start);
                        run.Choose("Help & Options");
                        run.Tap(Buttons.Start);
                        Assert.Equal("Help & Options", run.Top.Title);
                        run.Tap(Buttons.B);
                        // Quitting a live match asks with Message(1), not Message(4); after A the
                        // peer receives a packet whose first value is 6, and the game later drops
                        // its session.
                        run.Choose("Quit Game");
                        run.Frames(2);
                        Assert.Same(run.Message(1), run.ShownMessage);
                        run.Tap(Buttons.A);
                        run.Frames(2);
                        Assert.Contains(GameRun.Received(peer), packet => packet[0] == 6);
                        // finally disposes the peer even when an assertion fails.
                        run.Until(() => run.Get<NetworkSession>("networkSession") == null, "the host leaves the session");
                    }
                    finally
                    {
                        peer.Dispose();
                    }
                }

                // Then the roles swap: the test hosts and the game joins through LIVE Game, whose
                // Open Games menu lists the host as the user name followed by 's game.
                using (NetworkSession host = NetworkSession.Create(NetworkSessionType.PlayerMatch, 1, 2))
                {
                    run.Tap(Buttons.B);
                    Assert.Equal("Game Type", run.Top.Title);
                    run.Choose("LIVE Game");
                    Assert.Equal("Open Games", run.Top.Title);
                    Assert.Equal(Environment.UserName + "'s game", run.Top.menuItems[0].title);
                    run.Tap(Buttons.A);
                    NetworkSession joined = run.Get<NetworkSession>("networkSession");
                    Assert.False(joined.IsHost);
                    // Nothing else calls Update on the test's session, so this call applies the
                    // join before RemoteGamers is checked.
                    host.Update();
                    Assert.Single(host.RemoteGamers);

                    // The host starts and sends its world: no holes, ropes 2 to 5, its player's model and colour.
                    host.StartGame();
                    // For rope 3 the four vectors are (300,109), (2,160), (296,100) and (296,264);
                    // the last check reads (300,109) back as ropeArray[3].Pos.
                    PacketWriter world = new PacketWriter();
                    world.Write(-20);
                    world.Write(-10);
                    for (int rope = 2; rope < 6; rope++)
                    {
                        world.Write(new Vector2(100 * rope, 109));
                        world.Write(new Vector2(2, 160));
                        world.Write(new Vector2(100 * rope - 4, 100));
                        world.Write(new Vector2(100 * rope - 4, 264));
                    }
                    world.Write(-50);
                    world.Write(1);
                    world.Write(2);
                    host.LocalGamers[0].SendData(world, SendDataOptions.ReliableInOrder);
                    run.Until(() => run.Get<bool>("timedMenu"), "the VS screen on the joined side");
                    // Both sides run under the same user name, so the VS screen names it twice.
                    Assert.Equal(Environment.UserName + " VS " + Environment.UserName, run.Get<timedScreen[]>("allTimedScreens")[0].text);
                    run.Until(() => run.Get<bool>("gameOn"), "the match on the joined side");
                    Assert.Equal(new Vector2(300, 109), run.Get<GameObject[]>("ropeArray")[3].Pos);
                }
            });
        }

        [Fact]
        public void LiveQuickmatchJoinsWhatItFinds()
        {
            GameRun.PlayPaid(run =>
            {
                run.StartToMainMenu();
                run.Choose("New Game");
                run.Choose("LIVE Quickmatch");
                run.Frames(2);
                // With nobody hosting, Find comes back empty, so Quickmatch shows Message(31), No
                // Games; once the test hosts, A tapped again finds and joins that session.
                Assert.Same(run.Message(31), run.ShownMessage);
                Assert.Equal("No Games", run.ShownMessage.Title);
                run.Tap(Buttons.A);
                Assert.Null(run.ShownMessage);

                using (NetworkSession host = NetworkSession.Create(NetworkSessionType.PlayerMatch, 1, 2))
                {
                    run.Tap(Buttons.A);
                    NetworkSession joined = run.Get<NetworkSession>("networkSession");
                    Assert.False(joined.IsHost);
                    // Update applies the join on the test's side, so RemoteGamers holds exactly
                    // the game.
                    host.Update();
                    Assert.Single(host.RemoteGamers);
                }
            });
        }
    }
}
