using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using mduel;
using Xunit;

namespace MduelTests
{
    // One short test a job, through the game as Program.Main starts it.
    public class JobTests
    {
        static string[] Titles(menu m) => m.menuItems.Where(item => item != null).Select(item => item.title).ToArray();

        [Fact]
        public void StartShowsSplashThenTitleThenMainMenu()
        {
            GameRun.Play(run =>
            {
                run.Frames(1);
                Assert.True(run.Get<GameObject>("splash01").active);
                run.Until(() => run.Get<GameObject>("splash02").active, "the title");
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

                foreach (string item in new[] { "Credits", "About PrivoTor Studios" })
                {
                    run.Choose(item);
                    Assert.NotSame(options, run.Top);
                    run.Tap(Buttons.B);
                    Assert.Same(options, run.Top);
                }
            });
        }
    }
}
