using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Blaster
{
    /// <summary>
    /// A separate minimal game that shows an exception's message and stack trace, and is run after
    /// the main game has ended.
    /// </summary>
    public class CrashDebugGame : Microsoft.Xna.Framework.Game
    {
        private readonly Exception exception;
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private SpriteFont font;

        public CrashDebugGame(Exception exception)
        {
            this.exception = exception;
            // The font path below starts with ".." because it is resolved relative to this Content
            // root.
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.IsFullScreen = false;
            graphics.PreferMultiSampling = false;
            // The window is fixed at 1280x720 and windowed, independent of the main game's
            // settings.
            graphics.ApplyChanges();
        }

        protected override void LoadContent()
        {
            // Load the default font
            font = Content.Load<SpriteFont>(@"..\Content\Fonts\SmallText1");

            // Create a new SpriteBatch, which can be used to draw textures
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        protected override void Update(GameTime gameTime)
        {
            // Only gamepad one's Back button closes this screen. Without it, the window stays open
            // until it is closed.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) Exit();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            spriteBatch.DrawString(font, "**** CRASH LOG ****", new Vector2(100, 100), Color.White);
            spriteBatch.DrawString(font, "Press Back to Exit", new Vector2(100, 120), Color.White);
            // The message and stack trace are drawn without wrapping, so long traces can run off
            // the screen.
            spriteBatch.DrawString(font, string.Format("Exception: {0}", exception.Message), new Vector2(100, 140), Color.White);
            spriteBatch.DrawString(font, string.Format("Stack Trace:\n{0}", exception.StackTrace), new Vector2(100, 160), Color.White);
            spriteBatch.End();
            
            base.Draw(gameTime);
        }
    }

    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Only exceptions thrown while constructing or running Game1 reach the crash screen.
            // If the crash screen itself throws, that exception leaves Main.
            Game1 main = null;
            try
            {
                main = new Game1();
                main.Run();
            }
            catch (Exception exception)
            {
                // The failed game is disposed only after the crash screen: MonoGame deletes a
                // disposed game's GL context in the next game's run loop, after SDL has shut down.
                using (var game = new CrashDebugGame(exception))
                    game.Run();
            }
            main?.Dispose();
        }
    }
}
