using System.Collections.Generic;
using System.Linq;
using LanmeLin;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanmeLin.Tests{
    /// <summary>
    /// The game's part: the stand-in device, handed to the renderer through the services.
    /// </summary>
    public class DeviceService : IGraphicsDeviceService{
        public GraphicsDevice GraphicsDevice { get; } = new GraphicsDevice();
    }

    /// <summary>
    /// The renderer is static and its geometry may be built once only, so content is loaded once
    /// for the whole run.
    /// </summary>
    public class RendererFixture{
        public readonly GameServiceContainer Services = new GameServiceContainer();
        public readonly GraphicsDevice Device;
        public readonly bool Loaded;

        public RendererFixture(){
            DeviceService service = new DeviceService();
            Device = service.GraphicsDevice;
            Services.AddService(typeof(IGraphicsDeviceService), service);
            Loaded = DebugRenderer.LoadContent(Services);
        }
    }

    [CollectionDefinition("renderer")]
    public class RendererCollection : ICollectionFixture<RendererFixture>{
    }

    /// <summary>
    /// Each test starts with the queue drained of all but permanent shapes and the device's record
    /// cleared; a test's own shapes are told apart by their colour.
    /// </summary>
    [Collection("renderer")]
    public abstract class RendererTest{
        protected readonly RendererFixture fixture;
        protected readonly GraphicsDevice device;

        protected RendererTest(RendererFixture fixture){
            this.fixture = fixture;
            device = fixture.Device;
            DebugRenderer.Update();
            DebugRenderer.Update();
            device.Draws.Clear();
        }

        /// <summary>
        /// Draws the queue once and returns the full-brightness draws made in that colour.
        /// </summary>
        protected List<RecordedDraw> Drawn(Color colour){
            device.Draws.Clear();
            DebugRenderer.Draw(Matrix.Identity, Matrix.Identity);
            return device.Draws.Where(d => d.DepthBufferEnable && d.Parameters["LineColour"].Equals(colour.ToVector4()))
                .ToList();
        }

        protected static void AssertBounds(Vector3 min, Vector3 max, RecordedDraw draw){
            Vector3[] world = draw.WorldPositions();
            AssertNear(min, new Vector3(world.Min(v => v.X), world.Min(v => v.Y), world.Min(v => v.Z)));
            AssertNear(max, new Vector3(world.Max(v => v.X), world.Max(v => v.Y), world.Max(v => v.Z)));
        }

        protected static void AssertNear(Vector3 expected, Vector3 actual){
            Assert.Equal(expected.X, actual.X, 3);
            Assert.Equal(expected.Y, actual.Y, 3);
            Assert.Equal(expected.Z, actual.Z, 3);
        }
    }
}
