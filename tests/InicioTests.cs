using Microsoft.Xna.Framework.Input;
using Modos;
using Modos.Interrogatorio;
using Xunit;

namespace Tests
{
	/// <summary>The start: the intro, the language, the sign-in, the intro dialogue and the main menu.</summary>
	[Collection("Juego")]
	public class InicioTests
	{
		private readonly JuegoFixture f;

		public InicioTests(JuegoFixture f)
		{
			this.f = f;
		}

		[Fact]
		public void DeLaIntroAlDialogoYAlMenuPrincipal()
		{
			f.juego.welrovo = new JalsaVia.WelrovoGame(f.juego.Content);
			Assert.IsType<FirstIntro>(f.principal);
			f.Pulsar(Keys.Left);
			f.Pulsar(Keys.Enter);
			f.Frames(3);
			Assert.Equal(System.Environment.UserName, Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[Microsoft.Xna.Framework.PlayerIndex.One].Gamertag);
			f.Pulsar(Keys.Escape);
			Assert.IsType<modoInterrogatorio>(f.principal);
			f.Pulsar(Keys.Enter);
			f.Pulsar(Keys.Enter);
			f.Frames(2);
			Assert.IsType<MenuPrincipl>(f.principal);
			Assert.False(f.data.datos.puedepausarse);
		}
	}
}
