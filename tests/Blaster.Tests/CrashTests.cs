using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Blaster.Tests.CrashTestsLast", "Blaster.Tests")]

namespace Blaster.Tests
{
    /// <summary>Program.Main disposes its games, and MonoGame's audio cannot start again in the same
    /// process after that, so the crash screen's test runs after all the others.</summary>
    public class CrashTestsLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
            => collections.OrderBy(collection => collection.DisplayName.EndsWith(nameof(CrashTests)));
    }

    public class CrashTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        [Fact]
        public void Crash_AMissingContentFileEndsInTheCrashScreenWithItsMessage()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Content", "Textures", "UI", "Controller_Screen.xnb");
            File.Move(file, file + ".hidden");
            try
            {
                FieldInfo current = typeof(Game).GetField("_instance", Private);
                FieldInfo clock = typeof(Game).GetField("_gameTime", Private);
                Game crash = null;
                // Once the crash screen has run (updated and drawn) for half a second, close it;
                // whatever game is running after 30 seconds is closed too, so the test ends.
                var watcher = new Thread(() =>
                {
                    for (var deadline = DateTime.Now.AddSeconds(30); DateTime.Now < deadline; Thread.Sleep(50))
                    {
                        if (current.GetValue(null) is CrashDebugGame game && ((GameTime)clock.GetValue(game)).TotalGameTime.TotalSeconds > 0.5)
                        {
                            crash = game;
                            break;
                        }
                    }
                    ((Game)current.GetValue(null))?.Exit();
                });
                watcher.Start();
                GameDriver.OnGameThread(() => typeof(Game1).Assembly.GetType("Blaster.Program").GetMethod("Main", Private).Invoke(null, new object[] { new string[0] }));
                watcher.Join();

                Assert.NotNull(crash);
                var exception = (Exception)typeof(CrashDebugGame).GetField("exception", Private).GetValue(crash);
                Assert.Contains("Controller_Screen", exception.Message);
            }
            finally
            {
                File.Move(file + ".hidden", file);
            }
        }
    }
}
