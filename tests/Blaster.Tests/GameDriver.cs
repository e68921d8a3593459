using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Blaster.Tests
{
    /// <summary>
    /// Drives Game1 through its own private members. MonoGame takes the first thread that
    /// touches it as its UI thread, so every test body runs on one dedicated thread.
    /// </summary>
    public sealed class GameDriver
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        private static List<Keys> HeldKeys => (List<Keys>)typeof(Keyboard).GetField("_keys", Any).GetValue(null);

        private static readonly string Root = Directory.CreateTempSubdirectory("blaster-tests-").FullName;

        static GameDriver()
        {
            new Thread(() => { foreach (var action in Work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Root, true);
        }

        public static void OnGameThread(Action body)
        {
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Work.Add(() => { try { body(); } catch (Exception e) { error = e; } done.Set(); });
            done.Wait();
            if (error != null) ExceptionDispatchInfo.Throw(error);
        }

        // Games are kept alive: a finalised SDL window would be destroyed from the GC's thread.
        private static readonly List<Game1> Games = new List<Game1>();

        public readonly Game1 Game = new Game1();

        /// <summary>A fresh folder per game: the working directory with a copy of the level files,
        /// and the local application data that holds the storage containers.</summary>
        public readonly string Folder = Directory.CreateDirectory(Path.Combine(Root, Guid.NewGuid().ToString())).FullName;

        public GameDriver(bool initialize = true)
        {
            Games.Add(Game);
            HeldKeys.Clear();
            string levels = Path.Combine(Folder, "Content", "LevelData");
            Directory.CreateDirectory(levels);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Content", "LevelData")))
                File.Copy(file, Path.Combine(levels, Path.GetFileName(file)));
            Directory.SetCurrentDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
            if (initialize) Call("Initialize");
        }

        public string SaveFile => Path.Combine(Folder, "Blaster", "Blaster_savegame_Guest.sav");

        /// <summary>From the main menu, with no save yet: START GAME, skip the intro with A.</summary>
        public void StartNewGame()
        {
            Frame();
            Press(Keys.Space);
            Press(Keys.A);
        }

        public T Get<T>(string name) => (T)Field(name).GetValue(Game);

        public void Set(string name, object value) => Field(name).SetValue(Game, value);

        public object Call(string name, params object[] args)
        {
            var method = typeof(Game1).GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try { return method.Invoke(Game, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Throw(e.InnerException); throw; }
        }

        public void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                Call("Update", new GameTime());
                Call("Draw", new GameTime());
            }
        }

        public void Hold(params Keys[] keys) { HeldKeys.Clear(); HeldKeys.AddRange(keys); }

        /// <summary>Holds the key for one frame, then lets it go for one.</summary>
        public void Press(Keys key)
        {
            Hold(key);
            Frame();
            Hold();
            Frame();
        }

        /// <summary>A field of one of Game1's nested data classes, such as a baddie or a particle.</summary>
        public static T Of<T>(object item, string field) => (T)item.GetType().GetField(field).GetValue(item);

        public static void SetOf(object item, string field, object value) => item.GetType().GetField(field).SetValue(item, value);

        /// <summary>Runs frames until the condition holds, at most the given number.</summary>
        public void FrameUntil(Func<bool> condition, int most = 600)
        {
            for (int i = 0; i < most && !condition(); i++) Frame();
        }

        private static FieldInfo Field(string name) => typeof(Game1).GetField(name, Any);
    }
}
