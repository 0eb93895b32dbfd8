/*
 * Draws a fixed set of triangles through a shader effect loaded from embedded resources, with all
 * state kept in static fields. LoadContent must run first, because it takes the graphics device
 * from the game services, loads the effect and sets the vertex declaration that Draw relies on.
 * The static constructor fills the vertex array, and Draw sets the matrices and submits the
 * vertices.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace LanmeLin{
    public class DebugRendererOrginal{
        #region variables

        /// <summary>
        /// Stays null until LoadContent runs, so Draw must not be called before it.
        /// </summary>
        private static Effect lineEffect;
        private static ResourceContentManager contentManager;
        private static VertexPositionColor[] lines;
        private static GraphicsDevice graphicsDevice = null;

        #endregion

        #region load content :)

        /// <summary>
        /// Deals with loading the libs contents. Loads the line effect through a content manager
        /// that uses the localised resource file.
        /// </summary>
        public static bool LoadContent(GameServiceContainer gameServices){
            IGraphicsDeviceService graphicsService = (IGraphicsDeviceService) gameServices.GetService(typeof(IGraphicsDeviceService));
            graphicsDevice = graphicsService.GraphicsDevice;
            contentManager = new ResourceContentManager(gameServices, Resource1.ResourceManager);
            lineEffect = contentManager.Load<Effect>("LineRenderer");
            // Draw sets no vertex declaration itself, so this one must still be on the device when
            // Draw runs.
            graphicsDevice.VertexDeclaration = new VertexDeclaration(graphicsDevice, VertexPositionColor.VertexElements);
            return true;
        }

        #endregion

        static DebugRendererOrginal(){
            // Twelve vertices give four triangles of three vertices each.
            lines = new VertexPositionColor[12];
            lines[0].Position = new Vector3(0, 0, 0);
            lines[0].Color = Color.Red;
            lines[1].Position = new Vector3(10, 10, 10);
            lines[1].Color = Color.Red;
            lines[2].Position = new Vector3(0, 0, 0);
            lines[2].Color = Color.Red;

            // These overwrite the first three positions set above, while their red colours stay;
            // later vertices keep their default colour.
            lines[0].Position = new Vector3(0, 0, 1);
            lines[1].Position = new Vector3(1, 1, 1);
            lines[2].Position = new Vector3(1, 0, 1);
            lines[3].Position = new Vector3(0, 0, 1);
            lines[4].Position = new Vector3(1, 1, 1);
            lines[5].Position = new Vector3(0, 1, 1);

            lines[6].Position = new Vector3(0, 0, -1);
            lines[7].Position = new Vector3(1, 1, -1);
            lines[8].Position = new Vector3(1, 0, -1);
            lines[9].Position = new Vector3(0, 0, -1);
            lines[10].Position = new Vector3(1, 1, -1);
            lines[11].Position = new Vector3(0, 1, -1);
        }

        /// <summary>
        /// Renders the debug lines, to be called from the app's drawing loop
        /// </summary>
        public static void Draw()
        {
            Matrix view = Matrix.Identity;
            // The field of view is 1 radian, the aspect ratio is square, and the near and far
            // planes are at 0.1 and 10.
            Matrix projection = Matrix.CreatePerspectiveFieldOfView(1f, 1, .1f, 10.0f);

            lineEffect.Parameters["World"].SetValue(Matrix.Identity);
            lineEffect.Parameters["View"].SetValue(view);
            lineEffect.Parameters["Projection"].SetValue(projection);
            // The effect and its first pass are begun before the draw call and ended in reverse
            // order after it.
            lineEffect.Begin();
            lineEffect.Techniques[0].Passes[0].Begin();
            //note: values are in terms of triangles, not vertices. n/3 int division
            graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, lines, 0, lines.Length/3);
            lineEffect.Techniques[0].Passes[0].End();
            lineEffect.End();
        }
    }
}
