using System;
using System.Linq;
using LanmeLin;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LanmeLin.Example{
    /// <summary>
    /// The game's part: the stand-in device, handed to the renderers as a graphics device service.
    /// </summary>
    class DeviceService : IGraphicsDeviceService{
        public GraphicsDevice GraphicsDevice { get; } = new GraphicsDevice();
    }

    static class Program{
        static void Main(){
            DeviceService service = new DeviceService();
            GameServiceContainer services = new GameServiceContainer();
            // GetService finds a provider only by the exact type it was added under, so the
            // interface type must be the key here.
            services.AddService(typeof(IGraphicsDeviceService), service);
            DebugRenderer.LoadContent(services);

            DebugRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(1, 1, 1), Color.White, 1);
            DebugRenderer.AddArrow(new Vector3(0, 0, 0), new Vector3(0, 3, 0), Color.Red, 1);
            DebugRenderer.AddArrow(new Vector3(1, 0, 0), MathHelper.PiOver2, Color.Green, 1);
            DebugRenderer.AddBone(Matrix.CreateTranslation(new Vector3(0, 1, 0)), 2, Color.Blue, 1);
            DebugRenderer.AddSpherePermanently(new Vector3(5, 0, 0), 2, Color.Cyan);
            DebugRenderer.AddCapsule(new Vector3(0, 0, 0), new Vector3(0, 0, 4), 1, Color.White, 1);
            DebugRenderer.AddCircle(new Vector3(0, 2, 0), 2, Color.Red, 1);
            DebugRenderer.AddPlane(new Vector3(0, 0, -5), Matrix.CreateRotationZ(MathHelper.PiOver2), 4, Color.Green, 1);
            DebugRenderer.AddPlaneXZ(new Vector3(0, -1, 0), 10, Color.Blue, 1);
            DebugRenderer.AddPlaneXY(new Vector3(0, 0, -10), 10, Color.Blue, 1);
            DebugRenderer.AddPlaneZY(new Vector3(-5, 0, 0), 10, Color.Blue, 1);
            DebugRenderer.AddBox(new Vector3(3, 0, 0), Matrix.CreateRotationY(MathHelper.PiOver2), new Vector3(2, 4, 6), Color.Cyan, 1);
            DebugRenderer.AddBoxAxisAligned(new Vector3(1, 2, 3), new Vector3(2, 2, 2), Color.White, 1);
            DebugRenderer.AddAxes(Matrix.CreateTranslation(new Vector3(-2, 0, 0)), new Vector3(1, 2, 3), 1);
            DebugRenderer.AddFrustum(Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver2, 1, 1, 3), Color.Cyan, 1);
            // A single Update keeps the count-1 shapes: the lifetime tests show such a shape still
            // drawn after one Update and gone only after the second.
            DebugRenderer.Update();

            // The camera stands 20 units back along +Z and looks down -Z.
            Matrix view = Matrix.CreateTranslation(new Vector3(0, 0, -20));
            Matrix projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver2, 4f/3, 0.1f, 100);
            // The draw tests show each queued shape being drawn twice: dimmed with depth testing
            // off, then at full colour with it on. That is why the printout lists every shape
            // twice.
            DebugRenderer.Draw(view, projection);

            DebugRendererOrginal.LoadContent(services);
            DebugRendererOrginal.Draw();

            foreach (RecordedDraw draw in service.GraphicsDevice.Draws){
                Vector3[] world = draw.WorldPositions();
                Vector3 min = new Vector3(world.Min(v => v.X), world.Min(v => v.Y), world.Min(v => v.Z));
                Vector3 max = new Vector3(world.Max(v => v.X), world.Max(v => v.Y), world.Max(v => v.Z));
                object colour;
                // Values() has an entry for every parameter the effect declares, even one never
                // set, so colour can also be null when LineColour exists but holds nothing.
                draw.Parameters.TryGetValue("LineColour", out colour);
                bool lines = draw.PrimitiveType == PrimitiveType.LineList;
                Console.WriteLine("depth {0,-3}  colour {1,-22}  {2,3} {3,-9}  bounds {4} to {5}",
                    draw.DepthBufferEnable ? "on" : "off", colour ?? "vertex colours",
                    draw.Vertices.Length/(lines ? 2 : 3), lines ? "lines" : "triangles", min, max);
            }
        }
    }
}
