// Stand-in for Unity's post-processing package: a volume whose profile holds effects that can be switched off.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessEffectSettings { public bool active = true; }
    public class Bloom : PostProcessEffectSettings { }
    public class AmbientOcclusion : PostProcessEffectSettings { }

    public class PostProcessProfile
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        /// <summary>Finds an effect of the type that the profile holds.</summary>
        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.Find(s => s is T) as T;
            return outSetting != null;
        }
    }

    public class PostProcessVolume : Behaviour { public PostProcessProfile profile = new PostProcessProfile(); }
}
