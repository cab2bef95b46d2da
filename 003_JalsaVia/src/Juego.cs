using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace JalsaVia
{
	/// <summary>
	/// The start: the host Game that creates WelrovoGame and runs it every frame.
	/// </summary>
	public class Juego : Game
	{
		private GraphicsDeviceManager graficos;
		private SpriteBatch spriteBatch;
		public WelrovoGame welrovo;

		public Juego()
		{
			graficos = new GraphicsDeviceManager(this);
			graficos.PreferredBackBufferWidth = 1280;
			graficos.PreferredBackBufferHeight = 720;
			Content.RootDirectory = "Content";
			Components.Add(new GamerServicesComponent(this));
		}

		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);
			welrovo = new WelrovoGame(Content);
			Components.Add(welrovo.clima.AsignarComponentesparticula(this));
		}

		protected override void Update(GameTime gameTime)
		{
			if (welrovo.Update(gameTime, Content, Guide.IsTrialMode))
				Exit();
			base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);
			welrovo.dibujar(spriteBatch);
			base.Draw(gameTime);
		}

		[STAThread]
		public static void Main()
		{
			// The game reads its content folders relative to the working directory.
			Environment.CurrentDirectory = AppContext.BaseDirectory;
			using (Juego juego = new Juego())
				juego.Run();
		}
	}
}
