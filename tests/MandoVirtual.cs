/*
 * Creates a virtual SDL joystick, registers a controller mapping for its GUID so SDL treats it as
 * a standard pad, opens it and hands its device index to GamePad's private AddDevice. Boton and
 * Eje set one input and then pump SDL_JoystickUpdate, so the next poll sees the new state. Dispose
 * undoes the setup in reverse order: it removes the pad from GamePad, closes the joystick and then
 * detaches the virtual device.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;

namespace Tests
{
	/// <summary>
	/// A virtual SDL game controller, through the libSDL2 that MonoGame loaded, handed to GamePad as
	/// pad One: the modes that read only the pad read it. Buttons and axes are SDL's
	/// (button 1 is B, 2 is X; axis 0 is the left stick's X, axis 1 its Y, positive down).
	/// </summary>
	public sealed class MandoVirtual : IDisposable
	{
		const string Sdl = "libSDL2-2.0.so.0";
		/// <summary>
		/// Two 64-bit halves give the 16-byte layout of SDL's joystick GUID, which is returned by
		/// value.
		/// </summary>
		struct Guid16 { public ulong Lo, Hi; }
		[DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
		[DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int device);
		[DllImport(Sdl)] static extern Guid16 SDL_JoystickGetDeviceGUID(int device);
		[DllImport(Sdl)] static extern void SDL_JoystickGetGUIDString(Guid16 guid, byte[] text, int size);
		[DllImport(Sdl)] static extern int SDL_GameControllerAddMapping(string mapping);
		[DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int device);
		[DllImport(Sdl)] static extern void SDL_JoystickClose(IntPtr joystick);
		[DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte down);
		[DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
		[DllImport(Sdl)] static extern void SDL_JoystickUpdate();
		[DllImport(Sdl)] static extern int SDL_JoystickInstanceID(IntPtr joystick);

		public const int B = 1, X = 2, StickX = 0, StickY = 1;
		readonly int dispositivo;
		readonly IntPtr joystick;

		public MandoVirtual()
		{
			// Type 1 is SDL's game-controller type; the six axes and fifteen buttons match a0–a5
			// and b0–b14 in the mapping below.
			dispositivo = SDL_JoystickAttachVirtual(1, 6, 15, 0);
			// The buffer holds 33 bytes: the 32 hex characters and a terminating zero. Only the 32
			// characters start the mapping string.
			byte[] guid = new byte[33];
			SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(dispositivo), guid, guid.Length);
			SDL_GameControllerAddMapping(System.Text.Encoding.ASCII.GetString(guid, 0, 32) + ",mando virtual,a:b0,b:b1,x:b2,y:b3,"
				+ "back:b4,guide:b5,start:b6,leftstick:b7,rightstick:b8,leftshoulder:b9,rightshoulder:b10,dpup:b11,dpdown:b12,"
				+ "dpleft:b13,dpright:b14,leftx:a0,lefty:a1,rightx:a2,righty:a3,lefttrigger:+a4,righttrigger:+a5,");
			joystick = SDL_JoystickOpen(dispositivo);
			Llamar("AddDevice", dispositivo);
		}

		public void Boton(int boton, bool pulsado)
		{
			SDL_JoystickSetVirtualButton(joystick, boton, (byte)(pulsado ? 1 : 0));
			SDL_JoystickUpdate();
		}

		public void Eje(int eje, short valor)
		{
			SDL_JoystickSetVirtualAxis(joystick, eje, valor);
			SDL_JoystickUpdate();
		}

		static void Llamar(string metodo, int dispositivo)
		{
			typeof(GamePad).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { dispositivo });
		}

		public void Dispose()
		{
			// RemoveDevice is given the joystick's instance ID, while AddDevice was given the
			// device index.
			Llamar("RemoveDevice", SDL_JoystickInstanceID(joystick));
			SDL_JoystickClose(joystick);
			SDL_JoystickDetachVirtual(dispositivo);
		}
	}
}
