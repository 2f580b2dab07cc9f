using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using mduel;
using Pads;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MduelTests
{
    // Runs a real Game1 with Run() on the test's thread, as Program.Main does, and drives it frame by frame
    // from the test's script on a second thread. The game waits at the end of each Update while the script
    // looks at it or presses the virtual pads, so the two never run at once.
    public sealed class GameRun
    {
        /// <summary>
        /// Created once per process and shared by every test, so each run first releases all their
        /// buttons.
        /// </summary>
        static VirtualPad pad1, pad2;
        static readonly Buttons[] buttons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
        };

        /// <summary>
        /// toGame lets the game finish one Update; toScript hands control back to the script after
        /// it.
        /// </summary>
        readonly SemaphoreSlim toScript = new SemaphoreSlim(0), toGame = new SemaphoreSlim(0);
        readonly Action<GameRun> script;
        Thread thread;
        /// <summary>
        /// Written on one thread and read on the other.
        /// </summary>
        volatile bool done, ended;
        Action onGameThread;
        Exception failure;

        public Game1 Game { get; }
        public VirtualPad Pad1 => pad1;
        public VirtualPad Pad2 => pad2;
        // The game left Run() by itself.
        public bool Ended => ended;

        GameRun(Action<GameRun> script)
        {
            this.script = script;
            Game = new Game1();
            if (pad1 == null)
            {
                // Once per process, after MonoGame has initialised SDL.
                pad1 = new VirtualPad();
                pad2 = new VirtualPad();
            }
            foreach (Buttons button in buttons)
            {
                pad1.Release(button);
                pad2.Release(button);
            }
            // Frames run back to back, without timing or vsync, so a script counts frames and
            // never waits on real time.
            Game.IsFixedTimeStep = false;
            ((GraphicsDeviceManager)Game.Services.GetService(typeof(IGraphicsDeviceManager))).SynchronizeWithVerticalRetrace = false;
            Game.Components.Add(new Driver(this));
        }

        public static void Play(Action<GameRun> script)
        {
            new GameRun(script).Execute();
        }

        // Behind the trial check: the game is paid for this script only.
        public static void PlayPaid(Action<GameRun> script)
        {
            Guide.IsTrialMode = false;
            try
            {
                Play(script);
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        void Execute()
        {
            // Blocks until the game exits, either when the script ends or when the game quits by
            // itself.
            Game.Run();
            // As when the game's process ends: its LIVE session closes.
            Get<NetworkSession>("networkSession")?.Dispose();
            ended = true;
            // Wakes a script waiting in Frames; with ended set it asks for no more frames.
            toScript.Release();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the script did not finish");
            if (failure != null)
            {
                // Rethrown on the test's thread with its original stack, so xUnit reports the
                // script's failure.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        void RunScript()
        {
            try
            {
                script(this);
            }
            catch (Exception e)
            {
                // Caught here, since an exception on this thread would not fail the test.
                failure = e;
            }
            done = true;
            // Wakes the game so it can exit; otherwise it would wait in Update forever.
            toGame.Release();
        }

        class Driver : GameComponent
        {
            readonly GameRun run;

            public Driver(GameRun run) : base(run.Game)
            {
                this.run = run;
            }

            public override void Update(GameTime gameTime)
            {
                // Once the script is done, the game runs on to Exit without waiting.
                if (run.done)
                {
                    return;
                }
                // The first Update starts the script; later ones hand the finished frame back to
                // it.
                if (run.thread == null)
                {
                    run.thread = new Thread(run.RunScript);
                    run.thread.Start();
                }
                else
                {
                    run.toScript.Release();
                }
                run.toGame.Wait();
                // Runs between frames, while the script waits on toScript.
                run.onGameThread?.Invoke();
                run.onGameThread = null;
                if (run.done)
                {
                    Game.Exit();
                }
            }
        }

        // ---- what a script does ----

        public void Frames(int count)
        {
            for (int i = 0; i < count && !ended; i++)
            {
                toGame.Release();
                // Fails instead of hanging when the game neither gives a frame nor ends.
                if (!toScript.Wait(TimeSpan.FromSeconds(30)))
                {
                    throw new TimeoutException("the game stopped giving frames");
                }
            }
        }

        // Runs the action on the game's thread, where its graphics device is current, then one frame.
        public void OnGameThread(Action action)
        {
            onGameThread = action;
            Frames(1);
        }

        public void Until(Func<bool> condition, string what, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                Frames(1);
            }
            // Checked again, since the loop can stop at maxFrames with the condition still false.
            Assert.True(condition(), "never: " + what);
        }

        public void Tap(VirtualPad pad, Buttons button)
        {
            pad.Press(button);
            // Each state is held for two frames so the game sees the press and the release as
            // separate changes.
            Frames(2);
            pad.Release(button);
            Frames(2);
        }

        public void Tap(Buttons button) => Tap(pad1, button);

        public T Get<T>(string field) => (T)Field(field).GetValue(Game);

        public void Set(string field, object value) => Field(field).SetValue(Game, value);

        public object Call(string method, params object[] args)
        {
            return typeof(Game1).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Game, args);
        }

        static FieldInfo Field(string name)
        {
            // Only non-public instance fields are found; a wrong name throws rather than giving
            // null.
            return typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) ?? throw new ArgumentException(name);
        }

        // The menu on top of the stack, the one the pads drive.
        internal menu Top
        {
            get
            {
                menu[] menus = Get<menu[]>("activeMenuArray");
                int i = 0;
                // The stack fills from index 0, so the top is the last entry before the first
                // null.
                while (i + 1 < menus.Length && menus[i + 1] != null)
                {
                    i++;
                }
                return menus[i];
            }
        }

        internal message Message(int index) => Get<message[]>("allMessageArray")[index];

        // The first message the game shows, or null.
        internal message ShownMessage => Array.Find(Get<message[]>("allMessageArray"), m => m != null && m.active);

        // Splash, title, A: the main menu.
        public void StartToMainMenu()
        {
            Until(() => Get<GameObject>("splash02").active, "the title");
            Tap(Buttons.A);
            Until(() => Get<bool>("startScreenRun"), "the main menu");
            Frames(2);
        }

        // Moves the top menu's selector down to the item with this title and presses A.
        public void Choose(string title)
        {
            menu top = Top;
            int index = Array.FindIndex(top.menuItems, item => item != null && item.title == title);
            Assert.True(index >= 0, "no item " + title + " in " + top.Title);
            // Only moves down, so an item above the selector is reached only if the menu wraps; at
            // most one lap.
            for (int i = 0; i < top.menuItems.Length && top.current != index; i++)
            {
                Tap(Buttons.DPadDown);
            }
            Assert.Equal(index, top.current);
            Tap(Buttons.A);
            Frames(2);
        }

        // New Game, Local Game.
        public void StartLocalMatchMenu()
        {
            StartToMainMenu();
            Choose("New Game");
            Choose("Local Game");
        }

        // New Game, Local Game, pad 2 joins, Play!: the VS screen, then the match.
        public void StartLocalMatch(bool secondPad = true)
        {
            StartLocalMatchMenu();
            if (secondPad)
            {
                Tap(pad2, Buttons.A);
                Assert.True(Get<bool>("secondaryFound"));
            }
            Choose("Play!");
        }

        // New Game, LIVE Game, Y: the game hosts, and the session returned joins it as the other side.
        public NetworkSession HostLiveGame()
        {
            StartToMainMenu();
            Choose("New Game");
            Choose("LIVE Game");
            Tap(Buttons.Y);
            NetworkSession hosted = Get<NetworkSession>("networkSession");
            using (AvailableNetworkSessionCollection found = NetworkSession.Find(NetworkSessionType.PlayerMatch, 1, null))
            {
                NetworkSession peer = NetworkSession.Join(found[0]);
                Until(() => hosted.AllGamers.Count == 2, "the other side joins");
                return peer;
            }
        }

        // The packets a session received, each as its ints from the start.
        public static List<List<int>> Received(NetworkSession session)
        {
            session.Update();
            List<List<int>> packets = new List<List<int>>();
            PacketReader reader = new PacketReader();
            // Only whole ints are read; up to three trailing bytes are dropped.
            while (session.LocalGamers[0].IsDataAvailable)
            {
                session.LocalGamers[0].ReceiveData(reader, out NetworkGamer sender);
                List<int> ints = new List<int>();
                while (reader.Position + 4 <= reader.Length)
                {
                    ints.Add(reader.ReadInt32());
                }
                packets.Add(ints);
            }
            return packets;
        }
    }
}
