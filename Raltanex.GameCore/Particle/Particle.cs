/*
 * A particle pairs a 3D element with its own position, random velocity, random spin and a
 * per-frame countdown. Each factory method builds one element at the origin and creates
 * particlesCount particles that all share it and start at the same position. Update advances one
 * frame, and Draw renders the shared element with this particle's world matrix.
 */
using Raltanex.GameCore.Elements3D;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Raltanex.GameCore.Particle
{
  public class Particle
  {
    protected BaseElement3D element3D;
    protected static Random rnd = new Random();

    private Matrix world;
    public Matrix World
    {
      get { return world; }
      set { world = value; }
    }

    public Vector3 Position { set; get; }

    private Vector3 rotation;
    private Matrix rotationMatrix;

    public static Particle[] GenerateParticles(Game game, Color color,Vector3 position, 
      float size, float speed, int ttl, int particlesCount)
    {
      CubeColored cubeColoredEl3D = new CubeColored(game, Vector3.Zero,
        new Vector3(size, size, size), color);
      Particle[] particles = new Particle[particlesCount];
      // A particlesCount of zero gives an empty array, but the element is still built.
      for (int i = 0; i < particlesCount; i++)
      {
        particles[i] = new Particle();
        particles[i].Init(cubeColoredEl3D, position, speed, ttl);
      }
      return particles;
    }

    public static Particle[] GenerateParticles(Game game, Texture2D texture, Vector3 position,
      float size, float speed, int ttl, int particlesCount)
    {
      CubeTextured cubeTextured = new CubeTextured(game, Vector3.Zero,
        new Vector3(size, size, size), texture);
      Particle[] particles = new Particle[particlesCount];
      for (int i = 0; i < particlesCount; i++)
      {
        particles[i] = new Particle();
        particles[i].Init(cubeTextured, position, speed, ttl);
      }
      return particles;
    }

    public static Particle[] GenerateTetraHedronParticles(Game game,
        Color color1, Color color2, Color color3, Vector3 position,
      float size, float speed, int ttl, int particlesCount)
    {
      TetrahedronColoredElement3D tetrahedron = new TetrahedronColoredElement3D(game, Vector3.Zero,
        size, size, color1, color2, color1, color3);
      Particle[] particles = new Particle[particlesCount];
      for (int i = 0; i < particlesCount; i++)
      {
        particles[i] = new Particle();
        particles[i].Init(tetrahedron, position, speed, ttl);
      }
      return particles;
    }

    
    public Vector3 Direction { set; get; }

    public int TTL { set; get; }

    /// <summary>
    /// Init must run before Update or Draw, since Draw calls into element3D.
    /// </summary>
    public Particle()
    {

    }

    protected void Init(BaseElement3D element3D, Vector3 position, float speed, int ttl)
    {
      this.element3D = element3D;
      Position = position;

      World = Matrix.CreateTranslation(position);

      // Each component lies in [-1, 0.999] in steps of 0.001 before being normalized to unit
      // length.
      Direction = new Vector3(
          rnd.Next(-1000, 1000) / 1000f, 
          rnd.Next(-1000, 1000) / 1000f, 
          rnd.Next(-1000, 1000) / 1000f);
      Direction = Vector3.Normalize(Direction);
      // Scales the unit direction by 0.10 to 0.99 of speed, so Direction is the distance moved per
      // Update.
      float speedMultiply = (rnd.Next(10, 100) / 100f) * speed;
      Direction = Vector3.Multiply(Direction, speedMultiply);

      this.rotationMatrix = Matrix.CreateTranslation(Vector3.Zero);
      // Each angle is a whole number of degrees from -10 to 9, converted to radians; Update passes
      // X as yaw, Y as pitch and Z as roll.
      this.rotation = new Vector3(GetRandomAngle(), GetRandomAngle(), GetRandomAngle());

      this.TTL = ttl;
    }

    private float GetRandomAngle()
    {
      return MathHelper.ToRadians(rnd.Next(-10, 10));
    }

    public void Update()
    {
      // TTL drops by one per call; this class takes no action when it reaches zero.
      TTL -= 1;
      this.Position += Direction;
      // The same small rotation is multiplied in every frame, starting from the identity, so the
      // spin accumulates at a constant rate.
      rotationMatrix *= Matrix.CreateFromYawPitchRoll(rotation.X,
          rotation.Y, rotation.Z);
      // The rotation comes first, so the element spins about its own origin before it is moved to
      // Position.
      World = rotationMatrix * Matrix.CreateTranslation(Position);
    }

    public void Draw(Matrix projection, Matrix view)
    {
      element3D.Draw(projection, view, world);
    }
  }
}
