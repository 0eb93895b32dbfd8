// Stand-in for XNA Framework 3.1's Effect, which compiled HLSL for the device. Nothing is
// compiled here: the parameters, techniques and passes are those that the .fx text declares, so
// setting a parameter that the shader lacks fails, and the device reads the values set when it draws.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Xna.Framework.Graphics{
    public class Effect{
        internal readonly GraphicsDevice device;
        internal bool begun;
        public readonly EffectParameterCollection Parameters = new EffectParameterCollection();
        public readonly List<EffectTechnique> Techniques = new List<EffectTechnique>();

        /// <summary>
        /// Parameters are the declarations at the start of a line outside any block, such as
        /// "float4x4 World;"; each technique holds the passes written between it and the next one.
        /// </summary>
        internal Effect(GraphicsDevice device, string source){
            this.device = device;
            foreach (Match m in Regex.Matches(source, @"^(?:uniform\s+)?(?:float|half|int|bool)\w*\s+(\w+)\s*;",
                RegexOptions.Multiline)){
                Parameters.Add(m.Groups[1].Value);
            }
            string[] techniques = Regex.Split(source, @"\btechnique\w*\s+");
            foreach (string technique in techniques.Skip(1)){
                EffectTechnique t = new EffectTechnique();
                foreach (Match pass in Regex.Matches(technique, @"\bpass\s+\w+")){
                    t.Passes.Add(new EffectPass{effect = this});
                }
                Techniques.Add(t);
            }
        }

        public void Begin(){
            begun = true;
        }

        public void End(){
            begun = false;
        }
    }

    public class EffectParameterCollection{
        private readonly Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        internal void Add(string name){
            parameters[name] = new EffectParameter();
        }

        /// <summary>
        /// Null for a name that the effect doesn't declare, as in XNA.
        /// </summary>
        public EffectParameter this[string name]{
            get{
                EffectParameter parameter;
                return parameters.TryGetValue(name, out parameter) ? parameter : null;
            }
        }

        internal Dictionary<string, object> Values(){
            return parameters.ToDictionary(p => p.Key, p => p.Value.value);
        }
    }

    public class EffectParameter{
        internal object value;

        public void SetValue(Matrix value){
            this.value = value;
        }

        public void SetValue(Vector4 value){
            this.value = value;
        }
    }

    public class EffectTechnique{
        public readonly List<EffectPass> Passes = new List<EffectPass>();
    }

    public class EffectPass{
        internal Effect effect;

        public void Begin(){
            if (!effect.begun){
                throw new InvalidOperationException("Effect.Begin must be called before a pass is begun.");
            }
            effect.device.activePass = this;
        }

        public void End(){
            effect.device.activePass = null;
        }
    }
}
