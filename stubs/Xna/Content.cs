// Stand-in for XNA Framework 3.1's Microsoft.Xna.Framework.Content namespace, which can't be had
// here: a ResourceContentManager that loads an Effect from its HLSL text in a resource file.
using System;
using System.Resources;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content{
    public class ContentLoadException : Exception{
        public ContentLoadException(string message) : base(message){
        }
    }

    public class ResourceContentManager{
        private readonly IServiceProvider serviceProvider;
        private readonly ResourceManager resourceManager;

        public ResourceContentManager(IServiceProvider serviceProvider, ResourceManager resource){
            this.serviceProvider = serviceProvider;
            resourceManager = resource;
        }

        /// <summary>
        /// Loads the resource of that name; only effects, held as their .fx text, are known here.
        /// </summary>
        public T Load<T>(string assetName){
            string source = resourceManager.GetObject(assetName) as string;
            if (source == null || typeof(T) != typeof(Effect)){
                throw new ContentLoadException("Error loading \"" + assetName + "\": no effect of that name in the resources.");
            }
            IGraphicsDeviceService graphics =
                (IGraphicsDeviceService) serviceProvider.GetService(typeof(IGraphicsDeviceService));
            return (T) (object) new Effect(graphics.GraphicsDevice, source);
        }
    }
}
