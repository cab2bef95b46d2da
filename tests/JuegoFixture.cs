using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using JalsaVia;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Modos;
using Xunit;

namespace Tests
{
	/// <summary>
	/// One running program for every test that needs the graphics device and the real content:
	/// the program's own Game, started with RunOneFrame. Saves go to a temporary folder.
	/// </summary>
	public sealed class JuegoFixture : IDisposable
	{
		public readonly Juego juego;

		public JuegoFixture()
		{
			Environment.CurrentDirectory = AppContext.BaseDirectory;
			Environment.SetEnvironmentVariable("XNA_STORAGE_ROOT", Path.Combine(Path.GetTempPath(), "pruebas-" + Guid.NewGuid().ToString("N")));
			juego = new Juego();
			juego.RunOneFrame();
		}

		public WelrovoGame welrovo => juego.welrovo;

		/// <summary>A new WelrovoGame joined to the program as the start joins it, back at the intro.</summary>
		public void NuevaPartida()
		{
			juego.Components.Remove(welrovo.clima.particulas);
			juego.welrovo = new WelrovoGame(juego.Content);
			juego.Components.Add(welrovo.clima.AsignarComponentesparticula(juego));
		}

		/// <summary>Runs frames of the whole program (WelrovoGame's Update and Draw).</summary>
		public void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				juego.RunOneFrame();
		}

		/// <summary>Presses a key for one frame and releases it for the next, as SDL would.</summary>
		public void Pulsar(Keys tecla)
		{
			List<Keys> pulsadas = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			pulsadas.Add(tecla);
			Frames(1);
			pulsadas.Remove(tecla);
			Frames(1);
		}

		/// <summary>Hands WelrovoGame a command as if a mode had returned it.</summary>
		public void Comando(string comando)
		{
			typeof(WelrovoGame).GetMethod("EjecutarComando", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(welrovo, new object[] { comando.Split('/'), juego.Content });
		}

		public static T Campo<T>(object o, string nombre)
		{
			return (T)o.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		public IModo principal => Campo<IModo>(welrovo, "principal");
		public IModo secundario => Campo<IModo>(welrovo, "secundario");
		public AlneDor.DataBase data => Campo<AlneDor.DataBase>(welrovo, "data");

		public void Dispose()
		{
			juego.Dispose();
		}
	}

	[CollectionDefinition("Juego")]
	public class JuegoCollection : ICollectionFixture<JuegoFixture>
	{
	}
}
