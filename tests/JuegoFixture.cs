using System;
using System.IO;
using System.Linq;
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

		/// <summary>The keys SDL holds down; a test adds and removes keys as SDL's events would.</summary>
		public static readonly List<Keys> Teclado = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

		/// <summary>Holds a key down for n frames, as a real key press lasts, then releases it for one.</summary>
		public void Mantener(Keys tecla, int n)
		{
			Teclado.Add(tecla);
			Frames(n);
			Teclado.Remove(tecla);
			Frames(1);
		}

		/// <summary>Presses a key for one frame and releases it for the next.</summary>
		public void Pulsar(Keys tecla)
		{
			Mantener(tecla, 1);
		}

		/// <summary>Holds a button of a new virtual pad (pad One when it is the only one) for n frames, then runs
		/// despues frames with it released.</summary>
		public void Mantener(int boton, int n, int despues)
		{
			using MandoVirtual mando = new MandoVirtual();
			mando.Boton(boton, true);
			Frames(n);
			mando.Boton(boton, false);
			Frames(despues);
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

		/// <summary>Calls a method of the game's own code, private or not, by name and argument count.</summary>
		public static object Llamar(object o, string metodo, params object[] args)
		{
			return o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
				.First(m => m.Name == metodo && m.GetParameters().Length == args.Length).Invoke(o, args);
		}

		/// <summary>Sets a field of the game's own code; a string given for an enum field is parsed.</summary>
		public static void Poner(object o, string campo, object valor)
		{
			FieldInfo fi = o.GetType().GetField(campo, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			fi.SetValue(o, valor is string s && fi.FieldType.IsEnum ? Enum.Parse(fi.FieldType, s) : valor);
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
