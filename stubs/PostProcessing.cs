// Stand-in for Unity's post-processing package, not the package: a profile of effect settings
// holding plain float parameters; nothing is rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class FloatParameter
    {
        public float value;
    }

    public class PostProcessEffectSettings
    {
    }

    public class ChromaticAberration : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class ColorGrading : PostProcessEffectSettings
    {
        public FloatParameter saturation = new FloatParameter();
        public FloatParameter contrast = new FloatParameter();
    }

    public class Grain : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class LensDistortion : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class Vignette : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class PostProcessProfile
    {
        private List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            // Adding a type twice keeps two copies here, and GetSetting returns the first; the
            // package's AddSettings throws when the effect already exists.
            T effect = new T();
            settings.Add(effect);
            return effect;
        }

        public T GetSetting<T>() where T : PostProcessEffectSettings => settings.OfType<T>().FirstOrDefault();
    }

    public class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile;
    }
}
