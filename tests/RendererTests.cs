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
            Assert.True(fixture.Loaded);
            Color colour = new Color(1, 2, 3);
            DebugRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(0, 0, 1), colour, 1);

            RecordedDraw draw = Assert.Single(Drawn(colour));
            Assert.Equal(PrimitiveType.LineList, draw.PrimitiveType);
            Assert.Equal(2, draw.Vertices.Length);
        }
    }
}
