/*
 * Checks the renderer as a whole: that loaded geometry is used, how long queued shapes live across
 * Update calls, the two-pass drawing and its render state, and the second renderer's fixed draw.
 * Every class shares one fixture, so the renderer is loaded once and the device is shared. The
 * base constructor drains non-permanent shapes and clears Draws before each test. Each test queues
 * shapes in a colour used nowhere else, so that Drawn can pick out its own full-colour,
 * depth-tested draws among any permanent ones left by other tests.
 */
using System.Linq;
using LanmeLin;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace LanmeLin.Tests{
    public class LoadTests : RendererTest{
        public LoadTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void LoadContentBuildsTheGeometryThatAShapeQueuedAfterItIsDrawnWith(){
            // Loaded is the result of the fixture's one LoadContent call, made before any test
            // queued a shape.
            Assert.True(fixture.Loaded);
            Color colour = new Color(1, 2, 3);
            DebugRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(0, 0, 1), colour, 1);

            // Drawn keeps only the depth-tested full-colour pass, so the dim pass of the same line
            // is not counted and a single draw is expected.
            RecordedDraw draw = Assert.Single(Drawn(colour));
            Assert.Equal(PrimitiveType.LineList, draw.PrimitiveType);
            Assert.Equal(2, draw.Vertices.Length);
        }
    }

    public class LifetimeTests : RendererTest{
        public LifetimeTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void CountOfOneIsDrawnAfterOneUpdateAndGoneAfterTheSecond(){
            Color colour = new Color(20, 1, 1);
            DebugRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(0, 0, 1), colour, 1);

            // A count of 1 survives the first Update and is removed by the second.
            DebugRenderer.Update();
            Assert.Single(Drawn(colour));
            DebugRenderer.Update();
            Assert.Empty(Drawn(colour));
        }

        [Fact]
        public void PermanentShapeStays(){
            Color colour = new Color(20, 1, 2);
            DebugRenderer.AddLinePermanently(new Vector3(0, 0, 0), new Vector3(0, 0, 1), colour);

            for (int i = 0; i < 5; i++){
                DebugRenderer.Update();
            }
            Assert.Single(Drawn(colour));
        }

        [Fact]
        public void OtherNegativeCountGoesAtTheFirstUpdate(){
            Color colour = new Color(20, 1, 3);
            // A count of -5 behaves as neither permanent nor counted: the line is drawn before any
            // Update and removed at the first one.
            DebugRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(0, 0, 1), colour, -5);

            Assert.Single(Drawn(colour));
            DebugRenderer.Update();
            Assert.Empty(Drawn(colour));
        }
    }

    public class DrawTests : RendererTest{
        public DrawTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void EachShapeIsDrawnDimWithoutDepthThenFullWithDepthAndDepthIsLeftOn(){
            Color colour = new Color(100, 150, 200);
            Vector4 full = colour.ToVector4();
            // The dim pass scales red, green and blue by 0.2 and keeps alpha; for example, 100/255
            // ≈ 0.392 becomes ≈ 0.078.
            Vector4 dim = new Vector4(full.X*0.2f, full.Y*0.2f, full.Z*0.2f, full.W);
            Matrix view = Matrix.CreateTranslation(new Vector3(0, 0, -20));
            Matrix projection = Matrix.CreatePerspectiveFieldOfView(1, 1, 0.1f, 100);
            DebugRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(0, 0, 1), colour);
            // Depth is turned off beforehand to show that Draw does not restore the earlier state:
            // it is left on afterwards.
            device.RenderState.DepthBufferEnable = false;

            DebugRenderer.Draw(view, projection);

            // Both passes are kept here, in recorded order, unlike Drawn, which discards the dim
            // one.
            RecordedDraw[] draws = device.Draws
                .Where(d => d.Parameters["LineColour"].Equals(full) || d.Parameters["LineColour"].Equals(dim)).ToArray();
            Assert.Equal(2, draws.Length);
            Assert.False(draws[0].DepthBufferEnable);
            Assert.Equal(dim, draws[0].Parameters["LineColour"]);
            Assert.True(draws[1].DepthBufferEnable);
            Assert.Equal(full, draws[1].Parameters["LineColour"]);
            Assert.Equal(view, draws[1].Parameters["View"]);
            Assert.Equal(projection, draws[1].Parameters["Projection"]);
            Assert.True(device.RenderState.DepthBufferEnable);
        }
    }

    public class OriginalRendererTests : RendererTest{
        public OriginalRendererTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void OriginalRendererDrawsItsFourTriangles(){
            Assert.True(DebugRendererOrginal.LoadContent(fixture.Services));

            DebugRendererOrginal.Draw();

            // Draws was cleared by the base constructor and DebugRenderer.Draw is not called, so
            // the only draw recorded is the second renderer's.
            RecordedDraw draw = Assert.Single(device.Draws);
            Assert.Equal(PrimitiveType.TriangleList, draw.PrimitiveType);
            // Twelve vertices in a triangle list make four triangles.
            Assert.Equal(12, draw.Vertices.Length);
            Assert.Equal(Color.Red, draw.Vertices[0].Color);
            AssertBounds(new Vector3(0, 0, -1), new Vector3(1, 1, 1), draw);
        }
    }
}
