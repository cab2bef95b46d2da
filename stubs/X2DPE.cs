// Replacement for the X2DPE 2D particle engine, which is not to be had: a small working engine
// with only the members that the weather code calls. Emitters really emit particles at a rate,
// move them along their direction (degrees clockwise from up), fade them out over their life time
// and draw them with the emitter's textures. Written from its callers.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using X2DPE.Helpers;

namespace X2DPE.Helpers
{
	/// <summary>A value drawn at random between a minimum and a maximum (both the same for one value).</summary>
	public class RandomMinMax
	{
		public RandomMinMax(float value) : this(value, value) { }

		public RandomMinMax(float min, float max)
		{
			Min = min;
			Max = max;
		}

		public float Min { get; set; }
		public float Max { get; set; }

		public float GetValue(Random random) => Min + (float)random.NextDouble() * (Max - Min);
	}
}

namespace X2DPE
{
	public class Particle
	{
		public Texture2D Texture { get; set; }
		public Vector2 Position { get; set; }
		public float Direction { get; set; }
		public float Speed { get; set; }
		public float Rotation { get; set; }
		public float Scale { get; set; }
		public float Age { get; set; }
		public float LifeTime { get; set; }
		public float Opacity => MathHelper.Clamp(1f - Age / LifeTime, 0f, 1f);

		public void Update(float ms)
		{
			Age += ms;
			float rad = MathHelper.ToRadians(Direction);
			Position += new Vector2((float)Math.Sin(rad), -(float)Math.Cos(rad)) * Speed * ms / 16.6667f;
		}
	}

	public class Emitter
	{
		private static readonly Random random = new Random();
		private float pendiente;

		public List<Particle> Particles { get; } = new List<Particle>();
		public Texture2D[] TextureList { get; set; }
		public Vector2 Position { get; set; }
		public bool Active { get; set; } = true;
		/// <summary>Particles emitted per second.</summary>
		public float ParticlesPerSecond { get; set; }
		/// <summary>Life time of a particle in milliseconds.</summary>
		public RandomMinMax ParticleLifeTime { get; set; }
		/// <summary>Speed in pixels per frame of 1/60 s.</summary>
		public RandomMinMax ParticleSpeed { get; set; }
		/// <summary>Direction in degrees, clockwise from up: 180 falls straight down.</summary>
		public RandomMinMax ParticleDirection { get; set; }
		public RandomMinMax ParticleScale { get; set; } = new RandomMinMax(1f);
		public bool EmittedNewParticle { get; private set; }
		public Particle LastEmittedParticle { get; private set; }

		public void Update(float ms)
		{
			EmittedNewParticle = false;
			for (int i = Particles.Count - 1; i >= 0; i--)
			{
				Particles[i].Update(ms);
				if (Particles[i].Age >= Particles[i].LifeTime)
					Particles.RemoveAt(i);
			}
			if (!Active)
				return;
			pendiente += ParticlesPerSecond * ms / 1000f;
			while (pendiente >= 1f)
			{
				pendiente -= 1f;
				Particle p = new Particle
				{
					Texture = TextureList[random.Next(TextureList.Length)],
					Position = Position,
					Direction = ParticleDirection.GetValue(random),
					Speed = ParticleSpeed.GetValue(random),
					Scale = ParticleScale.GetValue(random),
					LifeTime = ParticleLifeTime.GetValue(random),
				};
				Particles.Add(p);
				LastEmittedParticle = p;
				EmittedNewParticle = true;
			}
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			foreach (Particle p in Particles)
			{
				if (p.Texture == null)
					continue;
				Vector2 centro = new Vector2(p.Texture.Width / 2f, p.Texture.Height / 2f);
				spriteBatch.Draw(p.Texture, p.Position, null, Color.White * p.Opacity, p.Rotation, centro, p.Scale, SpriteEffects.None, 0f);
			}
		}
	}

	/// <summary>Updates and draws every emitter of its list; while parar is set it is frozen.</summary>
	public class ParticleComponent : DrawableGameComponent
	{
		public List<Emitter> particleEmitterList = new List<Emitter>();
		public bool parar;
		private SpriteBatch spriteBatch;

		public ParticleComponent(Game game) : base(game)
		{
			DrawOrder = 100;
		}

		public override void Update(GameTime gameTime)
		{
			if (parar)
				return;
			foreach (Emitter e in particleEmitterList)
				e.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds);
		}

		public override void Draw(GameTime gameTime)
		{
			if (parar)
				return;
			spriteBatch ??= new SpriteBatch(GraphicsDevice);
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
			foreach (Emitter e in particleEmitterList)
				e.Draw(spriteBatch);
			spriteBatch.End();
		}
	}
}
