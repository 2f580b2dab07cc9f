/*
 * Checks the game's rules by running a real game through GameRun: each fact starts the game,
 * drives it with the virtual pads or by setting private fields and calling private methods by
 * name, then asserts on what the game holds afterwards. StartLocalMatch and NoBubbles bring a
 * match to a quiet start, so random bubbles cannot change players' states or powers while a script
 * watches them. The networked facts play the game as host or client and use a second
 * NetworkSession in the same process as the other side, reading its packets with GameRun.Received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using mduel;
using Xunit;

namespace MduelTests
{
    // The rules the game's features rest on, each group through a running game.
    public class RuleTests
    {
        /// <summary>
        /// Brings a script to a running local match; by default pad 2 stays out, so player 2 plays
        /// without input.
        /// </summary>
        static void StartLocalMatch(GameRun run, bool secondPad = false)
        {
            run.StartLocalMatch(secondPad);
            // Choosing "Play!" goes through the VS screen first, so frames pass until gameOn turns
            // true.
            run.Until(() => run.Get<bool>("gameOn"), "the match");
            NoBubbles(run);
        }

        /// <summary>
        /// Turns every bubble kind off and empties each bubble slot, so no pickup can arrive during
        /// a script or is already on screen.
        /// </summary>
        static void NoBubbles(GameRun run)
        {
            Array.Fill(run.Get<bool[]>("bubbleOnOff"), false);
            foreach (bubble b in run.Get<bubble[]>("bubbleArray"))
            {
                b.name = "none";
            }
        }

        [Fact]
        public void MenusPageAfterTwentyItemsUseTwoColumnsAndWrapAround()
        {
            // Built outside the game: its layout is fixed when items are added, so the first
            // asserts need no running game.
            menu paged = new menu("Paged", new Vector2(50, 30), new Vector2(750, 450), "main", 30, null);
            for (int i = 0; i < 23; i++)
            {
                // Item 5 is "none", which the asserts below show is not added: 22 items remain and
                // every slot from 5 on holds the next number, so slot 20 holds "item21".
                paged.addMenuObject(i == 5 ? "none" : "item" + i, "f", i);
            }
            // Slots 0 and 9 share x 95 and lie 270 apart, 30 per row, so a column holds ten; slot
            // 10 starts a second column at x 395, and slot 20 begins page 2 back at the first
            // spot.
            Assert.Equal(new Vector2(95, 90), paged.menuItems[0].pos);
            Assert.Equal(new Vector2(95, 360), paged.menuItems[9].pos);
            Assert.Equal(new Vector2(395, 90), paged.menuItems[10].pos);
            Assert.Equal(1, paged.menuItems[19].pageNum);
            Assert.Equal("item21", paged.menuItems[20].title);
            Assert.Equal(2, paged.menuItems[20].pageNum);
            Assert.Equal(new Vector2(95, 90), paged.menuItems[20].pos);
            Assert.Equal(2, paged.page);

            GameRun.Play(run =>
            {
                run.StartToMainMenu();
                // The paged menu drawn: "RB:Next" at its top right, where a one-page menu shows nothing.
                paged.tex2D = run.Top.tex2D;
                Color[] pixels = new Color[800 * 480];
                // Drawing needs the game's graphics device, so it runs on the game's thread;
                // `pixels` is filled there before OnGameThread returns.
                run.OnGameThread(() =>
                {
                    GraphicsDevice device = run.Game.GraphicsDevice;
                    using (RenderTarget2D target = new RenderTarget2D(device, 800, 480))
                    using (SpriteBatch batch = new SpriteBatch(device))
                    {
                        device.SetRenderTarget(target);
                        batch.Begin();
                        paged.Draw(batch, run.Get<SpriteFont>("font"));
                        batch.End();
                        device.SetRenderTarget(null);
                        target.GetData(pixels);
                    }
                });
                // Pixel i lies at x = i % 800 and y = i / 800, so this searches the box x 690–739,
                // y 40–61 for a drawn pixel with a green value above 100.
                Assert.Contains(pixels.Where((pixel, i) => i % 800 >= 690 && i % 800 < 740 && i / 800 >= 40 && i / 800 < 62), pixel => pixel.G > 100);

                // Up from the first item wraps to item 3, the main menu's last, and down from
                // there wraps back to 0.
                run.Tap(Buttons.DPadUp);
                Assert.Equal(3, run.Top.current);
                run.Tap(Buttons.DPadDown);
                Assert.Equal(0, run.Top.current);

                run.Choose("Help & Options");
                run.Choose("Bubble List");
                menu list = run.Top;
                Assert.Equal("Bubble List", list.Title);
                // The Bubble List wraps within a column: up from 0 lands on 9, the foot of the
                // first column, and up from 10 lands on 17, the last item of the second.
                run.Tap(Buttons.DPadUp);
                Assert.Equal(9, list.current);
                run.Tap(Buttons.DPadDown);
                Assert.Equal(0, list.current);
                // Right and left move between columns on the same row: 0 goes to 10 and back to 0.
                run.Tap(Buttons.DPadRight);
                Assert.Equal(10, list.current);
                run.Tap(Buttons.DPadUp);
                Assert.Equal(17, list.current);
                run.Tap(Buttons.DPadDown);
                Assert.Equal(10, list.current);
                run.Tap(Buttons.DPadLeft);
                Assert.Equal(0, list.current);
                // The right shoulder moves to the next page; curPage counts from 0, so 1 is the
                // second page.
                run.Tap(Buttons.RightShoulder);
                Assert.Equal(1, list.curPage);
            });
        }

        /// <summary>
        /// Text must hold at least one line break, so a one-line string fails even when it is
        /// narrow; trailing spaces are trimmed before measuring because they draw nothing.
        /// </summary>
        static void AssertLinesFit(string text, SpriteFont font, float width)
        {
            Assert.Contains("\n", text);
            foreach (string line in text.Split('\n'))
            {
                Assert.True(font.MeasureString(line.TrimEnd()).X <= width, "too wide: " + line);
            }
        }

        [Fact]
        public void MessagesAndTimedScreensWrapTheirText()
        {
            GameRun.Play(run =>
            {
                run.StartToMainMenu();
                // Exit opens the confirm as message 0 rather than leaving the game, so the script
                // can still read the message.
                run.Choose("Exit");
                run.Frames(2);
                SpriteFont font = run.Get<SpriteFont>("font");
                message confirm = run.Message(0);
                // The message text is private, so it is read by reflection both before and after
                // messageText replaces it.
                FieldInfo textField = typeof(message).GetField("text", BindingFlags.Instance | BindingFlags.NonPublic);
                string text = (string)textField.GetValue(confirm);
                // Removing the breaks and trimming gives back the sentence, so wrapping only
                // inserts line breaks around words without changing them.
                Assert.Equal("Are you sure you want to exit the game and return to your game library?", text.Replace("\n", "").Trim());
                // Lines must fit 40 pixels inside the message's box, measured with the game's own
                // font.
                AssertLinesFit(text, font, confirm.bottomRight.X - confirm.topLeft.X - 40);
                // New text for a message already shown is wrapped too.
                confirm.messageText(string.Join(" ", Enumerable.Repeat("Marshmallow", 20)), null);
                run.Frames(2);
                text = (string)textField.GetValue(confirm);
                AssertLinesFit(text, font, confirm.bottomRight.X - confirm.topLeft.X - 40);

                // A timed screen wraps within 700 of its 800-pixel width.
                timedScreen screen = new timedScreen(string.Join(" ", Enumerable.Repeat("Marshmallow", 20)), 800, 480, font);
                AssertLinesFit(screen.text, font, 700);

                // The about menu's first item holds its body text, which must fit 80 pixels inside
                // the menu's box.
                menu about = run.Get<menu>("about");
                AssertLinesFit(about.menuItems[0].title, font, about.bottomRight.X - about.topLeft.X - 80);
            });
        }

        [Fact]
        public void BubblesSpawnOnlyWhenEnabledAndBounceUntilTheyExpire()
        {
            GameRun.Play(run =>
            {
                StartLocalMatch(run);
                bubble[] bubbles = run.Get<bubble[]>("bubbleArray");
                bool[] onOff = run.Get<bool[]>("bubbleOnOff");
                // With every kind off, a spawn leaves slot 0 empty.
                Array.Fill(onOff, false);
                bubbles[0].name = "none";
                run.Call("spawnBubble", 0);
                Assert.Equal("none", bubbles[0].name);

                // Only kind 17 is on; a spawn need not succeed on each call, so up to 500 tries
                // are allowed, and any bubble that appears must be a nuke.
                onOff[17] = true;
                for (int i = 0; i < 500 && bubbles[0].name == "none"; i++)
                {
                    run.Call("spawnBubble", 0);
                }
                Assert.Equal("nuke", bubbles[0].name);
                Assert.True(bubbles[0].active);
                Assert.NotEqual(0, bubbles[0].Vel.X);
                Assert.NotEqual(0, bubbles[0].Vel.Y);
                // One movement step sets the sprite frame; the test expects row 17 at 46 pixels a
                // row, 782.
                bubbles[0].handleSpriteMovement(new GameTime());
                Assert.Equal(17 * 46, bubbles[0].sourceRect.Y);

                bubble b = bubbles[1];
                b.name = "gun";
                b.spawn();
                // Two pixels from the right edge at 800 and moving right by 4, one update reverses
                // X and counts one wall hit.
                b.Pos = new Vector2(798, 200);
                b.Vel = new Vector2(4, 0);
                b.Update(800, 480, false);
                Assert.Equal(-4, b.Vel.X);
                Assert.Equal(1, b.wallhits);

                // Near the bottom and moving down, the third argument decides the floor: with true
                // the bubble keeps going, with false it bounces back up.
                b.Pos = new Vector2(400, 419);
                b.Vel = new Vector2(0, 4);
                b.Update(800, 480, true);
                Assert.Equal(4, b.Vel.Y);
                b.Update(800, 480, false);
                Assert.Equal(-4, b.Vel.Y);

                // A wall hit with eight already counted removes the bubble, setting its name back
                // to "none".
                b.wallhits = 8;
                b.Pos = new Vector2(1, 200);
                b.Vel = new Vector2(-4, 0);
                b.Update(800, 480, false);
                Assert.Equal("none", b.name);
            });
        }

        [Fact]
        public void PlayersJumpDuckRollAndClimbRopes()
        {
            GameRun.Play(run =>
            {
                StartLocalMatch(run);
                player p1 = run.Get<player>("player1");
                // Players drop in at the start of a match, so each script first waits until player
                // 1 stands.
                run.Until(() => p1.state == "standing", "player 1 lands");

                // A held while standing gives a standing jump with upward (negative Y) speed.
                run.Pad1.Press(Buttons.A);
                run.Until(() => p1.state == "sJump", "a standing jump");
                Assert.True(p1.Vel.Y < 0);
                run.Pad1.Release(Buttons.A);
                run.Until(() => p1.state == "standing", "player 1 lands again");

                run.Pad1.Press(Buttons.B);
                run.Until(() => p1.state == "duck", "a duck");
                run.Pad1.Release(Buttons.B);
                run.Until(() => p1.state == "standing", "standing up");

                GameObject rope = run.Get<GameObject[]>("ropeArray")[0];
                // Placing the player at the rope's x lets the game itself switch the state to
                // "rope"; up then starts the climb.
                p1.Pos = new Vector2(rope.Pos.X, 350);
                run.Until(() => p1.state == "rope", "player 1 at the rope");
                run.Pad1.Press(Buttons.DPadUp);
                run.Until(() => p1.state == "onRope", "climbing");
                float y = p1.Pos.Y;
                run.Frames(5);
                run.Pad1.Release(Buttons.DPadUp);
                Assert.True(p1.Pos.Y < y, "player 1 climbs up");
                // While climbing, the player's x is held one pixel right of the rope's.
                Assert.Equal(rope.Pos.X + 1, p1.Pos.X);

                // Moved off the rope and set falling, player 1 needs the game to land him before
                // rolling.
                p1.Pos = new Vector2(120, 350);
                p1.state = "falling";
                run.Until(() => p1.state == "standing", "player 1 back on the ground");
                // Right held for three frames before B, so the duck roll starts while moving and
                // goes right at 3 per frame.
                run.Pad1.Press(Buttons.DPadRight);
                run.Frames(3);
                run.Pad1.Press(Buttons.B);
                run.Until(() => p1.state == "duckRoll", "a roll");
                Assert.Equal(3, p1.Vel.X);
                run.Pad1.Release(Buttons.B);
                run.Pad1.Release(Buttons.DPadRight);
            });
        }

        [Fact]
        public void PlatKillRemovesPlatformsAndVictoryScoresOncePerRound()
        {
            GameRun.Play(run =>
            {
                StartLocalMatch(run);
                GameObject[] plats = run.Get<GameObject[]>("platArray");
                // The search starts at slot 16 and finds the first platform there or later.
                int id = Array.FindIndex(plats, 16, plat => plat != null);
                // The first flag picks the bottom row: false removes a platform and its collision
                // box from the upper arrays, true from the bottom ones.
                run.Call("platKill", id, false, false);
                Assert.Null(plats[id]);
                Assert.Null(run.Get<GameObject[]>("platColArray")[id]);
                run.Call("platKill", 3, true, false);
                Assert.Null(run.Get<GameObject[]>("bottomPlatArray")[3]);
                Assert.Null(run.Get<GameObject[]>("bottomPlatColArray")[3]);

                run.Until(() => run.Get<player>("player2").state == "standing", "player 2 lands");
                // Two victories in one round: the first scores and marks player 2 dying, and the
                // second scores nothing.
                run.Call("victory", 1);
                run.Call("victory", 2);
                Assert.Equal(1, run.Get<int>("plyr1Score"));
                Assert.Equal(0, run.Get<int>("plyr2Score"));
                Assert.True(run.Get<player>("player2").dying);
                run.Frames(2);
                // A later victory in the same round still scores nothing, and the score screen
                // shows the local user's name against "Guest 2".
                run.Call("victory", 1);
                Assert.Equal(1, run.Get<int>("plyr1Score"));
                run.Until(() => run.Get<bool>("timedMenu"), "the score screen");
                Assert.Equal(Environment.UserName + ":1  Guest 2:0", run.Get<timedScreen[]>("allTimedScreens")[1].text);
            });
        }

        // When a platform goes, the game rechecks who stands where: a player climbing a rope through a platform stays on it,
        // and the other player lands again.
        [Fact]
        public void APlatformLossLeavesClimbersOnTheirRopes()
        {
            GameRun.Play(run =>
            {
                // Pad 2 joins so that player 2's rope climb can be driven.
                StartLocalMatch(run, secondPad: true);
                player p1 = run.Get<player>("player1");
                player p2 = run.Get<player>("player2");
                run.Until(() => p1.state == "standing" && p2.state == "standing", "both players land");

                GameObject rope = run.Get<GameObject[]>("ropeArray")[1];
                p2.Pos = new Vector2(rope.Pos.X, 350);
                run.Until(() => p2.state == "rope", "player 2 at the rope");
                run.Pad2.Press(Buttons.DPadUp);
                // The rope runs through a top-row platform, whose edge is at y 76.
                run.Until(() => p2.Pos.Y < 64, "player 2 climbs to the top row");
                // Setting recheck makes the game recheck who stands where on the next frame, as
                // when a platform goes; the flag is cleared again after it runs.
                run.Set("recheck", true);
                run.Frames(1);
                // Player 2 is above the top-row platform's edge and still climbing, so the recheck
                // must not land him on it.
                Assert.Equal("onRope", p2.state);
                run.Frames(2);
                run.Pad2.Release(Buttons.DPadUp);
                Assert.False(run.Get<bool>("recheck"));
                Assert.Equal("standing", p1.state);
            });
        }

        // Draws from the top of each range; the hole count of a row is 3 and 5 in turn.
        class TopDraws : Random
        {
            /// <summary>
            /// Counts the 3-to-6 draws, so that rows take 3 and 5 holes in turn.
            /// </summary>
            int holeCounts;
            /// <summary>
            /// Counts the draws made for each lower bound, so that each range steps down on its
            /// own.
            /// </summary>
            readonly Dictionary<int, int> draws = new Dictionary<int, int>();

            public override int Next(int minValue, int maxValue)
            {
                if (minValue == 3 && maxValue == 6)
                {
                    // The first row gets 3 holes, the second 5, the third 3, and so on.
                    return holeCounts++ % 2 == 0 ? 3 : 5;
                }
                draws[minValue] = draws.GetValueOrDefault(minValue) + 1;
                // Steps down from the top of the range and wraps: for Next(0, 4) the draws are 3,
                // 2, 1, 0, then 3 again.
                return maxValue - 1 - (draws[minValue] - 1) % (maxValue - minValue);
            }
        }

        [Fact]
        public void EachMiddleRowGetsItsOwnDrawOfHoles()
        {
            GameRun.Play(run =>
            {
                StartLocalMatch(run);
                // The game's random source is swapped first, so the world rebuilt by resetContent
                // and populateWorld uses these draws.
                run.Set("rnd", new TopDraws());
                run.Call("resetContent");
                run.Call("populateWorld");
                GameObject[] plats = run.Get<GameObject[]>("platArray");
                int[] holes = Enumerable.Range(0, plats.Length).Where(i => plats[i] == null).ToArray();
                // Three rows with three, five and three holes, following the 3, 5, 3 alternation
                // above.
                Assert.Equal(new[] { 31, 32, 33, 47, 48, 49, 50, 51, 67, 68, 69 }, holes);
            });
        }

        [Fact]
        public void TheLaserAndTntStrikeByTheirRules()
        {
            GameRun.Play(run =>
            {
                StartLocalMatch(run, secondPad: true);
                player p1 = run.Get<player>("player1");
                player p2 = run.Get<player>("player2");
                run.Until(() => p1.state == "standing" && p2.state == "standing", "both players land");

                // TNT whose fuse ends in the air, by the screen's left edge, destroys no platform.
                GameObject[] plats = run.Get<GameObject[]>("platArray");
                singleAnim tnt = run.Get<singleAnim>("p1tnt");
                // The TNT is put in the air at the screen's left edge with no speed, then frames
                // run until it is no longer active.
                tnt.Pos = new Vector2(15, 100);
                tnt.Vel = Vector2.Zero;
                tnt.active = true;
                for (int i = 0; i < 100 && tnt.active; i++)
                {
                    // The game runs without a fixed time step, so sleeping between frames lets
                    // real time pass and the fuse burn down in about 100 frames at most.
                    Thread.Sleep(50);
                    run.Frames(1);
                }
                Assert.True(tnt.Pos.Y < 300, "the fuse ended in the air");
                Assert.NotNull(plats[0]);

                // Facing left, the laser fires on its own frames, not at once after a long frame.
                run.Pad1.Press(Buttons.DPadLeft);
                run.Frames(2);
                run.Pad1.Release(Buttons.DPadLeft);
                run.Until(() => p1.state == "standing", "player 1 stops");
                p1.power = "gun";
                p1.bullets = 3;
                run.Pad1.Press(Buttons.X);
                // The sleep makes the next frame a long one; after it the player is in gunFire but
                // not yet firing, and the shot comes on later frames.
                Thread.Sleep(200);
                run.Frames(1);
                run.Pad1.Release(Buttons.X);
                Assert.Equal("gunFire", p1.state);
                Assert.False(p1.firing);
                run.Until(() => p1.bullets == 2, "the shot");

                // A player rolling just above the shot is hit on the crouch box.
                run.Until(() => p1.state == "standing", "player 1 stands");
                p1.facing = "right";
                p1.firing = true;
                // Player 2 is put 200 to the right and 15 above while rolling, so player1Fire,
                // called directly, must hit him and score.
                p2.Pos = new Vector2(p1.Pos.X + 200, p1.Pos.Y - 15);
                p2.state = "duckRoll";
                run.Call("player1Fire");
                Assert.Equal(1, run.Get<int>("plyr1Score"));
            });
        }

        /// <summary>
        /// Listed in id order from 1: a state's id is its index plus one.
        /// </summary>
        static readonly string[] stateNames =
        {
            "standing", "falling", "onRope", "ropeBottom", "ropeTop", "sJump", "bump", "gunFire",
            "duckRoll", "jump", "dying", "duck", "rope", "death", "dead",
        };

        /// <summary>
        /// Listed in id order from 1; the asserts below check each against the ePowNames values,
        /// where nuke is 15.
        /// </summary>
        static readonly string[] powerNames =
        {
            "gun", "lightning", "grenade", "pMine", "sPuck", "aStrike", "tnt", "parachute", "pShield",
            "transport", "invisible", "abilitykill", "jumpboots", "platkill", "nuke", "skull", "freeze", "swap",
        };

        [Fact]
        public void HostAndClientAgreeOnStateAndPowerIds()
        {
            for (int id = 1; id <= powerNames.Length; id++)
            {
                Assert.Equal(id, (int)Enum.Parse<ePowNames>(powerNames[id - 1]));
            }
            // The LIVE menu is behind the trial check, so these facts run as paid.
            GameRun.PlayPaid(run =>
            {
                using (NetworkSession peer = run.HostLiveGame())
                {
                    // The host starts the match with A only after the peer is ready.
                    peer.LocalGamers[0].IsReady = true;
                    run.Until(() => run.Get<NetworkSession>("networkSession").RemoteGamers[0].IsReady, "the peer is ready");
                    run.Tap(Buttons.A);
                    run.Until(() => run.Get<bool>("gameOn"), "the match");
                    NoBubbles(run);
                    player p1 = run.Get<player>("player1");
                    player p2 = run.Get<player>("player2");
                    PacketWriter writer = new PacketWriter();

                    for (int id = 1; id <= stateNames.Length; id++)
                    {
                        // Packets of type 7 carry a position, a speed, a state id and a further
                        // int; each state id in turn must appear as player 2's state.
                        writer.Write(7);
                        writer.Write(new Vector2(10, 120));
                        writer.Write(Vector2.Zero);
                        writer.Write(id);
                        writer.Write(5);
                        peer.LocalGamers[0].SendData(writer, SendDataOptions.ReliableInOrder, peer.Host);
                        run.Until(() => p2.state == stateNames[id - 1], "player 2 state " + id, 300);
                    }
                    for (int id = 0; id <= powerNames.Length; id++)
                    {
                        // Packets of type 11 carry a power id; id 0 must leave player 2 with no
                        // power.
                        writer.Write(11);
                        writer.Write(id);
                        peer.LocalGamers[0].SendData(writer, SendDataOptions.ReliableInOrder, peer.Host);
                        string name = id == 0 ? "none" : powerNames[id - 1];
                        run.Until(() => p2.power == name, "player 2 power " + name, 300);
                    }

                    run.Until(() => p1.state == "standing", "player 1 stands");
                    // This call drains the packets already sent, so only those from the next two
                    // frames are read.
                    GameRun.Received(peer);
                    run.Frames(2);
                    List<int> state = GameRun.Received(peer).Last(packet => packet[0] == 2);
                    // Received splits packets into 4-byte ints, so after the type come two
                    // Vector2s as four ints, and int 5 holds the state id, as in the packets sent
                    // above.
                    Assert.Equal(Array.IndexOf(stateNames, p1.state) + 1, state[5]);

                    bubble nuke = run.Get<bubble[]>("bubbleArray")[0];
                    // A nuke bubble is placed on player 1 with no speed, so the next frames pick
                    // it up.
                    nuke.name = "nuke";
                    nuke.active = true;
                    nuke.Pos = p1.Pos;
                    nuke.Vel = Vector2.Zero;
                    run.Until(() => p1.power == "nuke", "player 1 picks up the nuke");
                    run.Frames(2);
                    // The pickup must reach the peer as type 11 followed directly by 15, the
                    // nuke's id.
                    Assert.Contains(GameRun.Received(peer), packet => Enumerable.Range(1, packet.Count - 1).Any(i => packet[i - 1] == 11 && packet[i] == 15));
                }
            });
        }

        // The quit confirm is open on one side when the other side leaves: the game drops the session, and A then answers nothing.
        [Fact]
        public void LeavingPeerClosesTheQuitConfirm()
        {
            GameRun.PlayPaid(run =>
            {
                using (NetworkSession peer = run.HostLiveGame())
                {
                    // B on the host's screen opens message 1, the quit confirm.
                    run.Tap(Buttons.B);
                    Assert.Same(run.Message(1), run.ShownMessage);
                }
                // Leaving the using block disposes the peer, so the host must notice its departure
                // and drop the session.
                run.Until(() => run.Get<NetworkSession>("networkSession") == null, "the host drops the session");
                Assert.Same(run.Message(2), run.ShownMessage);
                // Answering message 2 with A leads to the Open Games menu.
                run.Tap(Buttons.A);
                Assert.Equal("Open Games", run.Top.Title);

                // Now the test hosts the session, and the game joins it through Open Games as the
                // client.
                using (NetworkSession host = NetworkSession.Create(NetworkSessionType.PlayerMatch, 1, 2))
                {
                    run.Tap(Buttons.X);
                    run.Tap(Buttons.A);
                    Assert.False(run.Get<NetworkSession>("networkSession").IsHost);
                    run.Tap(Buttons.B);
                    Assert.Same(run.Message(1), run.ShownMessage);
                }
                run.Until(() => run.Get<NetworkSession>("networkSession") == null, "the joined side drops the session");
                // After the joined side drops the session, A must not act on the closed confirm,
                // so the game keeps running.
                run.Tap(Buttons.A);
                Assert.False(run.Ended);
            });
        }
    }
}
