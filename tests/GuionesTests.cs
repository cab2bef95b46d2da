/*
 * Runs script strings through Efecto.realizarEfectos and checks them with Condicion.cumpleTodas on
 * a DataBase built from the shared game's content, covering variables, switches and route
 * commands.
 */
using AlneDor;
using Xunit;

namespace Tests
{
	/// <summary>The script rules (AlneDor's conditions and effects) that every mode's data runs through.</summary>
	[Collection("Juego")]
	public class GuionesTests
	{
		private readonly DataBase data;

		public GuionesTests(JuegoFixture f)
		{
			// xUnit builds a new instance per test, so each test starts from a fresh DataBase.
			data = new DataBase(f.juego.Content);
		}

		[Fact]
		public void EfectosDeVariableEInterruptorCumplenSusCondiciones()
		{
			// Assigning 5 then adding 3 leaves oro at 8; "&" sets a switch and "." tests it.
			Efecto.realizarEfectos("var/oro = 5;var/oro + 3;int/puerta&si", data);
			Assert.Equal(8, data.datos.obtenerVariable("oro"));
			Assert.True(Condicion.cumpleTodas("var/oro >= 8;int/puerta.si", data));
			Assert.False(Condicion.cumpleTodas("var/oro > 8", data));
			Assert.False(Condicion.cumpleTodas("int/puerta.no", data));
			Efecto.realizarEfectos("int/puerta&no", data);
			// The "none" condition counts as met.
			Assert.True(Condicion.cumpleTodas("int/puerta.no;none", data));
		}

		[Fact]
		public void LaVariableDeLaDerechaSeLeePorSuNombre()
		{
			// The right-hand "b" is read as a variable: 2 * 3 gives 6.
			Efecto.realizarEfectos("var/a = 2;var/b = 3;var/a * b", data);
			Assert.Equal(6, data.datos.obtenerVariable("a"));
			Assert.True(Condicion.cumpleTodas("var/a > b", data));
		}

		[Fact]
		public void LasOrdenesDeRutaSeDevuelvenEnteras()
		{
			Assert.Equal(new[] { "amp/menuprincipal" }, Efecto.realizarEfectos("amp/menuprincipal", data));
			Assert.Equal("@Portopia/casa+inicio", "@" + Modos.MetodosEstaticos.ejecutaTodo("ext/casa+inicio", data));
		}
	}
}
